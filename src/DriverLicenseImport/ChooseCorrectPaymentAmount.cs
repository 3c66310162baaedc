/*
 * Shows a dialog that lists a transaction's receivable rows as checkable items, each with the plan
 * name, due date and formatted amount, so the user can pick one amount and a recurring frequency.
 * The constructor builds the controls, runs two CSUtilities queries to fill the list, then
 * preselects a frequency. btnContinue_Click copies the checked item's stored amount and the
 * frequency index into the fields, sets DialogResult to OK and closes the form. Cancel closes with
 * DialogResult.Cancel and leaves the fields at their defaults, which AmountSelected and
 * FrequencySelected then report.
 */
namespace DriverLicenseImport
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class ChooseCorrectPaymentAmount : Form
    {
        private Label lblChooseAmount;
        private Label lblOrClickCancel;
        private ListView lstChooseAmount;
        private ColumnHeader colMembership;
        private ColumnHeader colAmount;
        private Button btnContinue;
        private Button btnCancel;
        private ComboBox cbxRecurringFrequency;
        private ColumnHeader colDate;
        private Label lblMembersName;
        private TextBox txtMembersName;
        private int _PlanID = 0;
        private int _AmountSelected = 0;
        /// <summary>
        /// The default of 2 matches the combo box index the constructor selects, the third entry,
        /// MONTHLY.
        /// </summary>
        private int _FrequencySelected = 2;

		/// <summary>
		/// Stays 0 unless Continue was clicked with an item checked.
		/// </summary>
		public int AmountSelected
        {
            get { return _AmountSelected; }
        }
        public int FrequencySelected
        {
            get { return _FrequencySelected; }
        }

		private IContainer components = null;
        #region Supporting Code
        public ChooseCorrectPaymentAmount(int planID, int transactionID)
        {
            InitializeComponent();
            _PlanID = planID;

            PopulateListBox(transactionID);
            // This must come after InitializeComponent, because that call adds the six frequency
            // entries. Setting the index earlier would fail on an empty list.
            cbxRecurringFrequency.SelectedIndex = 2;
        }//end - constructor

        private void PopulateListBox(int transactionID)
        {
            // These placeholders stay if a lookup returns no rows.
            string currentPlan = "NOT FOUND";
            string membersName = "NOT FOUND";

            //get Plan Name
            StringBuilder sbQuery = new StringBuilder("Select * from MembershipPlan Where PlanID = ");
            sbQuery.Append(_PlanID);

            DataSet dstPlan = CSUtilities.GetDataSet("plan", sbQuery.ToString());

            if (dstPlan != null && dstPlan.Tables[0].Rows.Count > 0)
            {
                currentPlan = dstPlan.Tables[0].Rows[0]["Name"].ToString();
            }

            StringBuilder sbQuery2 = new StringBuilder("Select * from AccountsReceivable Where transactionID = ");
            sbQuery2.Append(transactionID);
            sbQuery2.Append(" ORDER BY DueDate");

            DataSet ds = CSUtilities.GetDataSet("amounts", sbQuery2.ToString());

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // The name comes from the first row only, which is the earliest due date because
                // of the ORDER BY.
                membersName = CSUtilities.GetMembersName((Int32)ds.Tables[0].Rows[0]["MemberID"]);

                txtMembersName.Text = membersName;

                int amount;
                string[] values = new string[3];

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    amount = (Int32)ds.Tables[0].Rows[i]["Amount"];
                    values[0] = currentPlan;
                    values[1] = CSUtilities.FormatDate(ds.Tables[0].Rows[i]["DueDate"].ToString());
                    values[2] = CSUtilities.FormatNumberToMoney(amount, false);

                    ListViewItem itmX = new ListViewItem(values);
                    // The raw integer is kept in Tag so Continue can read it back without parsing
                    // the formatted money text.
                    itmX.Tag = amount;
                    lstChooseAmount.Items.Add(itmX);
                }
            }
        }//end - PopulateListBox
        #endregion

        #region Event Handlers
        private void btnContinue_Click(object sender, EventArgs e)
        {
            bool found = false;

            // The loop does not stop at the first match. With several items checked, each one
            // assigns in turn, so the last checked item in list order sets the results.
            foreach (ListViewItem itm in lstChooseAmount.Items)
            {
                if (itm.Checked)
                {
                    DialogResult = DialogResult.OK;
                    _AmountSelected = (Int32)itm.Tag;
                    // The index is stored, not the text. It runs from 0 for DAILY to 5 for
                    // ANNUALLY.
                    _FrequencySelected = cbxRecurringFrequency.SelectedIndex;
                    found = true;
                    Close();   
                }
            }

            // With nothing checked, the dialog stays open and only this message appears.
            if (!found)
                MessageBox.Show("Please select an amount");
        }
			#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.lblChooseAmount = new System.Windows.Forms.Label();
      this.lblOrClickCancel = new System.Windows.Forms.Label();
      this.lstChooseAmount = new System.Windows.Forms.ListView();
      this.colMembership = new System.Windows.Forms.ColumnHeader();
      this.colDate = new System.Windows.Forms.ColumnHeader();
      this.colAmount = new System.Windows.Forms.ColumnHeader();
      this.btnContinue = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.cbxRecurringFrequency = new System.Windows.Forms.ComboBox();
      this.lblMembersName = new System.Windows.Forms.Label();
      this.txtMembersName = new System.Windows.Forms.TextBox();
      this.SuspendLayout();
      // 
      // lblChooseAmount
      // 
      this.lblChooseAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblChooseAmount.Location = new System.Drawing.Point(15, 9);
      this.lblChooseAmount.Name = "lblChooseAmount";
      this.lblChooseAmount.Size = new System.Drawing.Size(418, 76);
      this.lblChooseAmount.TabIndex = 0;
      this.lblChooseAmount.Text = "There are different amounts for the same payment plan. If you feel that these amou" +
          "nts are incorrect, please select the correct amount.";
      this.lblChooseAmount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblOrClickCancel
      // 
      this.lblOrClickCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblOrClickCancel.ForeColor = System.Drawing.Color.Red;
      this.lblOrClickCancel.Location = new System.Drawing.Point(75, 417);
      this.lblOrClickCancel.Name = "lblOrClickCancel";
      this.lblOrClickCancel.Size = new System.Drawing.Size(303, 45);
      this.lblOrClickCancel.TabIndex = 1;
      this.lblOrClickCancel.Text = "If these payments appear correct, click the cancel button";
      this.lblOrClickCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lstChooseAmount
      // 
      this.lstChooseAmount.CheckBoxes = true;
      this.lstChooseAmount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMembership,
            this.colDate,
            this.colAmount});
      this.lstChooseAmount.Location = new System.Drawing.Point(19, 145);
      this.lstChooseAmount.Name = "lstChooseAmount";
      this.lstChooseAmount.Size = new System.Drawing.Size(415, 226);
      this.lstChooseAmount.TabIndex = 2;
      this.lstChooseAmount.UseCompatibleStateImageBehavior = false;
      this.lstChooseAmount.View = System.Windows.Forms.View.Details;
      // 
      // colMembership
      // 
      this.colMembership.Text = "Membership";
      this.colMembership.Width = 220;
      // 
      // colDate
      // 
      this.colDate.Text = "Date";
      this.colDate.Width = 95;
      // 
      // colAmount
      // 
      this.colAmount.Text = "Amount";
      this.colAmount.Width = 95;
      // 
      // btnContinue
      // 
      this.btnContinue.Location = new System.Drawing.Point(239, 466);
      this.btnContinue.Name = "btnContinue";
      this.btnContinue.Size = new System.Drawing.Size(120, 36);
      this.btnContinue.TabIndex = 3;
      this.btnContinue.Text = "Use selected amount";
      this.btnContinue.UseVisualStyleBackColor = true;
      this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(94, 466);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(120, 36);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "CANCEL";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // cbxRecurringFrequency
      // 
      this.cbxRecurringFrequency.FormattingEnabled = true;
      this.cbxRecurringFrequency.Items.AddRange(new object[] {
            "DAILY",
            "WEEKLY",
            "MONTHLY",
            "QUARTERLY",
            "SEMI-ANNUAL",
            "ANNUALLY"});
      this.cbxRecurringFrequency.Location = new System.Drawing.Point(166, 381);
      this.cbxRecurringFrequency.Name = "cbxRecurringFrequency";
      this.cbxRecurringFrequency.Size = new System.Drawing.Size(121, 21);
      this.cbxRecurringFrequency.TabIndex = 5;
      // 
      // lblMembersName
      // 
      this.lblMembersName.AutoSize = true;
      this.lblMembersName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMembersName.Location = new System.Drawing.Point(159, 88);
      this.lblMembersName.Name = "lblMembersName";
      this.lblMembersName.Size = new System.Drawing.Size(134, 16);
      this.lblMembersName.TabIndex = 6;
      this.lblMembersName.Text = "MEMBER\'S NAME";
      // 
      // txtMembersName
      // 
      this.txtMembersName.BackColor = System.Drawing.Color.White;
      this.txtMembersName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtMembersName.Location = new System.Drawing.Point(81, 114);
      this.txtMembersName.Name = "txtMembersName";
      this.txtMembersName.ReadOnly = true;
      this.txtMembersName.Size = new System.Drawing.Size(291, 21);
      this.txtMembersName.TabIndex = 7;
      // 
      // ChooseCorrectPaymentAmount
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(453, 510);
      this.Controls.Add(this.txtMembersName);
      this.Controls.Add(this.lblMembersName);
      this.Controls.Add(this.cbxRecurringFrequency);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnContinue);
      this.Controls.Add(this.lstChooseAmount);
      this.Controls.Add(this.lblOrClickCancel);
      this.Controls.Add(this.lblChooseAmount);
      this.Name = "ChooseCorrectPaymentAmount";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Choose Correct Payment Amount";
      this.ResumeLayout(false);
      this.PerformLayout();

        }

		#endregion
	}//end - Form
}//end - Namespace
