/*
 * Tests the helper classes the screens share: PrintEngine's page layout, VerifyData's date checks,
 * the ChooseCorrectPaymentAmount dialog, and the CSUtilities conversions, lookups and error
 * reporting. PrintEngine prints through a PreviewPrintController, so pages are counted in memory
 * rather than on a printer. The dialog and lookup tests call Db before using the class under test.
 * Messages are gathered through Ui.Run and compared as lists of texts.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DriverLicenseImport.Tests
{
    public class PrintEngineTests
    {
        /// <summary>
        /// Adds _Count text lines to each element it is given and counts how many times PrintEngine
        /// has called it.
        /// </summary>
        private class Lines : IPrintable
        {
            private readonly int _Count;
            public int Printed;

            public Lines(int count) { _Count = count; }

            public void Print(PrintElement element)
            {
                Printed++;
                for (int i = 0; i < _Count; i++) element.AddText("line " + i);
            }
        }

        // Prints to the preview and gives the page count and the page number at the end.
        private static Tuple<int, string> Print(PrintEngine engine)
        {
            // PreviewPrintController keeps the rendered pages in memory, and GetPreviewPageInfo
            // returns one entry per page.
            PreviewPrintController controller = new PreviewPrintController();
            engine.PrintController = controller;
            string lastPage = null;
            // EndPrint fires after the last page, so the page number token then gives the final
            // page's number.
            engine.EndPrint += delegate { lastPage = engine.ReplaceTokens("[pagenum]"); };
            engine.Print();
            return Tuple.Create(controller.GetPreviewPageInfo().Length, lastPage);
        }

        [Fact]
        public void LaysOutWholeElementsOnPagesAndNumbersThem()
        {
            PrintEngine engine = new PrintEngine("Report", "Page [pagenum]");
            Lines[] parts = { new Lines(35), new Lines(35), new Lines(35) };
            foreach (Lines part in parts) engine.AddPrintObject(part);

            // Three 35-line elements take three pages, so at this size the engine puts no two of
            // them on one page.
            Assert.Equal(Tuple.Create(3, "3"), Print(engine));
            // A second Print gives the same count with numbering restarted, and each IPrintable's
            // Print runs again, so Printed reaches 2.
            Assert.Equal(Tuple.Create(3, "3"), Print(engine));
            Assert.All(parts, part => Assert.Equal(2, part.Printed));
        }

        [Fact]
        public void AnElementTallerThanAPageIsDrawnAloneOnIt()
        {
            PrintEngine engine = new PrintEngine(null, null);
            // A 200-line element gets a page to itself even though it can't fit one, and the
            // one-line element follows on page 2; a null title and footer are accepted.
            engine.AddPrintObject(new Lines(200));
            engine.AddPrintObject(new Lines(1));

            Assert.Equal(Tuple.Create(2, "2"), Print(engine));
        }
    }

    public class VerifyDataTests
    {
        /// <summary>
        /// Slashed month/day/year, year-month-day digits and month-day-year digits all give the
        /// same DateString and TestDate.
        /// </summary>
        [Theory]
        [InlineData("12/18/2026")]
        [InlineData("20261218")]
        [InlineData("12182026")]
        public void AcceptsItsDateForms(string date)
        {
            VerifyData verify = new VerifyData();
            Assert.True(verify.VerifyDate(date));
            Assert.Equal("20261218", verify.DateString);
            Assert.Equal(new DateTime(2026, 12, 18), verify.TestDate);
        }

        /// <summary>
        /// A two-digit year of 05 lands in the 2000s and 85 in the 1900s.
        /// </summary>
        [Theory]
        [InlineData("1/2/05", "20050102")]
        [InlineData("1/2/85", "19850102")]
        public void TwoDigitYearsUpToSixAreThisCentury(string date, string expected)
        {
            VerifyData verify = new VerifyData();
            Assert.True(verify.VerifyDate(date));
            Assert.Equal(expected, verify.DateString);
        }

        [Fact]
        public void RefusesADateThatDoesNotExist()
        {
            VerifyData verify = new VerifyData();
            // An impossible date gets an error that ends with the format hint after other text,
            // while six digits get the format hint alone.
            Assert.False(verify.VerifyDate("13/45/2026"));
            Assert.EndsWith(" Dates must be in MM/DD/YYYY format", verify.ErrorString);
            Assert.False(new VerifyData().VerifyDate(""));
            VerifyData cutShort = new VerifyData();
            Assert.False(cutShort.VerifyDate("122026"));
            Assert.Equal("Dates must be in MM/DD/YYYY format", cutShort.ErrorString);
        }
    }

    public class ChooseCorrectPaymentAmountTests
    {
        private ChooseCorrectPaymentAmount dialog;

        public ChooseCorrectPaymentAmountTests()
        {
            Db.Reset();
            Db.Member(7, "Ann", "Adams");
            Db.Plan(3, "Monthly", "M");
            // Both rows belong to member 7 and transaction 40, with due dates as year-month-day
            // integers and amounts in cents.
            Db.Exec("INSERT INTO AccountsReceivable (MemberID, TransactionID, Amount, DueDate, PaymentMethodID) VALUES (?, ?, ?, ?, 0), (?, ?, ?, ?, 0)", 7, 40, 1000, 20261218, 7, 40, 1250, 20270118);
            Ui.Quiet(() => { dialog = new ChooseCorrectPaymentAmount(3, 40); dialog.Show(); });
        }

        [Fact]
        public void ListsTheTransactionsPaymentsAndGivesTheCheckedOne()
        {
            ListView list = Ui.Find<ListView>(dialog, "lstChooseAmount");
            Assert.Equal("Ann Adams", Ui.Find<TextBox>(dialog, "txtMembersName").Text);
            // Each row shows the plan of the ID given to the constructor, then its due date and
            // its amount.
            Assert.Equal(new[] { "Monthly", "Monthly" }, Ui.Texts(list, 0));
            Assert.Equal(new[] { Ui.Date(new DateTime(2026, 12, 18)), Ui.Date(new DateTime(2027, 1, 18)) }, Ui.Texts(list, 1));
            Assert.Equal(new[] { "10.00", "12.50" }, Ui.Texts(list, 2));

            list.Items[1].Checked = true;
            // FrequencySelected comes back as this combo box index.
            Ui.Find<ComboBox>(dialog, "cbxRecurringFrequency").SelectedIndex = 3;
            Assert.Empty(Ui.Run(() => Ui.Click(dialog, "btnContinue")));
            // The checked row's amount is returned, not the first row's.
            Assert.Equal(1250, dialog.AmountSelected);
            Assert.Equal(3, dialog.FrequencySelected);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }

        [Fact]
        public void AsksForAnAmountWhenNoneIsChecked()
        {
            Assert.Equal(new[] { "Please select an amount" }, Ui.Run(() => Ui.Click(dialog, "btnContinue")));
            Assert.Equal(0, dialog.AmountSelected);
            dialog.Dispose();
        }
    }

    public class CSUtilitiesTests
    {
        [Fact]
        public void MemberHelpersReadTheClubsTables()
        {
            Db.Reset();
            // The last of these members is the one marked deleted.
            Db.Exec("INSERT INTO Members (MemberID, CardNumber, deleted, LastName, FirstName) VALUES (?, ?, 0, ?, ?), (?, ?, 0, ?, ?), (?, ?, 0, ?, ?), (?, ?, 1, ?, ?)",
                7, "99", "Adams", "Ann", 8, "100", "Baker", "Bob", 9, "A500", "Clark", "Cy", 10, "5000", "Dunn", "Di");
            Db.Exec("INSERT INTO MemberDetails (MemberID, ResponsibleMemberID, DateJoined) VALUES (?, ?, 0)", 8, 7);
            Db.Exec("INSERT INTO CustomMemberCard (PlanID, MemberCardName) VALUES (?, ?)", 3, "gold.rpt");

            Ui.Quiet(() =>
            {
                // Cards 99 and 100 lead to 101, so neither the non-numeric A500 nor the deleted
                // member's 5000 counts.
                Assert.Equal(101, CSUtilities.GetNextAvailableCardNumber());
                // Member 8 has 7 as its responsible member; member 7, with no MemberDetails row,
                // is its own.
                Assert.Equal(7, CSUtilities.GetResponsibleMemberID("8"));
                Assert.Equal(7, CSUtilities.GetResponsibleMemberID("7"));
                Assert.Equal("gold.rpt", CSUtilities.GetCustomCardReport("3"));
                // A plan with no custom card and a non-numeric plan ID both give null.
                Assert.Null(CSUtilities.GetCustomCardReport("4"));
                Assert.Null(CSUtilities.GetCustomCardReport("x"));
                Assert.Equal("Bob Baker", CSUtilities.GetMembersName(8));
                // A member ID with no row gives the text UNKNOWN.
                Assert.Equal("UNKNOWN", CSUtilities.GetMembersName(11));
            });
            // Each letter becomes the digit CSConstants gives it, and other characters pass
            // through unchanged; null gives the text NULL rather than a null reference.
            Assert.Equal("0123456789-", CSUtilities.DecryptCreditCardNumber("QLZBADRJNP-"));
            Assert.Equal("NULL", CSUtilities.DecryptCreditCardNumber(null));
        }

        [Fact]
        public void ConvertsDatesAndTimes()
        {
            // The time of day is dropped.
            Assert.Equal(20261218, CSUtilities.GetDate(new DateTime(2026, 12, 18, 23, 59, 0)));
            // Hours, minutes and seconds are packed as hhmmss with no leading zero, so 9:05:07
            // becomes 90507.
            Assert.Equal(90507, CSUtilities.GetTime(new DateTime(2026, 12, 18, 9, 5, 7)));
            Assert.Equal(new DateTime(2026, 2, 3), CSUtilities.MakeDateFromInt(20260203));
            // A year before 1800 and a month of 13 both give today rather than an exception.
            Assert.Equal(DateTime.Today, CSUtilities.MakeDateFromInt(17991231).Date);
            Assert.Equal(DateTime.Today, CSUtilities.MakeDateFromInt(20261345).Date);
            Assert.Equal(Ui.Date(new DateTime(2026, 2, 3)), CSUtilities.FormatDate("20260203"));
            // A date string that is not eight digits long gives 00/00/0000.
            Assert.Equal("00/00/0000", CSUtilities.FormatDate("2026023"));
            // 10:30:00 plus 45 minutes carries into the hour as 11:15:00, written 111500, and the
            // seconds are kept.
            Assert.Equal(111500, CSUtilities.AddMinutesToTime(103000, 45));
            Assert.Equal(103045, CSUtilities.AddMinutesToTime(103045, 0));
        }

        [Fact]
        public void FormatsAndReadsAmounts()
        {
            // Cents are shown with two decimals, and negatives with a minus sign.
            Assert.Equal("0.00", CSUtilities.FormatNumberToMoney(0, false));
            Assert.Equal("12.00", CSUtilities.FormatNumberToMoney(1200, false));
            Assert.Equal("12.05", CSUtilities.FormatNumberToMoney(1205, false));
            Assert.Equal("-12.50", CSUtilities.FormatNumberToMoney(-1250, false));
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The culture is set to en-US for the currency-symbol forms and restored in finally,
            // so later tests keep their own.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try { Assert.Equal(new[] { "$12.00", "-$12.00", "$0.00" }, new[] { 1200, -1200, 0 }.Select(money => CSUtilities.FormatNumberToMoney(money, true))); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
            // Percent values are thousandths of a percent shown with three decimals, zero shows
            // with two, and the true flag adds a space and a percent sign.
            Assert.Equal(new[] { "0.00", "0.00 %", "7.000", "7.005 %", "7.050", "7.500" }, new[]
            {
                CSUtilities.FormatNumberToPercent(0, false), CSUtilities.FormatNumberToPercent(0, true), CSUtilities.FormatNumberToPercent(7000, false),
                CSUtilities.FormatNumberToPercent(7005, true), CSUtilities.FormatNumberToPercent(7050, false), CSUtilities.FormatNumberToPercent(7500, false),
            });
            // FormatCurrency puts the point before the last two digits and pads short input,
            // giving .34 and .04 with no leading zero; empty input gives 0.00.
            Assert.Equal(new[] { "12.34", ".34", ".04", "0.00" }, new[] { "1234", "34", "4", "" }.Select(CSUtilities.FormatCurrency));
            // The symbol, separators and point are stripped, so 1,234.50 with a dollar sign
            // becomes 123450, and text without digits or null gives 0.
            Assert.Equal(new long[] { 123450, 0, 0 }, new[] { "$1,234.50", "abc", null }.Select(CSUtilities.RemoveFormatting));
            // Decimal text is padded to two places here, and percentage text to three on the next
            // line.
            Assert.Equal(new[] { "5.00", "5.00", "5.50", "5.55" }, new[] { "5", "5.", "5.5", "5.55" }.Select(CSUtilities.fixDecimalsText));
            Assert.Equal(new[] { "5.000", "5.000", "5.500", "5.550", "5.555" }, new[] { "5", "5.", "5.5", "5.55", "5.555" }.Select(CSUtilities.fixPercentageText));
        }

        [Fact]
        public void SetsAComboBoxToTheMatchingItemToTheFirstOrToNone()
        {
            using (ComboBox combo = new ComboBox())
            {
                combo.Items.AddRange(new object[] { "Daily", "Monthly" });
                // A matching item is selected, an unknown one falls back to the first, and null
                // leaves nothing selected.
                Assert.Equal(new[] { 1, 0, -1 }, new[] { "Monthly", "Weekly", null }.Select(setTo => { CSUtilities.SetComboBoxTo(setTo, combo); return combo.SelectedIndex; }));
            }
        }

        [Fact]
        public void AFailingStatementIsReportedAndGivesNoResult()
        {
            Db.Reset();
            System.Data.DataSet result = new System.Data.DataSet();
            // A failing query named bad gives one message that starts with its name, and a null
            // DataSet.
            Assert.StartsWith("Error running query bad\n", Ui.Run(() => result = CSUtilities.GetDataSet("bad", "Select * from NoSuchTable")).Single());
            Assert.Null(result);
            // Under the name test, the same failure shows no message but still returns null.
            Assert.Empty(Ui.Run(() => result = CSUtilities.GetDataSet("test", "Select * from NoSuchTable")));
            Assert.Null(result);

            int rows = 0;
            // A failing non-query gives one message and returns -1.
            Assert.Single(Ui.Run(() => rows = CSUtilities.IssueNonQuery("Update NoSuchTable Set A = 1")));
            Assert.Equal(-1, rows);
        }
    }
}
