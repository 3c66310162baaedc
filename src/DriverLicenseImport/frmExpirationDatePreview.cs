/*
 * Fills a four-column list with one row per active membership of each plan passed in: the plan,
 * the member's name, the current expiration, and that date pushed forward by a given number of
 * days. Each row's Tag holds its MembershipID. Staff can drop selected rows and sort by clicking
 * column headers, which adjusts a shared ListViewColumnSorter. The update button then writes each
 * remaining row's displayed new date back to Memberships, one UPDATE per row, and reports how many
 * returned one affected row. The saved date is read back from the displayed text, so that column
 * must stay in the form TranslateDate parses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DriverLicenseImport
{
    public partial class frmExpirationDatePreview : Form
    {
        /// <summary>
        /// The list uses this sorter for every sort; the column-click handler changes its
        /// SortColumn and Order before calling Sort.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;

        /// <summary>
        /// Positions of the four sub-items in each row; they must match the designer's column
        /// order, and the new-date index is also used to read the date back when saving.
        /// </summary>
        private const int PLAN_NAME_INDEX = 0;
        private const int MEMBER_NAME_INDEX = 1;
        private const int CURRENT_EXPIRATION_INDEX = 2;
        private const int NEW_EXPIRATION_INDEX = 3;

        public frmExpirationDatePreview()
        {
            InitializeComponent();
            lvwColumnSorter = new ListViewColumnSorter();
            lstExpirationDates.ListViewItemSorter = lvwColumnSorter;
            lstExpirationDates.ColumnClick += new ColumnClickEventHandler(lstExpirationDates_ColumnClick);
        }

        /// <summary>
        /// May be called once per plan before the form is shown; rows accumulate because the list
        /// is never cleared here. duration is the number of days added to each current expiration.
        /// </summary>
        public void PopulateMembershipPlan(int planID, int duration)
        {
            StringBuilder query = new StringBuilder();
            DateTime today = DateTime.Now;
            // Only memberships expiring after this point are listed: one that expired 59 days ago
            // is kept, one that expired 61 days ago is skipped.
            DateTime cutOff = today.AddDays(-60);
            // The cutoff is converted to the same integer form stored in ExpirationDate so the two
            // can be compared in SQL.
            int cutOffDate = CSUtilities.GetDate(cutOff);
            DateTime newExpiration = DateTime.Now;
            int currentExpiration = 0;
            string[] items = new string[4];
            // Looked up once per plan, so every row of this plan shows the same name.
            string planName = GetPlanName(planID);
            
            query.Append("Select * from Memberships Where PlanID = ");
            query.Append(planID);
            query.Append(" AND DateCancelled = 0 AND ExpirationDate > ");
            query.Append(cutOffDate);

            DataSet ds = CSUtilities.GetDataSet("expiration dates", query.ToString());
            
            // A null result or an empty table adds no rows.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    //First column(PlanName)
                    items[PLAN_NAME_INDEX] = planName;

                    //Second column(Members Name)
                    items[MEMBER_NAME_INDEX] = GetMembersName(ds.Tables[0].Rows[i]["MemberID"].ToString());

                    //Third column (Current Expiration)
                    currentExpiration = (int)ds.Tables[0].Rows[i]["ExpirationDate"];
                    // The stored integer is formatted for display here and turned back into a
                    // DateTime below for the day arithmetic.
                    items[CURRENT_EXPIRATION_INDEX] = CSUtilities.FormatDate(currentExpiration.ToString());

                    //Fourth column (New Expiration)
                    newExpiration = CSUtilities.MakeDateFromInt(currentExpiration);
                    // AddDays carries over month and year ends, e.g. 30 days after the 15th of a
                    // 31-day month lands on the 14th of the next month.
                    newExpiration = newExpiration.AddDays(duration);
                    // Converted to the integer form and then formatted, so this column reads like
                    // the current-expiration column; TranslateDate later parses this text when
                    // saving.
                    items[NEW_EXPIRATION_INDEX] = CSUtilities.FormatDate(CSUtilities.GetDate(newExpiration).ToString());

                    //Create the ListViewItem to add to the ListView Control
                    ListViewItem lvi = new ListViewItem(items);
                    // The MembershipID kept in Tag identifies the record to update, whatever
                    // sorting or removal happens later.
                    lvi.Tag = (int)ds.Tables[0].Rows[i]["MembershipID"];
                    lstExpirationDates.Items.Add(lvi);
                    
                }
            }
        }

        private string GetPlanName(int planID)
        {
            // Only the first matching plan row is used; with no match the name shown is UNKNOWN.
            DataSet ds = CSUtilities.GetDataSet("membership plan", "Select * from MembershipPlan Where PlanID = " + planID.ToString());

            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0]["Name"].ToString();
            else
                return "UNKNOWN";
        }

        /// <summary>
        /// Builds "LastName, FirstName" from the first matching Members row, or returns UNKNOWN;
        /// one query runs for every membership row listed.
        /// </summary>
        private string GetMembersName(string memberID)
        {
            string name = "UNKNOWN";
            DataSet ds = CSUtilities.GetDataSet("members name", "Select * from Members Where MemberID = " + memberID);

            //The first Name will be the members last name
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                name = ds.Tables[0].Rows[0]["LastName"].ToString();
                name += ", ";
                name += ds.Tables[0].Rows[0]["FirstName"].ToString();
            }

            return name;
        }

        private void lstExpirationDates_SelectedIndexChanged(object sender, EventArgs e)
        {
         
        }

        /// <summary>
        /// Removal affects only this list; nothing reaches the database until the update button is
        /// pressed.
        /// </summary>
        private void btnRemoveMemberships_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection items = lstExpirationDates.SelectedItems;
            foreach (ListViewItem i in items)
            {
                lstExpirationDates.Items.Remove(i);
            }

        }

        /// <summary>
        /// Saves every row still in the list, not only the selected ones, and refuses to run on an
        /// empty list.
        /// </summary>
        private void btnUpdateExpirationDate_Click(object sender, EventArgs e)
        {
            int count = 0;
            ListView.ListViewItemCollection itemCollection = lstExpirationDates.Items;

            if (itemCollection.Count > 0)
            {
                StringBuilder update = new StringBuilder();
                string dateStr = string.Empty;

                this.Cursor = Cursors.WaitCursor;

                foreach (ListViewItem item in itemCollection)
                {
                    dateStr = item.SubItems[NEW_EXPIRATION_INDEX].Text;
                    dateStr = TranslateDate(dateStr);
                    
                    // The builder is emptied each pass so each statement updates exactly one row.
                    update.Remove(0, update.Length);
                    update.Append("Update Memberships Set ExpirationDate = ");
                    update.Append(dateStr);
                    update.Append(" Where MembershipID = ");
                    // item.Tag is the MembershipID stored when the row was added.
                    update.Append(item.Tag);

                    // Only statements reporting exactly 1 are counted, so the message gives rows
                    // updated rather than rows attempted.
                    if (CSUtilities.IssueNonQuery(update.ToString()) == 1)
                        count++;
                }

                this.Cursor = Cursors.Default;

                string msg = "There were " + count.ToString() + " Membership Expiration Dates Updated";
                MessageBox.Show(msg);

            }
            else
            {
                MessageBox.Show("The list cannot be empty to update expiration dates");
            }
        }

        /// <summary>
        /// Reorders a slash-separated date as third part, then first, then second, padding the
        /// first two to two digits; e.g. "3/7/2024" gives "20240307". Text without three parts
        /// throws an IndexOutOfRangeException.
        /// </summary>
        private string TranslateDate(string date)
        {
            string str = string.Empty;

            string[] tokens = date.Split(new char[] { '/' });

            str = tokens[2];

            if (tokens[0].Length == 1)
                str += "0";
            str += tokens[0];

            if (tokens[1].Length == 1)
                str += "0";
            str += tokens[1];

            return str;
        }


        private void btnDone_Click(object sender, EventArgs e)
        {
            Close();
            this.Hide();
        }

        private void lstExpirationDates_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if the clicked column is already the column that is 
            // being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            lstExpirationDates.Sort();
        }
    }


    

    
}
