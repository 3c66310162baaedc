/*
 * Test helpers shared by the test classes. Db points CSUtilities at the configured database,
 * clears the tables, and runs parameterized SQL over a single ODBC connection that stays open for
 * the whole test run. Ui runs an action while a WinForms timer answers each modal window the
 * action opens, and it records message box texts so tests can assert on them. Parallel test runs
 * are turned off because the connection, the database and the sale object are all shared.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DriverLicenseImport;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DriverLicenseImport.Tests
{
    // The tests' own way into the database (with parameters), on the settings that the program reads.
    public static class Db
    {
        /// <summary>
        /// Opened on the first Reset and reused by every later call, and never closed here.
        /// </summary>
        private static OdbcConnection _Connection;

        // Hands the program's settings to CSUtilities as the start does, and empties every table.
        public static void Reset()
        {
            // Reads the configuration file that belongs to the assembly containing CSUtilities,
            // not the test host's own file.
            KeyValueConfigurationCollection settings = ConfigurationManager.OpenExeConfiguration(typeof(CSUtilities).Assembly.Location).AppSettings.Settings;
            CSUtilities.DBMS = Convert.ToInt32(settings["DBMS"].Value);
            CSUtilities.DatabaseUserName = settings["DatabaseUserName"].Value;
            CSUtilities.DatabasePassword = settings["DatabasePassword"].Value;
            CSUtilities.DatabaseName = settings["DatabaseName"].Value;
            CSUtilities.DatabaseServer = settings["DatabaseServer"].Value;
            if (_Connection == null)
            {
                _Connection = new OdbcConnection("DSN=ElreRia_SQL;UID=" + settings["DatabaseUserName"].Value + ";PWD=" + settings["DatabasePassword"].Value);
                _Connection.Open();
            }
            // RESTART IDENTITY resets generated keys, so the first row in each table gets ID 1
            // again. Tests such as the EFT and details tests depend on this.
            Exec("TRUNCATE AccountsReceivable, PaymentOptions, MembershipPlan, Members, MemberDetails, Memberships, GeneralLedger, TransactionID, TransactionPayments, AmountTendered, EFTtransactions, Receipt, Sales, TransactionsDetails, Transactions, TaxRates, CheckinResults, CustomMemberCard RESTART IDENTITY");
        }

        private static OdbcCommand Command(string sql, object[] values)
        {
            OdbcCommand command = new OdbcCommand(sql, _Connection);
            foreach (object value in values)
            {
                // ODBC binds parameters by position to each "?" marker, so only the order of
                // values matters. The p0, p1 names are never referred to.
                command.Parameters.AddWithValue("p" + command.Parameters.Count, value);
            }
            return command;
        }

        public static int Exec(string sql, params object[] values)
        {
            using (OdbcCommand command = Command(sql, values)) return command.ExecuteNonQuery();
        }

        public static DataTable Rows(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            using (OdbcCommand command = Command(sql, values)) new OdbcDataAdapter(command).Fill(table);
            return table;
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (OdbcCommand command = Command(sql, values)) return command.ExecuteScalar();
        }

        public static void Member(int memberID, string firstName, string lastName)
        {
            Exec("INSERT INTO Members (MemberID, CardNumber, deleted, LastName, FirstName) VALUES (?, ?, 0, ?, ?)", memberID, memberID.ToString(), lastName, firstName);
        }

        public static void Plan(int planID, string name, string duration)
        {
            // The plan gets TaxRateID 0 and does not tax the initiation fee.
            Exec("INSERT INTO MembershipPlan (PlanID, Name, Duration, TaxRateID, TaxInitiationFee) VALUES (?, ?, ?, 0, 0)", planID, name, duration);
        }

        public static int Date(DateTime date)
        {
            // Packs a date as yyyymmdd, so 18 December 2026 becomes 20261218.
            return date.Year * 10000 + date.Month * 100 + date.Day;
        }
    }

    // Drives the forms: every modal window that opens while an action runs is handled, message
    // boxes by recording their text and answering them.
    public static class Ui
    {
        private static readonly FieldInfo MessageText = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm").GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The action shows its modal windows on this thread, and the modal loop keeps pumping
        /// timer messages, so the tick still fires while the action is blocked.
        /// </summary>
        public static List<string> Run(Action action, DialogResult answer = DialogResult.OK, Action<Form> dialog = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Stopped while handling so that a dialog callback that opens another modal window
                // does not cause the tick to run again before this one finishes.
                timer.Stop();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The handled set ensures each form is dealt with only once, even if it is
                    // still open on a later tick.
                    if (!form.Modal || !form.Visible || !handled.Add(form)) continue;
                    if (form.GetType() == MessageText.DeclaringType)
                    {
                        texts.Add((string)MessageText.GetValue(form));
                        // Setting DialogResult closes the modal message box with the chosen
                        // answer. Other modal forms go to the dialog callback, or are closed if
                        // there is none.
                        form.DialogResult = answer;
                    }
                    else if (dialog != null) dialog(form);
                    else form.Close();
                }
                timer.Start();
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        public static void Quiet(Action action)
        {
            Assert.Empty(Run(action));
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too. If no control has the name, indexing [0] throws.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string name)
        {
            Control control = Find<Control>(form, name);
            // Any control that is not a RadioButton must be a Button, otherwise the cast throws.
            if (control is RadioButton) ((RadioButton)control).PerformClick();
            else ((Button)control).PerformClick();
        }

        public static void ClickColumn(ListView list, int column)
        {
            // Calls the protected OnColumnClick so that ColumnClick handlers run as they would for
            // a header click.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new ColumnClickEventArgs(column) });
        }

        // A date as the screens show it.
        public static string Date(DateTime date)
        {
            // Uses the current culture's short date pattern.
            return String.Format("{0:d}", date);
        }

        public static List<string> Texts(ListView list, int column)
        {
            // Column 0 returns the item's own text.
            return list.Items.Cast<ListViewItem>().Select(item => item.SubItems[column].Text).ToList();
        }
    }
}
