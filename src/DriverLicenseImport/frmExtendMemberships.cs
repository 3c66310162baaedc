/*
 * Lists every membership plan whose Duration is not 'L' and offers a choice of 0 to 59 days.
 * Preview builds one frmExpirationDatePreview, adds the active memberships of each selected plan
 * to it and shows it modally. The combo's selected index is passed as the day count, which works
 * because item i holds the text i.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace DriverLicenseImport
{
    public partial class frmExtendMemberships : Form
    {
        public frmExtendMemberships()
        {
            InitializeComponent();
            PopulateMemberships();
            PopulateDaysComboBox();
        }

        /// <summary>
        /// Each item shows the plan Name and keeps its PlanID in Tag, which the preview button
        /// passes on.
        /// </summary>
        private void PopulateMemberships()
        {
            DataSet ds = CSUtilities.GetDataSet("memberships", "Select * from MembershipPlan Where Duration <> 'L'");

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    //Create a ListView Item with the Membership Plan Name
                    ListViewItem lvi = new ListViewItem(ds.Tables[0].Rows[i]["Name"].ToString());
                    
                    //Store the PlanID for reference in our Tag
                    lvi.Tag = (int)ds.Tables[0].Rows[i]["PlanID"];

                    //Add the item to the ListView
                    lstMemberships.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Items are added in order 0 to 59, so SelectedIndex equals the number of days shown.
        /// </summary>
        private void PopulateDaysComboBox()
        {
            //Start at 0 to enable to user not to select the number of days to extend
            for (int i = 0; i < 60; i++)
                cbxDaysToExtend.Items.Add(i.ToString());

            //Automatically select the first item
            cbxDaysToExtend.SelectedIndex = 0;
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Index 0 means zero days, so a preview always extends by 1 to 59 days.
            if (cbxDaysToExtend.SelectedIndex == 0)
            {
                MessageBox.Show("You must select the amount of days to extend the membership");
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            ListView.SelectedListViewItemCollection items = lstMemberships.SelectedItems;
            // One preview form collects rows for all selected plans; with no plan selected it
            // opens empty.
            frmExpirationDatePreview frm = new frmExpirationDatePreview();
            foreach (ListViewItem lvi in items)
            {
                frm.PopulateMembershipPlan((int)lvi.Tag, cbxDaysToExtend.SelectedIndex);
            }
            this.Cursor = Cursors.Default;
            // Modal, so this form waits until the preview closes; any saving happens there.
            frm.ShowDialog();
            frm.Dispose();
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            Close();
            this.Hide();
        }
    }
}
