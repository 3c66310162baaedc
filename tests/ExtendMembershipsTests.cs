/*
 * Checks frmExtendMemberships and its preview window against the Memberships rows each test sets
 * up, with expiration dates relative to today. Preview selects the named plans in lstMemberships,
 * sets the days combo box and presses Preview. The window that opens is handed to the given work
 * callback and then closed with its Done button, and the tests compare the list Ui.Run returns
 * with the messages they expect. Rows reads every column's text from the preview's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DriverLicenseImport.Tests
{
    public class ExtendMembershipsTests : IDisposable
    {
        private static readonly DateTime Today = DateTime.Today;
        private frmExtendMemberships form;

        public ExtendMembershipsTests()
        {
            Db.Reset();
            Db.Member(1, "Ann", "Adams");
            Db.Member(2, "Bob", "Baker");
            Db.Plan(1, "Monthly", "M");
            Db.Plan(2, "Yearly", "Y");
            Db.Plan(3, "Lifetime", "L");
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
        }

        /// <summary>
        /// DateCancelled defaults to 0; the tests pass a nonzero value for a cancelled membership.
        /// </summary>
        private static void Membership(int planID, int memberID, DateTime expiration, int dateCancelled = 0)
        {
            Db.Exec("INSERT INTO Memberships (PlanID, MemberID, ExpirationDate, DateCancelled) VALUES (?, ?, ?, ?)", planID, memberID, Db.Date(expiration), dateCancelled);
        }

        private void Open()
        {
            Ui.Quiet(() => { form = new frmExtendMemberships(); form.Show(); });
        }

        // Selects the plans and days, presses Preview and hands the preview window to work.
        private List<string> Preview(int days, Action<Form> work, params string[] plans)
        {
            if (form == null) Open();
            foreach (ListViewItem item in Ui.Find<ListView>(form, "lstMemberships").Items)
            {
                item.Selected = plans.Contains(item.Text);
            }
            // The combo box index is used as the day count in these tests: index 5 adds five days
            // and index 30 adds thirty.
            Ui.Find<ComboBox>(form, "cbxDaysToExtend").SelectedIndex = days;
            return Ui.Run(() => Ui.Click(form, "btnPreview"), dialog: preview =>
            {
                work(preview);
                Ui.Click(preview, "btnDone");
            });
        }

        private static List<string[]> Rows(Form preview)
        {
            return Ui.Find<ListView>(preview, "lstExpirationDates").Items.Cast<ListViewItem>()
                .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToList();
        }

        [Fact]
        public void ListsOnlyPlansThatAreNotLifetime()
        {
            Open();
            // Plan 3, whose duration is L, is missing from the list.
            Assert.Equal(new[] { "Monthly", "Yearly" }, Ui.Texts(Ui.Find<ListView>(form, "lstMemberships"), 0));
        }

        [Fact]
        public void PreviewListsTheSelectedPlansMembershipsWithTheirNewDates()
        {
            Membership(1, 1, Today.AddDays(10));
            Membership(2, 2, Today.AddDays(20));
            List<string[]> rows = null;

            // The new date is the old expiration plus the chosen days, so +10 becomes +15 with
            // five days, and the name is shown last name first.
            Assert.Empty(Preview(5, preview => rows = Rows(preview), "Monthly", "Yearly"));
            Assert.Equal(new[]
            {
                new[] { "Monthly", "Adams, Ann", Ui.Date(Today.AddDays(10)), Ui.Date(Today.AddDays(15)) },
                new[] { "Yearly", "Baker, Bob", Ui.Date(Today.AddDays(20)), Ui.Date(Today.AddDays(25)) },
            }, rows);
        }

        [Fact]
        public void UpdateWritesTheRemainingRowsNewDates()
        {
            Membership(1, 1, Today.AddDays(10));
            Membership(1, 2, Today.AddDays(20));
            List<string> texts = null;

            Preview(30, preview =>
            {
                // Removing the second row before updating leaves only membership 1, which moves
                // from +10 to +40 with 30 days, while membership 2 keeps +20.
                Ui.Find<ListView>(preview, "lstExpirationDates").Items[1].Selected = true;
                Ui.Click(preview, "btnRemoveMemberships");
                texts = Ui.Run(() => Ui.Click(preview, "btnUpdateExpirationDate"));
            }, "Monthly");

            Assert.Equal(new[] { "There were 1 Membership Expiration Dates Updated" }, texts);
            Assert.Equal(Db.Date(Today.AddDays(40)), Db.Scalar("SELECT ExpirationDate FROM Memberships WHERE MembershipID = 1"));
            Assert.Equal(Db.Date(Today.AddDays(20)), Db.Scalar("SELECT ExpirationDate FROM Memberships WHERE MembershipID = 2"));
        }

        [Fact]
        public void LeavesOutCancelledAndLongExpiredMemberships()
        {
            // The cancelled membership and the one that expired 61 days ago are left out, while
            // the one that expired 59 days ago is still offered.
            Membership(1, 1, Today.AddDays(10), 20260101);
            Membership(1, 1, Today.AddDays(-61));
            Membership(1, 2, Today.AddDays(-59));
            List<string[]> rows = null;

            Preview(1, preview => rows = Rows(preview), "Monthly");
            Assert.Equal(new[] { "Baker, Bob" }, rows.Select(row => row[1]));
        }

        [Fact]
        public void RefusesZeroDaysAndAnEmptyPreview()
        {
            Open();
            Assert.Equal(new[] { "You must select the amount of days to extend the membership" }, Ui.Run(() => Ui.Click(form, "btnPreview")));

            List<string> texts = null;
            // No plan is selected here, so the preview opens empty and updating from it is
            // refused.
            Preview(5, preview => texts = Ui.Run(() => Ui.Click(preview, "btnUpdateExpirationDate")));
            Assert.Equal(new[] { "The list cannot be empty to update expiration dates" }, texts);
        }
    }
}
