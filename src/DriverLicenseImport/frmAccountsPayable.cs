/*
 * Shows AccountsReceivable rows with PaymentMethodID 0 in a list and runs bulk actions on them,
 * filtered by the Lifetime flag and by a due-date window measured from openingDay. The ListView is
 * the state every action shares: each item's Tag holds its AccountsReceivableID, and every bulk
 * action works on all items still listed, so Refresh List and Remove Selected decide what the next
 * action touches. Move To End appends a follow-on payment after each member's newest due date and
 * sets the listed row's PaymentMethodID to 6. Cancel sets it to 8, and Pro-Rate rewrites amounts
 * in the past-thirty-day window. openingDay must be assigned before any refresh, because every
 * window is computed from it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DriverLicenseImport {
    /// <summary>
    /// Summary description for frmAccountsPayable.
    /// </summary>
    public class frmAccountsPayable : System.Windows.Forms.Form {
        /// <summary>
        /// Created and installed in the constructor; it keeps the current sort column and direction
        /// between header clicks.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter = null;

        /// <summary>
        /// Positions in the row array passed to ListViewItem; they must match the order in which
        /// the column headers are added in InitializeComponent. COLUMN_COUNT sets the array size.
        /// </summary>
        private const int MEMBER_NAME_INDEX = 0;
        private const int MEMBERSHIP_PLAN_INDEX = 1;
        private const int DUE_DATE_INDEX = 2;
        private const int AMOUNT_INDEX = 3;
        private const int COLUMN_COUNT = 4;

        /// <summary>
        /// Reference day for every due-date window and for pro-rating. If it is never set it stays
        /// default(DateTime), and subtracting days from that value throws.
        /// </summary>
        public DateTime openingDay { get;  set; }
        #region PRIVATE MEMBER VARIABLES

        private System.Windows.Forms.ListView lstPayments;
        private System.Windows.Forms.GroupBox grpTypeOfPlan;
        private System.Windows.Forms.GroupBox grpbSelectPaymentTypes;
        private System.Windows.Forms.Button btnRefreshList;
        private System.Windows.Forms.GroupBox grpbDateOfPayment;
        private System.Windows.Forms.RadioButton rbtnNextThirtyDays;
        private System.Windows.Forms.RadioButton rbtnPastSixtyDays;
        private System.Windows.Forms.RadioButton rbtnThirtyDays;
    
        private System.Windows.Forms.ColumnHeader colMembersName;
        private System.Windows.Forms.ColumnHeader colMembershipPlan;
        private System.Windows.Forms.ColumnHeader colDueDate;
        private System.Windows.Forms.ColumnHeader colAmount;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnMoveToEnd;
        private System.Windows.Forms.Button btnCancelPayments;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Button btnRemoveSelected;
        private System.Windows.Forms.RadioButton rbBetween30And60;
        private System.Windows.Forms.Label lblMultipleRows;
        private Button btnProRate;
        private RadioButton rbtnBothPayments;
        private RadioButton rbtnRecurringPayments;
        private RadioButton rbtnLifetime;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		    private System.ComponentModel.IContainer components = null;

        #endregion

        #region CONSTRUCTOR
        public frmAccountsPayable() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Both is the starting plan type, so the first Refresh List click asks for
            // confirmation. No date-window button is checked at start.
            rbtnBothPayments.Checked = true;
            lvwColumnSorter = new ListViewColumnSorter();
            this.lstPayments.ListViewItemSorter = lvwColumnSorter;
            // Column sorting is wired here rather than in the designer code.
            lstPayments.ColumnClick += new ColumnClickEventHandler(this.lstPayments_ColumnClick);
        }

        #endregion

        #region BUTTON EVENT HANDLER
        private void btnRefreshList_Click(object sender, System.EventArgs e) {
            // This branch runs only when Both is checked. Any answer other than Yes, including
            // Cancel, leaves the list unchanged.
            if (!(rbtnLifetime.Checked || rbtnRecurringPayments.Checked)) {
            DialogResult result = MessageBox.Show("Do you want to alter both Until Cancelled and recurring payments?", 
                                                  "BOTH PAYMENTS",
                                                  MessageBoxButtons.YesNoCancel);
            if (result != DialogResult.Yes) {
                    return;
                }
            }
            RefreshList();
        }

        /// <summary>
        /// Clears the list before querying, so a missing date choice or an empty result leaves the
        /// list empty. With openingDay D, the windows are: Past Sixty is D-60 through D, Past
        /// Thirty is D-30 through D, Between is D-60 through D-30, and Next Thirty is D through
        /// D+30. All bounds are inclusive.
        /// </summary>
        private void RefreshList() {
            lstPayments.Items.Clear();
            StringBuilder strbSQL = new StringBuilder();
            // Every window below is measured from openingDay, not from today. dDate's initial
            // value of today is always overwritten before it is used.
            DateTime openingDate = openingDay;
            DateTime dDate = System.DateTime.Today;

            // Rows that Move To End or Cancel have updated no longer have PaymentMethodID 0, so
            // they drop out of later refreshes. Rows inserted by Move To End have PaymentMethodID
            // 0, so they appear when their due date falls inside the window.
            strbSQL.Append("Select * From AccountsReceivable Where PaymentMethodID = 0 ");
            // A nonzero LifeTime marks until-cancelled rows. Both adds no clause, so both kinds
            // are listed.
            if (rbtnLifetime.Checked) strbSQL.Append(" AND LifeTime <> 0");
            else if (rbtnRecurringPayments.Checked) strbSQL.Append(" AND LifeTime = 0");

            if (rbtnPastSixtyDays.Checked) {
              dDate = openingDate.AddDays(-60);
              strbSQL.Append(" AND DueDate <= ");
              strbSQL.Append(CSUtilities.GetDate(openingDate));
              strbSQL.Append(" AND DueDate >= ");
              strbSQL.Append(CSUtilities.GetDate(dDate));
            }
            else if (rbtnThirtyDays.Checked) {
              dDate = openingDate.AddDays(-30);
              strbSQL.Append(" AND DueDate <= ");
              strbSQL.Append(CSUtilities.GetDate(openingDate));
              strbSQL.Append(" AND DueDate >= ");
              strbSQL.Append(CSUtilities.GetDate(dDate));
            }
            else if(rbBetween30And60.Checked) {//display records 30 to 59 days back
              dDate = openingDate.AddDays(-30);
              strbSQL.Append(" AND (DueDate <= ");
              strbSQL.Append(CSUtilities.GetDate(dDate));
              strbSQL.Append(" AND DueDate >= ");
              dDate = openingDate.AddDays(-60);
              strbSQL.Append(CSUtilities.GetDate(dDate));
              strbSQL.Append(") ");
            }
            else if (rbtnNextThirtyDays.Checked) {
              dDate = openingDate.AddDays(30);
              strbSQL.Append(" AND DueDate >= ");
              strbSQL.Append(CSUtilities.GetDate(openingDate));
              strbSQL.Append(" AND DueDate <= ");
              strbSQL.Append(CSUtilities.GetDate(dDate));
            }
            else {
                // Reached when no date-window button is checked. The list has already been cleared
                // at this point.
                MessageBox.Show("You must select the number of days to look back or forward");
                return;
            }
            // Keeps each ledger's rows together in date order. A later column click can re-sort
            // only the displayed list.
            strbSQL.Append(" ORDER BY GeneralLedgerID, DueDate");

            this.Cursor = Cursors.WaitCursor;
            DataSet ds = CSUtilities.GetDataSet("payments", strbSQL.ToString());
            // Reusing one array is fine: each ListViewItem builds its own subitems from the
            // strings when it is constructed.
            String[] items = new String[COLUMN_COUNT];
            // Only the first table is read. A null DataSet and zero rows both produce the same
            // message.
            if (ds != null && ds.Tables[0].Rows.Count > 0) {

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++) {
                    // The direct int casts expect non-null integer columns. Names and plan names
                    // are looked up with one extra query per row.
                    items[MEMBER_NAME_INDEX] = CSUtilities.GetMembersName((int)ds.Tables[0].Rows[i]["MemberID"]);
                    items[MEMBERSHIP_PLAN_INDEX] = GetPlanName((int)ds.Tables[0].Rows[i]["LinkedTableID"]);
                    items[DUE_DATE_INDEX] = CSUtilities.FormatDate(ds.Tables[0].Rows[i]["DueDate"].ToString());
                    // Amount is stored as an integer and formatted for display. Pro-Rate later
                    // parses this displayed text back into a number.
                    items[AMOUNT_INDEX] = CSUtilities.FormatNumberToMoney((int)ds.Tables[0].Rows[i]["Amount"], false);
                    ListViewItem lvItem = new ListViewItem(items);
                    // This key is the only link from a displayed row back to its database record.
                    // Every update and cancel uses it.
                    lvItem.Tag = (int)ds.Tables[0].Rows[i]["AccountsReceivableID"];

                    lstPayments.Items.Add(lvItem);
                }

            }
            else {
                MessageBox.Show("NO RECORDS FOUND");
            }

            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Looks up one plan by ID. If the query fails or finds no row, it returns the text NOT
        /// FOUND, which then appears in the plan column.
        /// </summary>
        private string GetPlanName(int planID) {
            StringBuilder strbSQL = new StringBuilder();

            strbSQL.Append("Select * from MembershipPlan Where PlanID = ");
            strbSQL.Append(planID);

            DataSet ds = CSUtilities.GetDataSet("plan name", strbSQL.ToString());
            if (ds != null && ds.Tables[0].Rows.Count > 0) {
                return ds.Tables[0].Rows[0]["Name"].ToString();
            }
            else {
                return "NOT FOUND";
            }
        }
        /// <summary>
        /// Closes the form when Done is clicked.
        /// </summary>
        private void btnDone_Click(object sender, System.EventArgs e) {
            this.Close();
            this.Hide();
        }
        /// <summary>
        /// For each listed item, this re-reads its AR row and loads every AR row for the same
        /// ledger and member, newest due date first. It steps one frequency period past that newest
        /// date and inserts a copy of the newest row with the new date and PaymentMethodID 0, then
        /// marks the listed row 6. Each insert becomes that member's newest row, so two listed rows
        /// for one member chain. For a weekly member whose latest due day is N, the inserts fall on
        /// N+7 and then N+14.
        /// </summary>
        private void btnMoveToEnd_Click(object sender, EventArgs e) {
            if (rbtnLifetime.Checked) {
                MessageBox.Show("You don't need to add payments to a lifetime membership. If you want to cancel the " + 
                    "current payments, use the Cancel These Payments button");
            } else { 
                int payPlacedCount = 0;
                int payCancelled = 0;
                // The collection is only read during the loop. It is cleared after every item has
                // been processed.
                ListView.ListViewItemCollection lvItems = lstPayments.Items;            //all records
                if (lvItems.Count <= 0) {
                    MessageBox.Show("The list cannot be empty to update payments");
                } 
                else {
                    StringBuilder strbSQL = new StringBuilder();
                    DataSet receivable, paymentOption, schedule;
                    String generalLedgerID= string.Empty;                    //account number of each member
                    String memberID = string.Empty, paymentOptionsID = string.Empty;
                    string recurringFrequency = string.Empty;
                    int iDate = 0;
                    DateTime dt = System.DateTime.Now;

                    this.Cursor = Cursors.WaitCursor;
                    foreach (ListViewItem lvi in lvItems) {
                        strbSQL.Remove(0, strbSQL.Length);
                        strbSQL.Append("Select * from AccountsReceivable Where AccountsReceivableID = ");
                        strbSQL.Append(lvi.Tag);
                        receivable = CSUtilities.GetDataSet(" AR record", strbSQL.ToString());
                        //get the payment option/frequency of this member
                        if (receivable != null && receivable.Tables[0].Rows.Count > 0) {
                            // If the Tag's row can no longer be read, that item is skipped without
                            // an insert or an update, and it is not counted.
                            generalLedgerID = receivable.Tables[0].Rows[0]["GeneralLedgerID"].ToString();
                            memberID = receivable.Tables[0].Rows[0]["MemberID"].ToString();
                            paymentOptionsID = receivable.Tables[0].Rows[0]["PaymentOptionsID"].ToString();

                            strbSQL.Remove(0, strbSQL.Length);
                            strbSQL.Append("Select * from AccountsReceivable Where GeneralLedgerID = ");                        
                            strbSQL.Append(generalLedgerID);
                            strbSQL.Append(" AND MemberID = ");
                            strbSQL.Append(memberID);  
                            strbSQL.Append(" ORDER BY DueDate DESC");
                            schedule = CSUtilities.GetDataSet("oldest date", strbSQL.ToString());

                            // A missing payment option falls back to monthly, the same as an
                            // unrecognised frequency code.
                            paymentOption = CSUtilities.GetDataSet("payment plan", "Select * from PaymentOptions Where PaymentOptionsID = " + paymentOptionsID);
                            if (paymentOption != null && paymentOption.Tables[0].Rows.Count > 0) recurringFrequency = paymentOption.Tables[0].Rows[0]["RecurringFrequency"].ToString();
                            else recurringFrequency = "M";

                            // The schedule always holds at least the listed row itself, because
                            // that row shares the ledger and member. Row 0 is the latest due date.
                            iDate = (int) schedule.Tables[0].Rows[0]["DueDate"];
                            dt = CSUtilities.MakeDateFromInt(iDate);
                            // D adds a day, W a week, M a month and Y a year. AddMonths clamps to
                            // month length, so the 31st plus one month lands on the last day of a
                            // shorter month.
                            if (recurringFrequency.CompareTo("D") == 0) dt = dt.AddDays(1);
                            else if (recurringFrequency.CompareTo("W") == 0) dt = dt.AddDays(7);
                            else if (recurringFrequency.CompareTo("M") == 0) dt = dt.AddMonths(1);
                            else if (recurringFrequency.CompareTo("Y") == 0) dt = dt.AddYears(1);
                            else dt = dt.AddMonths(1);

                            strbSQL.Remove(0, strbSQL.Length);
                            // Amount, tax, link and option fields come from the newest schedule
                            // row, not from the listed row. PaymentMethodID and InvoiceID are
                            // written as 0.
                            strbSQL.Append("Insert into AccountsReceivable (MemberID,GeneralLedgerID,TransactionID,Amount,DueDate,PaymentMethodID,InvoiceID,Lifetime,SalesTypeID,TableToLinkTo,LinkedTableID,Tax,PaymentOptionsID) Values(");
                            strbSQL.Append(memberID);
                            strbSQL.Append(",");
                            strbSQL.Append(generalLedgerID);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["TransactionID"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["Amount"]); 
                            strbSQL.Append(",");
                            strbSQL.Append(CSUtilities.GetDate(dt));
                            strbSQL.Append(",");
                            strbSQL.Append("0");
                            strbSQL.Append(",");
                            strbSQL.Append("0");
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["Lifetime"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["SalesTypeID"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["TableToLinkTo"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["LinkedTableID"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["Tax"]);
                            strbSQL.Append(",");
                            strbSQL.Append(schedule.Tables[0].Rows[0]["PaymentOptionsID"]);
                            strbSQL.Append(")");
                            // Only successful inserts are counted, and that count is the number
                            // reported to the user.
                            if (CSUtilities.IssueNonQuery(strbSQL.ToString()) > 0)
                                payPlacedCount++;

                            //now that this record has been transferred to the end of the list, cancel it here
                            strbSQL.Remove(0, strbSQL.Length);
                            // Setting the listed row to 6 removes it from the PaymentMethodID 0
                            // filter used by RefreshList.
                            strbSQL.Append("Update AccountsReceivable Set PaymentMethodID = 6 Where AccountsReceivableID = ");
                            strbSQL.Append(lvi.Tag);
                            if (CSUtilities.IssueNonQuery(strbSQL.ToString()) > 0)
                                payCancelled++;
                        }

                    }

                    this.Cursor = Cursors.Default;
                    MessageBox.Show("There were " + payPlacedCount.ToString() + " moved to the end of the current payments");
                    // Clearing the list stops a second click from repeating the inserts. The user
                    // must refresh to see the new rows.
                    lstPayments.Items.Clear();

                }
            }
        }
        /// <summary>
        /// Requires a single plan type. Both is rejected here without a prompt.
        /// </summary>
        private void btnCancelPayments_Click(object sender, EventArgs e) {
            if (!(rbtnLifetime.Checked || rbtnRecurringPayments.Checked)) {
                MessageBox.Show("You must select either recurring or lifeftime payments");
            }
            else { 
                StringBuilder strbSQL = new StringBuilder();

                ListView.ListViewItemCollection lvItems = lstPayments.Items;            //all records
                if (lvItems.Count <= 0) {
                    MessageBox.Show("The list cannot be empty to cancel payments");
                }
                else {
               
                    int payCancelled = 0;
                    foreach (ListViewItem lvi in lvItems) {
                        strbSQL.Remove(0, strbSQL.Length);
                        // Every row still in the list is marked 8, which removes it from future
                        // refreshes. Success is counted per row.
                        strbSQL.Append("Update AccountsReceivable Set PaymentMethodID = 8 Where AccountsReceivableID = ");
                        strbSQL.Append(lvi.Tag);
                        if (CSUtilities.IssueNonQuery(strbSQL.ToString()) > 0)
                            payCancelled++;

                    }
                    MessageBox.Show("There were " + payCancelled.ToString() + " payments cancelled");
                    lstPayments.Items.Clear();

                }
            }
        }
        /// <summary>
        /// Removes rows from the view only; nothing changes in the database. This narrows what the
        /// next bulk action will touch.
        /// </summary>
        private void btnRemoveSelected_Click(object sender, EventArgs e) {
            ListView.SelectedListViewItemCollection lvSelected = lstPayments.SelectedItems;
            foreach (ListViewItem lvi in lvSelected) {
                lstPayments.Items.Remove(lvi);
            }
        }
        /// <summary>
        /// Forces the Past Thirty window and calls RefreshList directly, so the Both confirmation
        /// in Refresh List is skipped and the current plan-type choice applies. Each amount is
        /// scaled by (30 - days past due) / 30. For example, 3000 due 10 days before openingDay
        /// becomes 20/30 × 3000 = 2000. A row due on openingDay keeps its full amount, and one due
        /// exactly 30 days back becomes 0.
        /// </summary>
        private void btnProRate_Click(object sender, EventArgs e) {
            if (!rbtnThirtyDays.Checked) {
                rbtnThirtyDays.Checked = true;
            }
            RefreshList();
            if (lstPayments.Items.Count <= 0) {
                MessageBox.Show("You need to have some records displayed that will be prorated");
            }
            else { 
                StringBuilder strbSQL = new StringBuilder();
                DateTime dueDate = System.DateTime.Today;
                DateTime openingDate = openingDay;
                String dueDateString = string.Empty;
                string amountString = string.Empty;
                int originalAmount = 0;
                double daysDifference = 0.0;
                int adjustedAmount = 0;

                ListView.ListViewItemCollection lvItems = lstPayments.Items;            //all records
                foreach (ListViewItem lvi in lvItems) {
                    // The values are read back from the displayed text, so they depend on
                    // FormatDate and FormatNumberToMoney round-tripping through TranslateDate and
                    // RemoveFormatting.
                    dueDateString = lvi.SubItems[DUE_DATE_INDEX].Text;
                    amountString = lvi.SubItems[AMOUNT_INDEX].Text;
                    dueDate = CSUtilities.MakeDateFromInt(Convert.ToInt32(TranslateDate(dueDateString)));
                    // TimeSpan.Days counts whole days only. Because the window keeps dates from
                    // D-30 through D, the factor stays between 0 and 30.
                    daysDifference = (openingDate - dueDate).Days;
                    daysDifference = 30 - daysDifference;
                    originalAmount = Convert.ToInt32(CSUtilities.RemoveFormatting(amountString));
                    // Convert.ToInt32 on a double rounds to the nearest integer and sends halves
                    // to the even neighbour.
                    adjustedAmount = Convert.ToInt32((daysDifference / 30) * originalAmount);
                    strbSQL.Remove(0, strbSQL.Length);
                    strbSQL.Append("Update AccountsReceivable Set Amount = ");
                    strbSQL.Append(adjustedAmount);
                    strbSQL.Append(" Where AccountsReceivableID = ");
                    strbSQL.Append(lvi.Tag);
                    // The update result is not checked. The refresh below shows whatever amounts
                    // were stored.
                    CSUtilities.IssueNonQuery(strbSQL.ToString());
                }
                RefreshList();
            }
        }
        /// <summary>
        /// Splits on '/' and returns part 2 followed by parts 0 and 1, each padded to two digits.
        /// For example, "3/7/" followed by a year Y gives Y then 0307. Fewer than three parts
        /// throws.
        /// </summary>
        private string TranslateDate(string date) {
            string returnDate = string.Empty;
            string[] dateParts = date.Split('/');
            returnDate = dateParts[2];
            if (dateParts[0].Length == 1) returnDate += "0";
            returnDate += dateParts[0];
            if (dateParts[1].Length == 1) returnDate += "0";
            returnDate += dateParts[1];
            return returnDate;
        }
        #endregion

        /// <summary>
        /// Clicking the current sort column flips its direction. Clicking any other column sorts it
        /// ascending.
        /// </summary>
        private void lstPayments_ColumnClick(object sender, ColumnClickEventArgs e) {
            // Determine if clicked column is already the column that is being sorted.
            if ( e.Column == lvwColumnSorter.SortColumn ) {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending) {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            } else {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            // Perform the sort with these new sort options.
            this.lstPayments.Sort();
        }


        private void lstPayments_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #region DISPOSE, INITIALZE COMPONENT FOR DESIGNER
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Releases designer-created components only when called from Dispose rather than from
            // a finalizer.
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstPayments = new System.Windows.Forms.ListView();
            this.colMembersName = new System.Windows.Forms.ColumnHeader();
            this.colMembershipPlan = new System.Windows.Forms.ColumnHeader();
            this.colDueDate = new System.Windows.Forms.ColumnHeader();
            this.colAmount = new System.Windows.Forms.ColumnHeader();
            this.grpTypeOfPlan = new System.Windows.Forms.GroupBox();
            this.grpbSelectPaymentTypes = new System.Windows.Forms.GroupBox();
            this.btnRefreshList = new System.Windows.Forms.Button();
            this.grpbDateOfPayment = new System.Windows.Forms.GroupBox();
            this.rbtnNextThirtyDays = new System.Windows.Forms.RadioButton();
            this.rbtnPastSixtyDays = new System.Windows.Forms.RadioButton();
            this.rbtnThirtyDays = new System.Windows.Forms.RadioButton();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnMoveToEnd = new System.Windows.Forms.Button();
            this.btnCancelPayments = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.btnRemoveSelected = new System.Windows.Forms.Button();
            this.lblMultipleRows = new System.Windows.Forms.Label();
            this.rbBetween30And60 = new System.Windows.Forms.RadioButton();
            this.btnProRate = new System.Windows.Forms.Button();
            this.rbtnRecurringPayments = new System.Windows.Forms.RadioButton();
            this.rbtnLifetime = new System.Windows.Forms.RadioButton();
            this.rbtnBothPayments = new System.Windows.Forms.RadioButton();
            this.grpTypeOfPlan.SuspendLayout();
            this.grpbSelectPaymentTypes.SuspendLayout();
            this.grpbDateOfPayment.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstPayments
            // 
            this.lstPayments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMembersName,
            this.colMembershipPlan,
            this.colDueDate,
            this.colAmount});
            this.lstPayments.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstPayments.FullRowSelect = true;
            this.lstPayments.GridLines = true;
            this.lstPayments.Location = new System.Drawing.Point(28, 22);
            this.lstPayments.Name = "lstPayments";
            this.lstPayments.Size = new System.Drawing.Size(874, 645);
            this.lstPayments.TabIndex = 0;
            this.lstPayments.UseCompatibleStateImageBehavior = false;
            this.lstPayments.View = System.Windows.Forms.View.Details;
            this.lstPayments.SelectedIndexChanged += new System.EventHandler(this.lstPayments_SelectedIndexChanged);
            // 
            // colMembersName
            // 
            this.colMembersName.Text = "Members Name";
            this.colMembersName.Width = 285;
            // 
            // colMembershipPlan
            // 
            this.colMembershipPlan.Text = "Membership Plan";
            this.colMembershipPlan.Width = 340;
            // 
            // colDueDate
            // 
            this.colDueDate.Text = "Due Date";
            this.colDueDate.Width = 120;
            // 
            // colAmount
            // 
            this.colAmount.Text = "Amount";
            this.colAmount.Width = 120;
            // 
            // grpTypeOfPlan
            // 
            this.grpTypeOfPlan.Controls.Add(this.rbtnBothPayments);
            this.grpTypeOfPlan.Controls.Add(this.rbtnRecurringPayments);
            this.grpTypeOfPlan.Controls.Add(this.rbtnLifetime);
            this.grpTypeOfPlan.Location = new System.Drawing.Point(22, 35);
            this.grpTypeOfPlan.Name = "grpTypeOfPlan";
            this.grpTypeOfPlan.Size = new System.Drawing.Size(248, 133);
            this.grpTypeOfPlan.TabIndex = 1;
            this.grpTypeOfPlan.TabStop = false;
            this.grpTypeOfPlan.Text = "Type of payment plan";
            // 
            // grpbSelectPaymentTypes
            // 
            this.grpbSelectPaymentTypes.Controls.Add(this.btnRefreshList);
            this.grpbSelectPaymentTypes.Controls.Add(this.grpbDateOfPayment);
            this.grpbSelectPaymentTypes.Controls.Add(this.grpTypeOfPlan);
            this.grpbSelectPaymentTypes.Location = new System.Drawing.Point(974, 22);
            this.grpbSelectPaymentTypes.Name = "grpbSelectPaymentTypes";
            this.grpbSelectPaymentTypes.Size = new System.Drawing.Size(292, 443);
            this.grpbSelectPaymentTypes.TabIndex = 2;
            this.grpbSelectPaymentTypes.TabStop = false;
            this.grpbSelectPaymentTypes.Text = "Select Payment Types";
            // 
            // btnRefreshList
            // 
            this.btnRefreshList.Location = new System.Drawing.Point(37, 379);
            this.btnRefreshList.Name = "btnRefreshList";
            this.btnRefreshList.Size = new System.Drawing.Size(212, 50);
            this.btnRefreshList.TabIndex = 3;
            this.btnRefreshList.Text = "REFRESH LIST";
            this.btnRefreshList.UseVisualStyleBackColor = true;
            this.btnRefreshList.Click += new System.EventHandler(this.btnRefreshList_Click);
            // 
            // grpbDateOfPayment
            // 
            this.grpbDateOfPayment.Controls.Add(this.rbBetween30And60);
            this.grpbDateOfPayment.Controls.Add(this.rbtnNextThirtyDays);
            this.grpbDateOfPayment.Controls.Add(this.rbtnPastSixtyDays);
            this.grpbDateOfPayment.Controls.Add(this.rbtnThirtyDays);
            this.grpbDateOfPayment.Location = new System.Drawing.Point(22, 175);
            this.grpbDateOfPayment.Name = "grpbDateOfPayment";
            this.grpbDateOfPayment.Size = new System.Drawing.Size(248, 193);
            this.grpbDateOfPayment.TabIndex = 2;
            this.grpbDateOfPayment.TabStop = false;
            this.grpbDateOfPayment.Text = "Date of Payment";
            // 
            // rbtnNextThirtyDays
            // 
            this.rbtnNextThirtyDays.AutoSize = true;
            this.rbtnNextThirtyDays.Location = new System.Drawing.Point(46, 162);
            this.rbtnNextThirtyDays.Name = "rbtnNextThirtyDays";
            this.rbtnNextThirtyDays.Size = new System.Drawing.Size(124, 20);
            this.rbtnNextThirtyDays.TabIndex = 3;
            this.rbtnNextThirtyDays.TabStop = true;
            this.rbtnNextThirtyDays.Text = "Next Thirty Days";
            this.rbtnNextThirtyDays.UseVisualStyleBackColor = true;
            // 
            // rbtnPastSixtyDays
            // 
            this.rbtnPastSixtyDays.AutoSize = true;
            this.rbtnPastSixtyDays.Location = new System.Drawing.Point(46, 122);
            this.rbtnPastSixtyDays.Name = "rbtnPastSixtyDays";
            this.rbtnPastSixtyDays.Size = new System.Drawing.Size(122, 20);
            this.rbtnPastSixtyDays.TabIndex = 2;
            this.rbtnPastSixtyDays.TabStop = true;
            this.rbtnPastSixtyDays.Text = "Past Sixty Days ";
            this.rbtnPastSixtyDays.UseVisualStyleBackColor = true;
            // 
            // rbtnThirtyDays
            // 
            this.rbtnThirtyDays.AutoSize = true;
            this.rbtnThirtyDays.Location = new System.Drawing.Point(46, 34);
            this.rbtnThirtyDays.Name = "rbtnThirtyDays";
            this.rbtnThirtyDays.Size = new System.Drawing.Size(127, 20);
            this.rbtnThirtyDays.TabIndex = 0;
            this.rbtnThirtyDays.TabStop = true;
            this.rbtnThirtyDays.Text = "Past Thirty Days ";
            this.rbtnThirtyDays.UseVisualStyleBackColor = true;
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(974, 698);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(211, 76);
            this.btnDone.TabIndex = 3;
            this.btnDone.Text = "DONE";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnMoveToEnd
            // 
            this.btnMoveToEnd.Location = new System.Drawing.Point(24, 699);
            this.btnMoveToEnd.Name = "btnMoveToEnd";
            this.btnMoveToEnd.Size = new System.Drawing.Size(211, 76);
            this.btnMoveToEnd.TabIndex = 0;
            this.btnMoveToEnd.Text = "CANCEL THESE PAYMENTS AND ADD PAYMENTS TO END OF CURRENT PAYMENTS";
            this.btnMoveToEnd.UseVisualStyleBackColor = true;
            this.btnMoveToEnd.Click += new System.EventHandler(this.btnMoveToEnd_Click);
            // 
            // btnCancelPayments
            // 
            this.btnCancelPayments.Location = new System.Drawing.Point(258, 699);
            this.btnCancelPayments.Name = "btnCancelPayments";
            this.btnCancelPayments.Size = new System.Drawing.Size(211, 76);
            this.btnCancelPayments.TabIndex = 1;
            this.btnCancelPayments.Text = "CANCEL THESE PAYMENTS";
            this.btnCancelPayments.UseVisualStyleBackColor = true;
            this.btnCancelPayments.Click += new System.EventHandler(this.btnCancelPayments_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.BackColor = System.Drawing.Color.White;
            this.lblWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWarning.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblWarning.Location = new System.Drawing.Point(927, 477);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(403, 91);
            this.lblWarning.TabIndex = 6;
            this.lblWarning.Text = "If you add payments to the end of the current payments, be sure to extend the exp" +
    "iration date of those memberships";
            this.lblWarning.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnRemoveSelected
            // 
            this.btnRemoveSelected.Location = new System.Drawing.Point(498, 699);
            this.btnRemoveSelected.Name = "btnRemoveSelected";
            this.btnRemoveSelected.Size = new System.Drawing.Size(211, 76);
            this.btnRemoveSelected.TabIndex = 2;
            this.btnRemoveSelected.Text = "REMOVE SELECTED PAYMENTS FROM LIST";
            this.btnRemoveSelected.UseVisualStyleBackColor = true;
            this.btnRemoveSelected.Click += new System.EventHandler(this.btnRemoveSelected_Click);
            // 
            // lblMultipleRows
            // 
            this.lblMultipleRows.BackColor = System.Drawing.Color.White;
            this.lblMultipleRows.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMultipleRows.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblMultipleRows.Location = new System.Drawing.Point(927, 575);
            this.lblMultipleRows.Name = "lblMultipleRows";
            this.lblMultipleRows.Size = new System.Drawing.Size(403, 91);
            this.lblMultipleRows.TabIndex = 8;
            this.lblMultipleRows.Text = "To select multiple rows, hold down the ctrl key while clicking";
            this.lblMultipleRows.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rbBetween30And60
            // 
            this.rbBetween30And60.AutoSize = true;
            this.rbBetween30And60.Location = new System.Drawing.Point(48, 80);
            this.rbBetween30And60.Name = "rbBetween30And60";
            this.rbBetween30And60.Size = new System.Drawing.Size(110, 20);
            this.rbBetween30And60.TabIndex = 1;
            this.rbBetween30And60.TabStop = true;
            this.rbBetween30And60.Text = "> 30 days < 60";
            this.rbBetween30And60.UseVisualStyleBackColor = true;
            // 
            // btnProRate
            // 
            this.btnProRate.Location = new System.Drawing.Point(736, 699);
            this.btnProRate.Name = "btnProRate";
            this.btnProRate.Size = new System.Drawing.Size(211, 76);
            this.btnProRate.TabIndex = 9;
            this.btnProRate.Text = "PRO_RATE PAYMENTS WITHIN PAST 30 DAYS";
            this.btnProRate.UseVisualStyleBackColor = true;
            this.btnProRate.Click += new System.EventHandler(this.btnProRate_Click);
            // 
            // rbtnRecurringPayments
            // 
            this.rbtnRecurringPayments.AutoSize = true;
            this.rbtnRecurringPayments.Location = new System.Drawing.Point(31, 65);
            this.rbtnRecurringPayments.Name = "rbtnRecurringPayments";
            this.rbtnRecurringPayments.Size = new System.Drawing.Size(147, 20);
            this.rbtnRecurringPayments.TabIndex = 1;
            this.rbtnRecurringPayments.TabStop = true;
            this.rbtnRecurringPayments.Text = "Recurring Payments";
            this.rbtnRecurringPayments.UseVisualStyleBackColor = true;
            // 
            // rbtnLifetime
            // 
            this.rbtnLifetime.AutoSize = true;
            this.rbtnLifetime.Location = new System.Drawing.Point(29, 34);
            this.rbtnLifetime.Name = "rbtnLifetime";
            this.rbtnLifetime.Size = new System.Drawing.Size(179, 20);
            this.rbtnLifetime.TabIndex = 0;
            this.rbtnLifetime.TabStop = true;
            this.rbtnLifetime.Text = "Until Cancelled Payments";
            this.rbtnLifetime.UseVisualStyleBackColor = true;
            // 
            // rbtnBothPayments
            // 
            this.rbtnBothPayments.AutoSize = true;
            this.rbtnBothPayments.Location = new System.Drawing.Point(31, 99);
            this.rbtnBothPayments.Name = "rbtnBothPayments";
            this.rbtnBothPayments.Size = new System.Drawing.Size(151, 20);
            this.rbtnBothPayments.TabIndex = 2;
            this.rbtnBothPayments.TabStop = true;
            this.rbtnBothPayments.Text = "Both Payment Types";
            this.rbtnBothPayments.UseVisualStyleBackColor = true;
            // 
            // frmAccountsPayable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1342, 783);
            this.Controls.Add(this.btnProRate);
            this.Controls.Add(this.lblMultipleRows);
            this.Controls.Add(this.btnRemoveSelected);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.btnCancelPayments);
            this.Controls.Add(this.btnMoveToEnd);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.grpbSelectPaymentTypes);
            this.Controls.Add(this.lstPayments);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmAccountsPayable";
            this.Text = "Accounts Payable";
            this.grpTypeOfPlan.ResumeLayout(false);
            this.grpTypeOfPlan.PerformLayout();
            this.grpbSelectPaymentTypes.ResumeLayout(false);
            this.grpbDateOfPayment.ResumeLayout(false);
            this.grpbDateOfPayment.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        
    }


}
