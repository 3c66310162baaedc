/*
 * Lets staff pick a date, today by default, and exposes it through openingDate once Continue is
 * pressed, for the caller to read after the form closes.
 */
using System;
using System.Windows.Forms;

namespace DriverLicenseImport
{
    public partial class frmChooseDate : Form
    {
        public DateTime openingDate { get; set; }
        public frmChooseDate()
        {
            InitializeComponent();

            dtpOpeningDate.Value = DateTime.Today;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            openingDate = dtpOpeningDate.Value;

            this.Hide();
            Close();
        }
    }
}
