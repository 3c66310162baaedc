/*
 * Tests the sale-posting paths of the shared SalesTransaction against a live database: membership
 * sales, tendered payments and change, tax and transaction lines. Before every test, the
 * constructor empties the tables, seeds member 7, a tax rate and two plans, then calls Init and
 * sets the member. Each test sets properties on the sale, calls its posting methods inside
 * Ui.Quiet so that any message box fails the test, and then reads the written rows back through
 * Values. Dates are compared as yyyymmdd integers.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace DriverLicenseImport.Tests
{
    public class SalesTransactionTests
    {
        /// <summary>
        /// The sale comes from GetInstance rather than a constructor, so the constructor's Init
        /// call is what clears the values left by an earlier test.
        /// </summary>
        private readonly SalesTransaction sale = SalesTransaction.GetInstance();

        /// <summary>
        /// xUnit builds a new instance of this class for each test, so this reset and seeding runs
        /// before every test. Plan 3 taxes the initiation fee and plan 4 does not, and both use tax
        /// rate 1.
        /// </summary>
        public SalesTransactionTests()
        {
            Db.Reset();
            Db.Member(7, "Ann", "Adams");
            Db.Exec("INSERT INTO TaxRates (TaxRateID, TaxRate) VALUES (?, ?)", 1, 7000);
            Db.Exec("INSERT INTO MembershipPlan (PlanID, Name, Duration, TaxRateID, TaxInitiationFee) VALUES (?, ?, ?, ?, ?), (?, ?, ?, ?, ?)",
                3, "Monthly", "M", 1, 1, 4, "Yearly", "Y", 1, 0);
            sale.Init();
            sale.MemberID = 7;
        }

        /// <summary>
        /// Flattens every row's columns into one array, row after row. With two result rows, the
        /// expected array lists all of row one and then all of row two.
        /// </summary>
        private static object[] Values(string sql)
        {
            return Db.Rows(sql).Rows.Cast<DataRow>().SelectMany(row => row.ItemArray).ToArray();
        }

        /// <summary>
        /// Runs PostPaymentMethods for transaction 40 after the tender callback has set the
        /// amounts. Ui.Quiet makes any message box shown while posting fail the test.
        /// </summary>
        private void Pay(int amountToPost, Action<SalesTransaction> tender)
        {
            sale.TransactionID = 40;
            sale.AmountToPost = amountToPost;
            tender(sale);
            Ui.Quiet(sale.PostPaymentMethods);
        }

        [Fact]
        public void MembershipSaleWritesTheMembershipLedgerAndTransactionAndLinksThem()
        {
            // DateJoined starts at 0 so that the assertion on today's date proves
            // InsertMemberSince rewrote it.
            Db.Exec("INSERT INTO MemberDetails (MemberID, ResponsibleMemberID, DateJoined) VALUES (?, ?, ?)", 7, 7, 0);
            // Member 7 starts with check-in statuses 2 and 1, and the assertion below expects only
            // the status 1 row to remain.
            Db.Exec("INSERT INTO CheckinResults (MemberID, CheckinStatusID) VALUES (?, ?), (?, ?)", 7, 2, 7, 1);
            sale.SaleID = 3;
            sale.TypeOfSale = SalesTransaction.MEMBERHIP_SALE;
            sale.TableToLinkTo = 1;
            sale.AmountToPost = 3000;
            sale.SalesPersonID = 4;

            Ui.Quiet(() =>
            {
                sale.PostMembershipSale("20261218", "20271218");
                sale.PostToSalesTable();
                sale.PostToAccountReceivable("1000", "20270118");
                sale.PostPrimaryMembership();
                sale.InsertMemberSince();
            });

            int transactionID = sale.TransactionID;
            Assert.True(transactionID > 0);
            // Every table is expected to carry the same TransactionID, which is how the
            // membership, ledger, sale and receivable rows are linked together.
            Assert.Equal(new object[] { sale.MembershipID, 3, 7, 20261218, 20271218, 4, transactionID }, Values("SELECT MembershipID, PlanID, MemberID, JoinDate, ExpirationDate, SalesPersonID, TransactionID FROM Memberships"));
            Assert.Equal(new object[] { sale.GeneralLedgerID, 7, 3, 3000, transactionID }, Values("SELECT GeneralLedgerID, MemberID, LinkedTableID, Amount, TransactionID FROM GeneralLedger"));
            Assert.Equal(new object[] { transactionID, sale.GeneralLedgerID }, Values("SELECT TransactionID, GeneralLedgerID FROM TransactionID"));
            Assert.Equal(new object[] { 3, 3000, sale.GeneralLedgerID, transactionID }, Values("SELECT LinkedTableID, Amount, GeneralLedgerID, TransactionID FROM Sales"));
            Assert.Equal(new object[] { 7, sale.GeneralLedgerID, transactionID, 1000, 20270118, 3 }, Values("SELECT MemberID, GeneralLedgerID, TransactionID, Amount, DueDate, LinkedTableID FROM AccountsReceivable"));
            Assert.Equal(new object[] { sale.MembershipID }, Values("SELECT PrimaryMembership FROM Members"));
            Assert.Equal(new object[] { 1 }, Values("SELECT CheckinStatusID FROM CheckinResults"));
            Assert.Equal(new object[] { Db.Date(DateTime.Today) }, Values("SELECT DateJoined FROM MemberDetails"));
            Assert.True(sale.NewMember);
        }

        [Fact]
        public void PaymentsWriteTenderedAmountsReceiptLinesTheCardAndTheChangeDue()
        {
            // The receipt as a new process has it: the card's line is the first line written.
            System.Reflection.FieldInfo receipt = typeof(SalesTransaction).GetField("_Receipt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            receipt.SetValue(sale, Activator.CreateInstance(receipt.FieldType));
            // Tendered 1000 by card plus 4000 cash against 3000 gives 5000, so 2000 is due in
            // change.
            Pay(3000, s => { s.CreditCardAmount = 1000; s.CreditCardNumber = "4111111111111111"; s.CashAmount = 4000; });

            Assert.Equal(2000, sale.ChangeDue);
            // AmountTendered records what was handed over, including a method 12 row for the 2000
            // change. TransactionPayments below records cash net of change: 4000 minus 2000 gives
            // 2000.
            Assert.Equal(new object[] { 1, 4000, 3, 1000, 12, 2000 }, Values("SELECT PaymentMethodID, PaymentAmount FROM AmountTendered WHERE TransactionID = 40 ORDER BY PaymentMethodID"));
            Assert.Equal(new object[] { 1, 2000, 3, 1000 }, Values("SELECT PaymentMethodID, PaymentAmount FROM TransactionPayments WHERE TransactionID = 40 ORDER BY PaymentMethodID"));
            // The card line is expected to show a masked number that ends in the card's last four
            // digits.
            Assert.Equal(new object[] { "Cash", 4000, 1, "Change Due", 2000, 1, "Credit Card VSXX1111", 1000, 1 }, Values("SELECT Description, Amount, Qty FROM Receipt WHERE TransactionID = 40 AND MemberID = 7 ORDER BY Description"));
            Assert.Equal(new object[] { 7, 40, 1000 }, Values("SELECT MemberID, TransactionID, Amount FROM EFTtransactions"));
        }

        [Theory]
        [InlineData("Discount", 11)]
        [InlineData("Coupon", 6)]
        [InlineData("GiftCertificate", 5)]
        [InlineData("OnAccount", 4)]
        [InlineData("CreditCard", 3)]
        [InlineData("Ach", 10)]
        [InlineData("DebitCard", 7)]
        [InlineData("Check", 2)]
        [InlineData("Cash", 1)]
        public void AnOverpaymentInAnyTenderBecomesChangeDue(string tender, int paymentMethodID)
        {
            // Sets the property named tender plus "Amount" to 5000 against 3000 owed. Only 3000 is
            // expected as the payment, and the other 2000 becomes change.
            Pay(3000, s => typeof(SalesTransaction).GetProperty(tender + "Amount").SetValue(s, 5000));

            Assert.Equal(2000, sale.ChangeDue);
            Assert.Equal(new object[] { paymentMethodID, 3000 }, Values("SELECT PaymentMethodID, PaymentAmount FROM TransactionPayments"));
        }

        [Fact]
        public void EachTendersExcessAddsToTheChangeDue()
        {
            // The check alone is 500 over the 1000 owed, and the cash adds 500 more, so the
            // expected change is 1000.
            Pay(1000, s => { s.CheckAmount = 1500; s.CashAmount = 500; });

            Assert.Equal(1000, sale.ChangeDue);
            Assert.Equal(new object[] { 1000 }, Values("SELECT Amount FROM Receipt WHERE Description = 'Change Due'"));
            Assert.Equal(new object[] { 1000 }, Values("SELECT PaymentAmount FROM AmountTendered WHERE PaymentMethodID = 12"));
        }

        [Fact]
        public void DiscountIsTakenOffTheReceiptAndCouponIsPaidOnIt()
        {
            // 500 discount, 500 coupon and 2000 cash exactly cover 3000, so change is 0. On the
            // receipt the discount is shown as -500 while the coupon is shown as +500.
            Pay(3000, s => { s.DiscountAmount = 500; s.CouponAmount = 500; s.CashAmount = 2000; });

            Assert.Equal(0, sale.ChangeDue);
            Assert.Equal(new object[] { "Cash", 2000, "Change Due", 0, "Coupon", 500, "Discount", -500 }, Values("SELECT Description, Amount FROM Receipt ORDER BY Description"));
        }

        [Fact]
        public void ARefundIsPostedNegative()
        {
            sale.IsRefund = true;
            Pay(1000, s => s.CashAmount = 1000);

            Assert.Equal(new object[] { -1000 }, Values("SELECT PaymentAmount FROM TransactionPayments"));
            // A refund of 1000 cash is expected as a negative payment and as a negative Cash line
            // of receipt type 9.
            Assert.Equal(new object[] { "Cash", -1000 }, Values("SELECT Description, Amount FROM Receipt WHERE LineType = 9"));
        }

        [Fact]
        public void AnEftIdUpdatesThatEftRowInsteadOfAddingOne()
        {
            // Seeds a zeroed row that receives EftID 1 after the identity restart in Db.Reset.
            Db.Exec("INSERT INTO EFTtransactions (MemberID, TransactionID, Amount) VALUES (?, ?, ?)", 0, 0, 0);
            sale.EftTransactionsID = 1;
            Pay(3000, s => s.CreditCardAmount = 3000);

            // A single row is expected: row 1 is overwritten with member 7, transaction 40 and
            // 3000.
            Assert.Equal(new object[] { 1, 7, 40, 3000 }, Values("SELECT EftID, MemberID, TransactionID, Amount FROM EFTtransactions"));
        }

        [Fact]
        public void TaxComesFromTheTaxRates()
        {
            // With rate 7000, the tax on 1000 is expected to be 70.
            Ui.Quiet(() => sale.CalculateTaxOnSale(1000, 1));
            Assert.Equal(70, sale.TaxAmount);

            // Init clears the earlier tax, and then 100 is set. The expected 380 is that 100 plus
            // 7% of (3000 + 1000), which shows the tax is added to the existing amount.
            sale.Init();
            sale.TaxAmount = 100;
            sale.FirstPayment = 3000;
            sale.InitiationFee = 1000;
            Ui.Quiet(() => sale.CalculateTaxOnMembershipSale(3));
            Assert.Equal(380, sale.TaxAmount);
        }

        [Fact]
        public void TaxRoundsUpFromFiftyOneThousandthsOfACent()
        {
            // 7% of 1001 is 70.07, which is expected to round up to 71.
            Ui.Quiet(() => sale.CalculateTaxOnSale(1001, 1));
            Assert.Equal(71, sale.TaxAmount);
        }

        [Fact]
        public void TheInitiationFeeIsTaxedOnlyWhenThePlanSaysSo()
        {
            sale.FirstPayment = 3000;
            sale.InitiationFee = 1000;
            // Plan 4 does not tax the initiation fee, so only 3000 is taxed: 3000 at 7% gives 210.
            Ui.Quiet(() => sale.CalculateTaxOnMembershipSale(4));
            Assert.Equal(210, sale.TaxAmount);
        }

        [Fact]
        public void TransactionDetailsAreWrittenOnceAndALineForEachItem()
        {
            sale.TransactionID = 40;
            Ui.Quiet(() =>
            {
                // The apostrophe checks that the description is stored intact.
                sale.ItemDescription = "Ann's towel";
                sale.AmountOfThisItem = 500;
                sale.QuantityOfThisItem = 2;
                sale.PostTransaction();
                sale.ItemDescription = "Water";
                sale.AmountOfThisItem = 150;
                sale.QuantityOfThisItem = 1;
                sale.PostTransaction();
            });

            // Two PostTransaction calls are expected to produce a single details row for
            // transaction 40.
            Assert.Equal(new object[] { 1, 40, 7, Db.Date(DateTime.Today) }, Values("SELECT transactionsDetailsID, TransactionID, MemberID, DateOfTransaction FROM TransactionsDetails"));
            // Each item line stores its amount times its quantity, so 500 × 2 gives 1000.
            Assert.Equal(new object[] { 40, 1, "Ann's towel", 500, 2, 1000, 40, 1, "Water", 150, 1, 150 }, Values("SELECT * FROM Transactions ORDER BY Amount DESC"));
        }
    }
}
