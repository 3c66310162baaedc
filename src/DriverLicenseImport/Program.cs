/*
 * Runs three screens one after another, each under its own Application.Run: frmChooseDate first,
 * then frmAccountsPayable with the date picked there as openingDay, then frmExtendMemberships.
 * CSUtilities gets its database settings from the app config before any form is created.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace DriverLicenseImport
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            CSUtilities.DBMS = Convert.ToInt32(ConfigurationManager.AppSettings["DBMS"]);
            CSUtilities.DatabaseUserName = ConfigurationManager.AppSettings["DatabaseUserName"];
            CSUtilities.DatabasePassword = ConfigurationManager.AppSettings["DatabasePassword"];
            CSUtilities.DatabaseName = ConfigurationManager.AppSettings["DatabaseName"];
            CSUtilities.DatabaseServer = ConfigurationManager.AppSettings["DatabaseServer"];

            frmChooseDate chooseDate = new frmChooseDate();
            Application.Run(chooseDate);
            // If the date window closes with openingDate still at MinValue, the program stops
            // here, as ClosingTheDateWindowEndsTheProgram expects.
            if (chooseDate.openingDate == DateTime.MinValue)
            {
                return;
            }

            frmAccountsPayable accountsPayable = new frmAccountsPayable();
            accountsPayable.openingDay = chooseDate.openingDate;
            Application.Run(accountsPayable);

            Application.Run(new frmExtendMemberships());
            CSUtilities.CloseDB();
        }
    }
}
