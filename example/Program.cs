/*
 * An example of the caller's part for the classes that other screens of the club's software call:
 * it adds a member and posts a membership sale with its payments (SalesTransaction), shows the
 * payment-amount dialog for it (ChooseCorrectPaymentAmount), checks a date (VerifyData) and prints
 * the sale's receipt lines (PrintEngine) on the default printer.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using System.Globalization;

namespace DriverLicenseImport.Example
{
    /// <summary>
    /// Main runs the whole example in order on one thread, and the nested ReceiptReport and the SQL
    /// helpers below all use the single connection kept in _Connection.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Main opens this once, and Execute, Rows and NextID all share it, so it must be open
        /// before the first of them runs.
        /// </summary>
        private static OdbcConnection _Connection;

        [STAThread]
        static void Main()
        {
            // The five CSUtilities settings are copied from the app config before any other
            // CSUtilities member is used. A missing DBMS key gives 0, and any text that isn't an
            // integer makes Convert.ToInt32 throw.
            CSUtilities.DBMS = Convert.ToInt32(ConfigurationManager.AppSettings["DBMS"]);
            CSUtilities.DatabaseUserName = ConfigurationManager.AppSettings["DatabaseUserName"];
            CSUtilities.DatabasePassword = ConfigurationManager.AppSettings["DatabasePassword"];
            CSUtilities.DatabaseName = ConfigurationManager.AppSettings["DatabaseName"];
            CSUtilities.DatabaseServer = ConfigurationManager.AppSettings["DatabaseServer"];
            // The connection names a fixed ODBC data source and takes only the user name and
            // password from the config; the other settings above reach CSUtilities alone.
            _Connection = new OdbcConnection("DSN=ElreRia_SQL;UID=" + ConfigurationManager.AppSettings["DatabaseUserName"] + ";PWD=" + ConfigurationManager.AppSettings["DatabasePassword"]);
            _Connection.Open();

            // The member, and the plan with its tax rate, that the sale is for.
            int memberID = NextID("MemberID", "Members");
            // Each ID is one more than the largest in its table, so on empty tables all three are
            // 1.
            int planID = NextID("PlanID", "MembershipPlan");
            int taxRateID = NextID("TaxRateID", "TaxRates");
            // Tax rates are stored as thousandths of a percent: 7000 is the value
            // FormatNumberToPercent shows as 7.000 in the tests.
            Execute("INSERT INTO TaxRates (TaxRateID, TaxRate) VALUES (?, ?)", taxRateID, 7000);
            Execute("INSERT INTO MembershipPlan (PlanID, Name, Duration, TaxRateID, TaxInitiationFee) VALUES (?, ?, ?, ?, ?)", planID, "Monthly", "M", taxRateID, 1);
            // The card number column takes text, so the int from GetNextAvailableCardNumber is
            // turned into a string first.
            Execute("INSERT INTO Members (MemberID, CardNumber, deleted, LastName, FirstName) VALUES (?, ?, 0, ?, ?)", memberID, CSUtilities.GetNextAvailableCardNumber().ToString(), "Example", "Erin");

            DateTime today = DateTime.Today;
            SalesTransaction sale = SalesTransaction.GetInstance();
            // Init is called right after GetInstance and before any property of the sale is set.
            sale.Init();
            sale.MemberID = memberID;
            sale.SaleID = planID;
            sale.TypeOfSale = SalesTransaction.MEMBERHIP_SALE;
            sale.TableToLinkTo = 1;
            sale.SalesPersonID = 1;
            // Amounts are whole cents, as FormatNumberToMoney shows 1200 as 12.00, so this is a
            // 30.00 first payment and a 10.00 initiation fee.
            sale.FirstPayment = 3000;
            sale.InitiationFee = 1000;
            // This runs before AmountToPost is summed, since that sum reads TaxAmount.
            sale.CalculateTaxOnMembershipSale(planID);
            // The total is 4000 cents plus whatever tax was found for the plan.
            sale.AmountToPost = 3000 + 1000 + sale.TaxAmount;
            // Start and end dates go in as GetDate's eight-digit year, month, day number, written
            // as text; the membership runs from today to the same day next year.
            sale.PostMembershipSale(CSUtilities.GetDate(today).ToString(), CSUtilities.GetDate(today.AddYears(1)).ToString());
            sale.PostToSalesTable();
            // Two later instalments of 30.00 and 35.00 fall due one and two months from today,
            // each amount passed as a string of cents.
            sale.PostToAccountReceivable("3000", CSUtilities.GetDate(today.AddMonths(1)).ToString());
            sale.PostToAccountReceivable("3500", CSUtilities.GetDate(today.AddMonths(2)).ToString());
            sale.ItemDescription = "Monthly membership";
            sale.AmountOfThisItem = sale.AmountToPost;
            sale.QuantityOfThisItem = 1;
            // The item fields above are set before this post; ReceiptReport later lists the
            // Receipt rows of this sale's TransactionID.
            sale.PostTransaction();
            // Card and cash together come to 4500 cents, and both are set before
            // PostPaymentMethods runs.
            sale.CreditCardAmount = 2500;
            sale.CreditCardNumber = "4000123412341234";
            sale.CashAmount = 2000;
            sale.PostPaymentMethods();
            Console.WriteLine("TransactionID " + sale.TransactionID + ", TaxAmount " + sale.TaxAmount + ", ChangeDue " + sale.ChangeDue);

            ChooseCorrectPaymentAmount choose = new ChooseCorrectPaymentAmount(planID, sale.TransactionID);
            // ShowDialog is modal, so AmountSelected and FrequencySelected are read only after the
            // dialog has closed.
            choose.ShowDialog();
            Console.WriteLine("Amount chosen " + choose.AmountSelected + ", frequency " + choose.FrequencySelected);

            VerifyData verify = new VerifyData();
            // The date is written as MM/dd/yyyy with the invariant culture, so the separators and
            // digit order don't follow the machine's settings; the tests show VerifyDate accepting
            // this form.
            if (verify.VerifyDate(today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)))
                Console.WriteLine("Date " + verify.DateString);
            else
                Console.WriteLine("Date refused: " + verify.ErrorString);

            // The tests show ReplaceTokens turning the footer's [pagenum] token into the page
            // number.
            PrintEngine report = new PrintEngine("Sale " + sale.TransactionID + " for " + CSUtilities.GetMembersName(memberID), "Page [pagenum]");
            // Print calls each added object's Print, as the Printed counter in the tests shows, so
            // the Receipt table is queried when the report prints, not when the object is added.
            report.AddPrintObject(new ReceiptReport(sale.TransactionID));
            report.Print();
            Console.WriteLine("Report sent to " + report.PrinterSettings.PrinterName);

            // CSUtilities' own database link and this program's connection are closed separately.
            CSUtilities.CloseDB();
            _Connection.Close();
        }

        // A line of text for each Receipt row of the transaction.
        private class ReceiptReport : IPrintable
        {
            private int _TransactionID;

            public ReceiptReport(int transactionID)
            {
                _TransactionID = transactionID;
            }

            public void Print(PrintElement element)
            {
                // Each Receipt row of the transaction gives one text line, in whatever order the
                // database returns them, since the query has no ORDER BY.
                foreach (DataRow row in Rows("SELECT Description, TotalAmount FROM Receipt WHERE TransactionID = ?", _TransactionID).Rows)
                {
                    // The unboxing cast needs TotalAmount to come back as a 32-bit integer; any
                    // other column type throws InvalidCastException.
                    element.AddText(row["Description"] + "  " + CSUtilities.FormatNumberToMoney((int)row["TotalAmount"], false));
                }
            }
        }

        /// <summary>
        /// Builds a command on the shared connection with one parameter per value. ODBC binds ?
        /// placeholders by position, so the values must come in the order of the ?s, and the p0, p1
        /// names are only labels.
        /// </summary>
        private static OdbcCommand Command(string sql, object[] values)
        {
            OdbcCommand command = new OdbcCommand(sql, _Connection);
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("p" + command.Parameters.Count, value);
            }
            return command;
        }

        private static void Execute(string sql, params object[] values)
        {
            // The command is disposed once the statement has run, and the connection stays open.
            using (OdbcCommand command = Command(sql, values)) command.ExecuteNonQuery();
        }

        private static DataTable Rows(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            // Fill runs on the already open connection and leaves it open.
            using (OdbcCommand command = Command(sql, values)) new OdbcDataAdapter(command).Fill(table);
            return table;
        }

        private static int NextID(string column, string table)
        {
            // COALESCE turns the NULL that MAX gives on an empty table into 0, so the first ID is
            // 1; with a largest ID of 41 the result is 42.
            return Convert.ToInt32(Rows("SELECT COALESCE(MAX(" + column + "), 0) + 1 FROM " + table).Rows[0][0]);
        }
    }
}
