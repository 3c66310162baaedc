/*
 * Drives frmAccountsPayable through its buttons and radio buttons, then checks both the list it
 * shows and the AccountsReceivable rows it leaves behind. xUnit builds a new instance for each
 * test, so the constructor's Db calls run before every test, and Dispose frees the form that test
 * opened. Receivable adds payment rows whose due dates are offsets from the fixed Opening day.
 * Refresh opens the form if needed and picks a plan type and a date window before pressing
 * refresh. Press and Refresh return the list from Ui.Run, which the tests compare with the message
 * texts they expect.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DriverLicenseImport.Tests
{
    public class AccountsPayableTests : IDisposable
    {
        /// <summary>
        /// Every due date in these tests is an offset from this one day, so the window bounds don't
        /// move with the calendar.
        /// </summary>
        private static readonly DateTime Opening = new DateTime(2026, 3, 15);
        private frmAccountsPayable form;

        public AccountsPayableTests()
        {
            Db.Reset();
            Db.Member(1, "Ann", "Adams");
            Db.Member(2, "Bob", "Baker");
            Db.Member(3, "Cy", "Clark");
            Db.Plan(1, "Monthly", "M");
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
        }

        /// <summary>
        /// Each row gets TransactionID 9, InvoiceID 0 and Tax 0. With PaymentMethodID and LifeTime
        /// left at 0, a row is one the recurring list shows; the tests set either field to 1 to get
        /// a row it leaves out.
        /// </summary>
        private static void Receivable(int memberID, int ledgerID, int amount, DateTime due, int lifeTime = 0, int paymentMethodID = 0, int optionsID = 0)
        {
            Db.Exec("INSERT INTO AccountsReceivable (MemberID, GeneralLedgerID, TransactionID, Amount, DueDate, PaymentMethodID, InvoiceID, LifeTime, SalesTypeID, TableToLinkTo, LinkedTableID, Tax, PaymentOptionsID) VALUES (?, ?, 9, ?, ?, ?, 0, ?, 1, 1, 1, 0, ?)",
                memberID, ledgerID, amount, Db.Date(due), paymentMethodID, lifeTime, optionsID);
        }

        /// <summary>
        /// openingDay is set before Show, and the form is kept in the field so that Press, Column
        /// and Dispose can reach it.
        /// </summary>
        private void Open(DateTime openingDay)
        {
            form = new frmAccountsPayable();
            form.openingDay = openingDay;
            form.Show();
        }

        /// <summary>
        /// answer is passed on to Ui.Run along with the click; the tests change it only where the
        /// form asks whether to alter both plan types.
        /// </summary>
        private List<string> Press(string button, DialogResult answer = DialogResult.OK)
        {
            return Ui.Run(() => Ui.Click(form, button), answer);
        }

        /// <summary>
        /// The plan type is clicked before the window, and both before refresh; a form that is
        /// already open is reused with its current state.
        /// </summary>
        private List<string> Refresh(string planType, string window, DialogResult answer = DialogResult.OK)
        {
            if (form == null) Open(Opening);
            Ui.Click(form, planType);
            Ui.Click(form, window);
            return Press("btnRefreshList", answer);
        }

        /// <summary>
        /// Column 0 holds the name, 1 the plan, 2 the due date and 3 the amount, as the row checked
        /// in RefreshListsTheUnpaidPaymentsOfThePlanTypeInTheWindow shows.
        /// </summary>
        private List<string> Column(int column)
        {
            return Ui.Texts(Ui.Find<ListView>(form, "lstPayments"), column);
        }

        private static List<int> Stored(string column)
        {
            // Values come back in insertion order, and the (int) cast needs an integer column.
            return Db.Rows("SELECT " + column + " FROM AccountsReceivable ORDER BY AccountsReceivableID").Rows.Cast<DataRow>().Select(row => (int)row[0]).ToList();
        }

        [Fact]
        public void ContinueHandsThePickedDateToAccountsPayable()
        {
            // Five days back lies inside the thirty-day window, so whether this row is listed
            // depends on the date handed over.
            Receivable(1, 1, 1000, Opening.AddDays(-5));
            frmChooseDate choose = new frmChooseDate();
            choose.Show();
            Ui.Find<DateTimePicker>(choose, "dtpOpeningDate").Value = Opening;
            Ui.Click(choose, "btnContinue");
            Assert.Equal(Opening, choose.openingDate);

            Open(choose.openingDate);
            Assert.Empty(Refresh("rbtnRecurringPayments", "rbtnThirtyDays"));
            Assert.Equal(new[] { Ui.Date(Opening.AddDays(-5)) }, Column(2));
        }

        [Fact]
        public void ClosingTheDateWindowEndsTheProgram()
        {
            List<string> opened = new List<string>();
            // A WinForms timer fires on the message loop that Main's Application.Run pumps, so
            // every 50 ms it can record and close whatever form is open.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    opened.Add(open.GetType().Name);
                    open.Close();
                }
            };
            timer.Start();
            // Invoking the entry point runs Main itself. Seeing only frmChooseDate means Main
            // returned after that window closed without a date and never reached the other two
            // forms.
            try { typeof(frmChooseDate).Assembly.EntryPoint.Invoke(null, null); }
            finally { timer.Dispose(); Db.Reset(); }
            Assert.Equal(new[] { "frmChooseDate" }, opened.Distinct());
        }

        [Fact]
        public void RefreshListsTheUnpaidPaymentsOfThePlanTypeInTheWindow()
        {
            // Only this first row is listed: the second has a payment method set, the third is
            // lifetime, and the fourth is forty days back, outside the window.
            Receivable(1, 1, 1250, Opening.AddDays(-3));
            Receivable(2, 2, 1000, Opening.AddDays(-3), paymentMethodID: 1);
            Receivable(3, 3, 1000, Opening.AddDays(-3), lifeTime: 1);
            Receivable(1, 1, 1000, Opening.AddDays(-40));

            Assert.Empty(Refresh("rbtnRecurringPayments", "rbtnThirtyDays"));
            ListViewItem item = Ui.Find<ListView>(form, "lstPayments").Items.Cast<ListViewItem>().Single();
            // 1250 cents shows as 12.50.
            Assert.Equal(new[] { "Ann Adams", "Monthly", Ui.Date(Opening.AddDays(-3)), "12.50" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text));
            Assert.Equal(1, item.Tag);
        }

        [Theory]
        [InlineData("rbtnThirtyDays", -30, 0)]
        [InlineData("rbBetween30And60", -60, -30)]
        [InlineData("rbtnPastSixtyDays", -60, 0)]
        [InlineData("rbtnNextThirtyDays", 0, 30)]
        public void EachWindowListsTheDueDatesWithinItsBounds(string window, int first, int last)
        {
            // The offsets sit on each window bound and one day to either side of it, so the theory
            // checks that both bounds are inclusive; for rbBetween30And60 the listed offsets are
            // -60, -59, -31 and -30.
            int[] offsets = { -61, -60, -59, -31, -30, -29, -1, 0, 1, 29, 30, 31 };
            foreach (int offset in offsets) Receivable(1, 1, 1000, Opening.AddDays(offset));

            Assert.Empty(Refresh("rbtnRecurringPayments", window));
            // The expected list keeps the ascending order of the offsets, which is also the order
            // the rows were added.
            Assert.Equal(offsets.Where(offset => offset >= first && offset <= last).Select(offset => Ui.Date(Opening.AddDays(offset))), Column(2));
        }

        [Fact]
        public void PlanTypeFiltersTheListAndBothIsAskedFirst()
        {
            Receivable(1, 1, 1000, Opening.AddDays(-1));
            Receivable(2, 2, 1000, Opening.AddDays(-1), lifeTime: 1);

            Assert.Empty(Refresh("rbtnLifetime", "rbtnThirtyDays"));
            Assert.Equal(new[] { "Bob Baker" }, Column(0));

            // Choosing both asks a question first. With No the list stays the lifetime-only one,
            // and Assert.Single after Yes shows the question is the only message.
            Assert.Equal(new[] { "Do you want to alter both Until Cancelled and recurring payments?" }, Refresh("rbtnBothPayments", "rbtnThirtyDays", DialogResult.No));
            Assert.Equal(new[] { "Bob Baker" }, Column(0));

            Assert.Single(Refresh("rbtnBothPayments", "rbtnThirtyDays", DialogResult.Yes));
            Assert.Equal(new[] { "Ann Adams", "Bob Baker" }, Column(0));
        }

        [Fact]
        public void RefusesWithAMessageWhenThereIsNothingToDo()
        {
            Open(Opening);
            Ui.Click(form, "rbtnRecurringPayments");
            // With no window picked, refresh is refused. On the empty list each later button gives
            // its own refusal, and ProRate gives the no-records text before its own.
            Assert.Equal(new[] { "You must select the number of days to look back or forward" }, Press("btnRefreshList"));
            Assert.Equal(new[] { "NO RECORDS FOUND" }, Refresh("rbtnRecurringPayments", "rbtnThirtyDays"));
            Assert.Equal(new[] { "The list cannot be empty to cancel payments" }, Press("btnCancelPayments"));
            Assert.Equal(new[] { "The list cannot be empty to update payments" }, Press("btnMoveToEnd"));
            Assert.Equal(new[] { "NO RECORDS FOUND", "You need to have some records displayed that will be prorated" }, Press("btnProRate"));

            Ui.Click(form, "rbtnBothPayments");
            Assert.Equal(new[] { "You must select either recurring or lifeftime payments" }, Press("btnCancelPayments"));
            Ui.Click(form, "rbtnLifetime");
            Assert.Equal(new[] { "You don't need to add payments to a lifetime membership. If you want to cancel the current payments, use the Cancel These Payments button" }, Press("btnMoveToEnd"));
        }

        [Fact]
        public void CancelMarksTheListedPaymentsCancelled()
        {
            Receivable(1, 1, 1000, Opening.AddDays(-1));
            Receivable(2, 2, 1000, Opening.AddDays(-2));
            Receivable(3, 3, 1000, Opening.AddDays(-45));
            Refresh("rbtnRecurringPayments", "rbtnThirtyDays");

            // Only the two rows inside the window are listed. Cancelling sets their
            // PaymentMethodID to 8, leaves the 45-day-old row at 0 and empties the list.
            Assert.Equal(new[] { "There were 2 payments cancelled" }, Press("btnCancelPayments"));
            Assert.Empty(Column(0));
            Assert.Equal(new[] { 8, 8, 0 }, Stored("PaymentMethodID"));
        }

        [Fact]
        public void MoveToEndAddsAPaymentOnePeriodAfterTheLastAndCancelsTheListedOne()
        {
            Db.Exec("INSERT INTO PaymentOptions (PaymentOptionsID, RecurringFrequency) VALUES (?, ?)", 5, "W");
            Receivable(1, 1, 1000, Opening.AddDays(-10), optionsID: 5);
            Receivable(1, 1, 1500, Opening.AddDays(50), optionsID: 5);
            Receivable(1, 2, 9900, Opening.AddDays(90), optionsID: 5);
            Refresh("rbtnRecurringPayments", "rbtnThirtyDays");

            Assert.Equal(new[] { "There were 1 moved to the end of the current payments" }, Press("btnMoveToEnd"));
            DataRow added = Db.Rows("SELECT * FROM AccountsReceivable WHERE AccountsReceivableID = 4").Rows[0];
            // The listed row is at -10, and member 1's last payment on ledger 1 is 1500 at +50.
            // The new row copies that amount and falls due a week later at +57, while the +90 row
            // on ledger 2 doesn't count as last. The new row gets ID 4 with method 0, and the
            // listed row's method becomes 6.
            Assert.Equal(new object[] { 1, 1, 1500, Db.Date(Opening.AddDays(57)), 0, 5 },
                new[] { added["MemberID"], added["GeneralLedgerID"], added["Amount"], added["DueDate"], added["PaymentMethodID"], added["PaymentOptionsID"] });
            Assert.Equal(new[] { 6, 0, 0, 0 }, Stored("PaymentMethodID"));
        }

        [Theory]
        [InlineData("D", 1)]
        [InlineData("M", 31)]
        [InlineData("Y", 365)]
        [InlineData("Q", 31)]
        [InlineData(null, 31)]
        public void MoveToEndStepsByTheRecurringFrequency(string frequency, int days)
        {
            // With a null frequency no PaymentOptions row exists, so this case also covers a
            // payment whose options can't be found.
            if (frequency != null) Db.Exec("INSERT INTO PaymentOptions (PaymentOptionsID, RecurringFrequency) VALUES (?, ?)", 5, frequency);
            Receivable(1, 1, 1000, Opening.AddDays(-10), optionsID: 5);
            Refresh("rbtnRecurringPayments", "rbtnThirtyDays");

            Assert.Single(Press("btnMoveToEnd"));
            // The listed row is the member's only payment, so the new one is dated from it: M
            // expects -10 + 31 = +21 from Opening, and Q and the missing row expect the same as M.
            Assert.Equal(Db.Date(Opening.AddDays(days - 10)), Stored("DueDate")[1]);
        }

        [Fact]
        public void ProRateCutsThePastThirtyDaysToTheirShareFromTheOpeningDay()
        {
            Receivable(1, 1, 3000, Opening.AddDays(-10));
            Receivable(2, 2, 3000, Opening);
            Receivable(3, 3, 3000, Opening.AddDays(-40));
            Open(Opening);

            // ProRate is pressed without a refresh, yet it changes the stored amounts and fills
            // the list with the two rows from the past thirty days.
            Assert.Empty(Press("btnProRate"));
            // The expected numbers fit each amount times its share of thirty days: 3000 due ten
            // days before the opening gives 3000 × 20 / 30 = 2000, one due on the opening day
            // keeps 3000, and the forty-day-old row is untouched.
            Assert.Equal(new[] { 2000, 3000, 3000 }, Stored("Amount"));
            Assert.Equal(new[] { "20.00", "30.00" }, Column(3));
        }

        [Fact]
        public void RemovesSelectedRowsAndSortsByTheClickedColumn()
        {
            Receivable(3, 1, 1000, Opening.AddDays(-1));
            Receivable(1, 2, 1000, Opening.AddDays(-1));
            Receivable(2, 3, 1000, Opening.AddDays(-1));
            Refresh("rbtnRecurringPayments", "rbtnThirtyDays");
            ListView list = Ui.Find<ListView>(form, "lstPayments");

            // Rows were added as members 3, 1 and 2, so index 1 is member 1's row.
            list.Items[1].Selected = true;
            Ui.Click(form, "btnRemoveSelected");
            Assert.Equal(new[] { "Cy Clark", "Bob Baker" }, Column(0));

            // The first click on a column sorts it ascending, and a second click reverses that
            // order.
            Ui.ClickColumn(list, 0);
            Assert.Equal(new[] { "Bob Baker", "Cy Clark" }, Column(0));
            Ui.ClickColumn(list, 0);
            Assert.Equal(new[] { "Cy Clark", "Bob Baker" }, Column(0));
        }
    }
}
