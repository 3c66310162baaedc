/*
 * Provides static helpers shared across the import. It keeps one lazily opened database connection
 * per access path (SqlClient, ODBC data source or Jet OLE DB), chosen by the DBMS code, and runs
 * select and non-query statements through it. Callers set the credential, database and DBMS
 * properties first. GetDataSet and IssueNonQuery call MakeConnection on first use and then reuse
 * the cached static connection until CloseDB disposes it. Lookup helpers build SQL text and go
 * through GetDataSet, while the remaining methods convert packed integer dates (YYYYMMDD) and
 * times (HHMMSS) and format cents, thousandths and text for display.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace DriverLicenseImport
{
    /// <summary>
    /// All members are static and the private constructor prevents instances, so the connection
    /// state below is shared process-wide by every caller.
    /// </summary>
    public class CSUtilities
    {
        /// <summary>
        /// SqlClient objects, used only when DBMS is MSSQL_SQL_CONNECTION (4).
        /// </summary>
        private static System.Data.SqlClient.SqlConnection _SQLConnection = null;
        private static System.Data.SqlClient.SqlDataAdapter _SQLDataAdapter = null;
        private static System.Data.SqlClient.SqlCommand _SQLCommand = null;
        /// <summary>
        /// OLE DB objects, used only when DBMS is MSACCESS_OLE_DB (5).
        /// </summary>
        private static System.Data.OleDb.OleDbConnection _OleDbConnection = null;
        private static System.Data.OleDb.OleDbDataAdapter _OleDbDataAdapter = null;
        private static System.Data.OleDb.OleDbCommand _OleDbCommand = null;
    
    

        /// <summary>
        /// ODBC objects used by the data-source branches of MakeConnection; the adapter and the
        /// statement created by IssueNonQuery are kept across calls until CloseDB nulls them.
        /// </summary>
        private static System.Data.Odbc.OdbcConnection m_ODBCConnection = null;
        private static System.Data.Odbc.OdbcDataAdapter m_ODBCAdapt = null;
        private static System.Data.Odbc.OdbcCommand m_SQLStatement = null;

        private static string _DatabaseUserName;
        private static string _DatabasePassword;
        private static string _DatabaseName;
        /// <summary>
        /// Only the SqlClient connection string reads the server; the default names a local
        /// instance called SQLEXPRESS.
        /// </summary>
        private static string _DatabaseServer = ".\\SQLEXPRESS";
        /// <summary>
        /// Selects the access path and must be set before the first query, because the connection
        /// opened for it is cached. MakeConnection treats any value other than 1, 4 and 5, MySQL
        /// included, like MSSQL.
        /// </summary>
        private static int _DBMS;
        private const int MSACCESS = 1;
        private const int MySQL = 2;
        private const int MSSQL = 3;
        private const int MSSQL_SQL_CONNECTION = 4;
        private const int MSACCESS_OLE_DB = 5;
        private static string _QbItemNumber;

        /// <summary>
        /// These write-only settings are read only inside MakeConnection, so changing them after a
        /// connection is open has no effect until CloseDB clears the cached connection.
        /// </summary>
        public static string DatabaseUserName
        {
            set { _DatabaseUserName = value; }
        }
        public static string DatabasePassword
        {
            set { _DatabasePassword = value; }
        }
        public static string DatabaseName
        {
            set { _DatabaseName = value; }
        }
        public static string DatabaseServer
        {
            set { _DatabaseServer = value; }  
        }
        public static int DBMS
        {
            set { _DBMS = value; }
        }
        public static string QbItemNumber
        {
            get { return _QbItemNumber; }
        }

        private CSUtilities() { }

        static int m_PlanStartDate = 0;
        public static int StartDate  {
            get { return m_PlanStartDate; }
            set { m_PlanStartDate = value; }
        }

        static int m_PlanEndDate = 0;
        public static int EndDate {
            get { return m_PlanEndDate; }
        }

        /// <summary>
        /// Builds a connection string for the current DBMS, opens the matching connection and
        /// stores it in its static field. On any failure it shows the exception text and nulls all
        /// three connection fields; GetDataSet and IssueNonQuery test those fields for null to
        /// detect that no connection exists.
        /// </summary>
        static private void MakeConnection()
        {
            try
            {
                string cString;
                if (_DBMS == MSSQL_SQL_CONNECTION)
                {
                    cString = "Server=";
                    cString += _DatabaseServer;
                    cString += ";Database=";
                    cString += _DatabaseName;
                    cString += ";User ID=";
                    cString += _DatabaseUserName;
                    cString += ";Password=";
                    cString += _DatabasePassword;

                    _SQLConnection = new System.Data.SqlClient.SqlConnection(cString);
                    _SQLConnection.Open();

                }
                else if (_DBMS == MSACCESS)
                {
                    // The credentials are sent with a fixed data source name, so server and
                    // database come from that data source's configuration rather than from
                    // DatabaseServer or DatabaseName.
                    cString = "DSN=ElreRia;" + "UID=" + _DatabaseUserName + ";PWD=" + _DatabasePassword;
                    m_ODBCConnection = new System.Data.Odbc.OdbcConnection(cString);
                    m_ODBCConnection.Open();
                    // The adapter is created once and survives later reconnects, until CloseDB
                    // disposes it.
                    if (m_ODBCAdapt == null)
                    {
                        m_ODBCAdapt = new System.Data.Odbc.OdbcDataAdapter();
                    }
                }
                else if (_DBMS == MSACCESS_OLE_DB)
                {
                    // For Jet, DatabaseName is used as the path of the database file and only the
                    // database password is sent; DatabaseUserName is not read here.
                    cString = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=";
                    cString += _DatabaseName;
                    cString += ";Jet OLEDB:Database Password=";
                    cString += _DatabasePassword;
                    cString += ";";

                    _OleDbConnection = new System.Data.OleDb.OleDbConnection(cString);
                    _OleDbConnection.Open();
                }
                else
                {

                    // Every remaining DBMS value, MSSQL and MySQL included, uses a second fixed
                    // data source name.
                    cString = "DSN=ElreRia_SQL;" + "UID=" + _DatabaseUserName + ";PWD=" + _DatabasePassword;
                    m_ODBCConnection = new System.Data.Odbc.OdbcConnection(cString);
                    m_ODBCConnection.Open();
                    if (m_ODBCAdapt == null)
                    {
                        m_ODBCAdapt = new System.Data.Odbc.OdbcDataAdapter();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                // All three fields are cleared, not only the one for this path, so a failed open
                // also drops any connection cached for another path.
                m_ODBCConnection = null;
                _SQLConnection = null;
                _OleDbConnection = null;
            }

        }



        //  Generic function that runs the 'query' and returns the
        //  results in a DataSet
        //  RETURNS:
        //  NULL - if the connection or the query fails
        static public System.Data.DataSet GetDataSet(string DataSetName, string SQLQuery)
        {
            // The ODBC command is local, while the SqlClient and OLE DB commands live in the
            // static fields reset here. Resetting them means the finally block disposes only
            // commands created by this call.
            System.Data.Odbc.OdbcCommand SQLCommand = null;

            _SQLCommand = null;
            _OleDbCommand = null;


            // Each branch opens a connection only when the cached one is null; if the retry still
            // leaves it null, the user sees a message and the method returns null before any
            // DataSet exists.
            if (_DBMS == MSSQL_SQL_CONNECTION)
            {
                if (_SQLConnection == null)
                {
                    MakeConnection();
                    if (_SQLConnection == null)
                    {
                        

                        System.Windows.Forms.MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }
                _SQLCommand = new System.Data.SqlClient.SqlCommand();

            }
            else if( (_DBMS == MSSQL) || (_DBMS==MSACCESS))
            {

                if (m_ODBCConnection == null)
                {
                    MakeConnection();
                    if (m_ODBCConnection == null)
                    {
                     
                        System.Windows.Forms.MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }

                SQLCommand = new System.Data.Odbc.OdbcCommand();
            }
            else if (_DBMS == MSACCESS_OLE_DB)
            {
                if (_OleDbConnection == null)
                {
                    MakeConnection();
                    if (_OleDbConnection == null)
                    {

                        System.Windows.Forms.MessageBox.Show("A connection to the Database could not be established");
                        return null;
                    }
                }
                _OleDbCommand = new System.Data.OleDb.OleDbCommand();
            }

            System.Data.DataSet SQLDataSet = null;
            try
            {

                // A null name gives the DataSet its default name. Either way Fill adds the result
                // as the first table, which every caller here reads as Tables[0].
                if (DataSetName == null)
                {
                    SQLDataSet = new System.Data.DataSet();
                    
                }
                else
                {
                    SQLDataSet = new System.Data.DataSet(DataSetName);
                }

                // The same DBMS test as above picks the branch, so the command object prepared
                // earlier is the one filled in here.
                if (_DBMS == MSSQL_SQL_CONNECTION)
                {
                    _SQLCommand.CommandText = SQLQuery;
                    _SQLCommand.Connection = _SQLConnection;

                    _SQLDataAdapter = new System.Data.SqlClient.SqlDataAdapter();
                    _SQLDataAdapter.SelectCommand = _SQLCommand;
                    _SQLDataAdapter.Fill(SQLDataSet);
                }
                else if( (_DBMS == MSSQL) || (_DBMS == MSACCESS))
                {
                    SQLCommand.CommandText = SQLQuery;
                    SQLCommand.Connection = m_ODBCConnection;
                    // Only the ODBC path reopens a connection object that still exists but reports
                    // Closed.
                    if (m_ODBCConnection.State == System.Data.ConnectionState.Closed)
                    {
                        SQLCommand.Connection.Open();
                    }

                    m_ODBCAdapt.SelectCommand = SQLCommand;
                    m_ODBCAdapt.Fill(SQLDataSet);
                }
                else if (_DBMS == MSACCESS_OLE_DB)
                {
                    _OleDbCommand.CommandText = SQLQuery;
                    _OleDbCommand.Connection = _OleDbConnection;

                    _OleDbDataAdapter = new System.Data.OleDb.OleDbDataAdapter();
                    _OleDbDataAdapter.SelectCommand = _OleDbCommand;
                    _OleDbDataAdapter.Fill(SQLDataSet);
                }

            }
            catch (Exception ex)
            {
                // A DataSet named "test" fails without a message box, so probing queries stay
                // silent. Any other name, null included, shows the error, and in every case the
                // caller receives null.
                if (String.Compare(DataSetName, "test") != 0)
                {
                    string strErr = "Error running query ";
                    strErr += DataSetName;
                    strErr += "\n";
                    strErr += ex.Message;

                    System.Windows.Forms.MessageBox.Show(strErr);
                }
                SQLDataSet = null;
            }
            finally
            {
                // Disposal happens on success and failure alike; the SqlClient and OLE DB adapters
                // stay in their static fields and are replaced on the next call.
                if (SQLCommand != null) SQLCommand.Dispose();
                if (_SQLCommand != null) _SQLCommand.Dispose();
                if (_OleDbCommand != null) _OleDbCommand.Dispose();

            }

            
            
            // Null means no connection or a failed query; otherwise the DataSet is filled but may
            // hold zero rows.
            return SQLDataSet;

        }
        /*****************
     *  This converts a DateTime to elreRia's int format
     *  RETURNS:
     *  int - YYYYMMDD
     *******************/
        static public int GetDate(DateTime InDate)
        {
            // Packs by place value as year*10000 + month*100 + day, so month and day each take two
            // decimal digits; month 7 and day 4 add 704 to the shifted year.
            int month = InDate.Month;
            int day = InDate.Day;
            int year = InDate.Year;

            year *= 10000;
            month *= 100;

            return year + month + day;

        }//end get date
        /****************************
        *  This converts a DateTime to ElreRia's int format
        *  RETURNS:
        * int - HHMMSS
        ******************************/
        static public int GetTime(DateTime InTime)
        {
            // Same packing for time of day: hour 13, minute 5, second 9 gives 130000 + 500 + 9 =
            // 130509, so results range from 0 to 235959.
            int i = 1;
            try
            {
                int hour = InTime.Hour;
                int min = InTime.Minute;
                int sec = InTime.Second;
                i = hour * 10000 + min * 100 + sec;
                
            }
            catch
            { }
            return i;

        }//end get time
        /**************
        * Generic call to issue Insert, Update, & Delete queries/statements to
        * the Database
        * RETURNS:
        *  -1 - if the execute fails
        **************/
        static public int IssueNonQuery(string NonQuery)
        {
            // Returns the count from ExecuteNonQuery, or -1 when no connection could be made or
            // execution threw.
            int rowsAffected = 0;
            try
            {
                if (_DBMS == MSSQL_SQL_CONNECTION)
                {
                    if (_SQLConnection == null)
                    {
                        MakeConnection();
                        // Unlike GetDataSet, a failed connection returns -1 without a second
                        // message; MakeConnection has already shown the exception text.
                        if (_SQLConnection == null)
                            return -1;
                    }

                    _SQLCommand = new System.Data.SqlClient.SqlCommand(NonQuery);
                    _SQLCommand.Connection = _SQLConnection;

                    rowsAffected = _SQLCommand.ExecuteNonQuery();


                }
                else if( (_DBMS == MSSQL) || (_DBMS == MSACCESS))
                {
                    if (m_ODBCConnection == null)
                    {
                        MakeConnection();
                        if (m_ODBCConnection == null)
                        {
                            return -1;
                        }
                    }

                    if (m_ODBCConnection.State == System.Data.ConnectionState.Closed)
                    {
                        m_ODBCConnection.Open();
                    }

                    // The ODBC command is cached and reused with new text on each call, staying
                    // bound to the connection it was created on until CloseDB clears it.
                    if (m_SQLStatement == null)
                    {
                        m_SQLStatement = m_ODBCConnection.CreateCommand();
                    }

                    m_SQLStatement.CommandText = NonQuery;

                    rowsAffected = m_SQLStatement.ExecuteNonQuery();
                }
                else if (_DBMS == MSACCESS_OLE_DB)
                {
                    if (_OleDbConnection == null)
                    {
                        MakeConnection();
                        if (_OleDbConnection == null)
                            return -1;
                    }

                    _OleDbCommand = new System.Data.OleDb.OleDbCommand(NonQuery);
                    _OleDbCommand.Connection = _OleDbConnection;

                    rowsAffected = _OleDbCommand.ExecuteNonQuery();


                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                rowsAffected = -1;
            }
            finally
            {
                // The SqlClient and OLE DB commands are disposed after each call, while the cached
                // ODBC command is kept for reuse.
                if (_SQLCommand != null) _SQLCommand.Dispose();
                if (_OleDbCommand != null) _OleDbCommand.Dispose();
            }

            return rowsAffected;
        }
        /************************************
         * Adds minutes to the time passed in, with HHMMSS return value
         
         ****************************/
        static public long AddMinutesToTime(long timeIn, long minutesIn)
        {
            // Splits HHMMSS by place value, adds the minutes, carries whole hours and wraps past
            // 24 hours; seconds pass through unchanged and days are dropped. For 234500 plus 30:
            // minutes 75 carry to hours 24 and minutes 15, 24 % 24 is 0, result 1500.
            long hours = (timeIn / 10000);
            long minutes = (timeIn/100)%(100);
            long seconds = (timeIn%100);

            minutes += minutesIn;
            while (minutes >= 60)
            {
                hours++;
                minutes -= 60;
            }
            hours = hours % 24;
            long returnTime = (hours) * 10000 + (minutes) * 100 + seconds;
            return returnTime;

        }
        /**********************
       This function formats an integer amount in cents
       as a money string.
       *******************/
        static public string FormatNumberToMoney(int Money, bool IncludeDollarSign)
        {
            // Works on the absolute value: the last two digits become the fraction and the rest
            // the whole part, with the sign restored at the end. For -1205: Money 1205, lastNum 5
            // gives ".05", 1205 / 100 is 12, Result "12.05", then "-12.05".
            string Result = "0.00";
            string Last = "00";
            string First = "00";
            int lastNum = 0;
            if (Money == 0)
            {
                if (IncludeDollarSign)
                {
                    // Parsing with the invariant culture reads "." as the decimal point in any
                    // locale, and "{0:c}" then applies the current culture's currency format.
                    Result = String.Format("{0:c}", Convert.ToDecimal(Result, CultureInfo.InvariantCulture));
                }
                return Result;
            }
            else
            {
                bool bNegative = false;
                if (Money < 0)
                {
                    Money *= -1;
                    bNegative = true;
                }

                lastNum = Money % 100;
                if (lastNum == 0)
                {
                    Last = ".00";
                }
                else if (lastNum < 10)
                {
                    Last = ".0" + lastNum;
                }
                else
                {
                    Last = "." + (Money % 100);
                }
                Money /= 100;
                First = Money.ToString();
                Result = First + Last;
                if (IncludeDollarSign)
                {
                    Result = String.Format("{0:c}", Convert.ToDecimal(Result, CultureInfo.InvariantCulture));
                }
                if (bNegative)
                {
                    // The minus is prepended after currency formatting, so with a dollar sign it
                    // sits in front of the currency symbol.
                    Result = "-" + Result;
                }
                return Result;
            }

        }// end FormatNumberToMoney

        /**********************
         This function will replace any characters that are used
         in formatting. (-,.)
         *******************/
        static public long RemoveFormatting(string StringIn)
        {
            // Keeps only ASCII digits and parses them as one number, so signs and decimal points
            // are dropped as well: "-1,234.50" gives 123450. Null, text without digits, or more
            // digits than a long holds all return 0, the last two through the empty catch.
            long iReturn = 0;
            char c = '0';
            if (StringIn == null) return iReturn;

            StringBuilder strBuild = new StringBuilder(StringIn.Length);
            int strLength = StringIn.Length;
            for (int i = 0; i < strLength; i++)
            {
                c = StringIn[i];
                if ((c >= '0') && (c <= '9'))
                {
                    strBuild.Append(c);
                }
            }
            try
            {
                iReturn = Convert.ToInt64(strBuild.ToString());
            }
            catch { }
            return iReturn;

        }//end for format numbers

        /*******************
        * Closes the Database connection
        **********************/
        static public void CloseDB()
        {
            // Disposes the cached ODBC command and adapter and closes every connection, nulling
            // each field so the next GetDataSet or IssueNonQuery reconnects through MakeConnection
            // with the current settings.
            if (m_SQLStatement != null)
            {
                m_SQLStatement.Dispose();
                m_SQLStatement = null;
            }
            if (m_ODBCAdapt != null)
            {
                m_ODBCAdapt.Dispose();
                m_ODBCAdapt = null;
            }

            

            if (m_ODBCConnection != null)
            {
                m_ODBCConnection.Close();
                m_ODBCConnection.Dispose();
                m_ODBCConnection = null;
            }

            if (_SQLConnection != null)
            {
                _SQLConnection.Close();
                _SQLConnection.Dispose();
                _SQLConnection = null;
            }

            if (_OleDbConnection != null)
            {
                _OleDbConnection.Close();
                _OleDbConnection.Dispose();
                _OleDbConnection = null;
            }
        }

        /// <summary>
        /// Selects the first item whose ToString matches SetTo under a culture-sensitive,
        /// case-sensitive comparison. Null or empty SetTo clears the selection, and a value not in
        /// the list selects the first item. An empty list returns before SelectedIndex is touched.
        /// </summary>
        static public void SetComboBoxTo(string SetTo, ComboBox c)
        {
            if (c.Items.Count == 0)
            {
                return;
            }

            if ((SetTo == null) || (SetTo.Length == 0))
            {
                c.SelectedIndex = -1;
                return;
            }

            int iIndex = -1;
            for (int i = 0; i < c.Items.Count; i++)
            {
                if (String.Compare(SetTo,c.Items[i].ToString()) == 0)
                {
                    iIndex = i;
                    break;
                }
            }
            if (iIndex == -1)
            {
                iIndex = 0;
            }
            c.SelectedIndex = iIndex;
        }
        /*****************************
         * Gets the next available Card Number
         *******************/
        static public int GetNextAvailableCardNumber()
        {
            // Adds one to the highest card number. When that value is not numeric or does not fit
            // an int, the result is 0. When no card exists, the highest is "0" and the result is
            // 1.
            int next = 0;

            string highestID = GetHighestCardNumber();
            try
            {
                next = Convert.ToInt32(highestID);
            }
            catch
            {
                return 0;
            }
            next++;
            return next;
        }

        static public string GetHighestCardNumber()
        {
            string highestID = "0";

            // The filter keeps card numbers that start with a nonzero digit and end with a digit.
            // Ordering by length first puts longer numbers on top, so "100" comes before "99" even
            // though plain text order would not.
            string NumberSELECTString = "Select CardNumber from Members WHERE deleted = 0 AND left(CardNumber,1) IN ('1','2','3','4','5','6','7','8','9') " +
                                                "AND right(CardNumber,1) IN ('1','2','3','4','5','6','7','8','9','0') order by len(CardNumber) DESC, CardNumber DESC";

            try
            {
                System.Data.DataSet ds = GetDataSet("highestNumber", NumberSELECTString);

                // A null DataSet, no rows or an empty value keeps the default "0"; an exception
                // inside this block yields "1" instead.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    if (ds.Tables[0].Rows[0][0].ToString().Length > 0)
                    {
                        highestID = ds.Tables[0].Rows[0][0].ToString();
                    }
                }
            }
            catch (Exception)
            {
                highestID = "1";
            }
            return highestID;
        }

        /************************
         * Formats a date from YYYYMMDD string format to
         * the computers current date format
         ***************************/
        static public string FormatDate(string InDate)
        {
            // Expects YYYYMMDD: characters 0-3 are the year, 4-5 the month and 6-7 the day. Any
            // other length returns a fixed placeholder, while an 8-character value that is not
            // numeric or not a valid date throws. The result uses the current culture's short date
            // pattern.
            if (InDate.Length != 8)
                return "00/00/0000";
            string month = InDate.Substring(4, 2);
            string Day = InDate.Substring(6, 2);
            string Year = InDate.Substring(0, 4);

            DateTime dt = new DateTime(Convert.ToInt32(Year),Convert.ToInt32(month),Convert.ToInt32(Day));

            return String.Format("{0:d}",dt);

        }//end FormatDate

        /**********************
       This function inserts a decimal point before the last
       two digits of an amount in cents.
       *******************/
        static public string FormatCurrency(string StringIn)
        {
            // Inserts a point before the last two characters: "12345" becomes "123.45", "45"
            // becomes ".45", "5" becomes ".05" and an empty string becomes "0.00". No leading zero
            // is added for amounts under one.
            string value = StringIn;
            string newValue = StringIn;
            if (value.Length > 2)
            {

                newValue = value.Substring(0, value.Length - 2);
                newValue += ".";
                newValue += value.Substring(value.Length - 2, 2);

            }
            else if (value.Length == 2)
            {
                newValue = "." + value;
            }
            else if (value.Length == 1)
            {
                newValue = ".0" + value;
            }
            else
            {
                newValue = "0.00";
            }
            return newValue;
        }

        /**********************
       This function formats an integer in thousandths
       as a percentage string.
       *******************/
        static public string FormatNumberToPercent(int percent, bool IncludePercentSign)
        {
            // Treats the input as thousandths: the remainder by 1000 is padded to three fraction
            // digits and the quotient gives the whole part. For -12345: lastNum 345, whole 12,
            // result "-12.345"; 5 gives "0.005". Zero returns "0.00" with two decimals.
            string Result = "0.00";
            string Last = "00";
            int lastNum = 0;
            if (percent == 0)
            {
                if (IncludePercentSign)
                {
                    Result = "0.00 %";
                }
                return Result;
            }
            else
            {
                lastNum = Math.Abs(percent % 1000);
                if (lastNum == 0)
                {
                    Last = ".000";
                }
                else if (lastNum < 10)
                {
                    Last = ".00" + lastNum.ToString();
                }
                else if (lastNum < 100)
                {
                    Last = ".0" + lastNum.ToString();
                }
                else
                {
                    Last = "." + lastNum.ToString();
                }

                // The sign comes from percent itself rather than the quotient, so -500, whose
                // quotient is 0, still gives "-0.500".
                Result = (percent < 0 ? "-" : "") + Math.Abs(percent / 1000) + Last;
                if (IncludePercentSign)
                {
                    Result += " %";
                }

                return Result;
            }
        }


        static public int GetResponsibleMemberID(string memberID)
        {
            // Converting first makes a non-numeric memberID throw before any query, and the parsed
            // value is the fallback when the lookup fails or finds no row. The cast requires
            // ResponsibleMemberID to hold an int; DBNull makes it throw.
            int rID = Convert.ToInt32(memberID);
            StringBuilder SELECT = new StringBuilder("Select * from MemberDetails WHERE MemberID = ", 100);
            SELECT.Append(memberID);

            System.Data.DataSet ds = GetDataSet("RM", SELECT.ToString());
            if ((ds != null) && (ds.Tables[0].Rows.Count > 0))
            {
                rID = (int)ds.Tables[0].Rows[0]["ResponsibleMemberID"];
            }
            return rID;
        }
        static public string fixDecimalsText(string text)
        {
          
            // Pads the text after the first point to at least two characters: "5" and "5." give
            // "5.00", "5.1" gives "5.10", and "5.123" is returned unchanged. Characters after the
            // point are counted without checking they are digits, but later points are not
            // counted.
            char c;
            bool bDecimal = false;
            int iDecimal = 0;

            for (int i = 0; i < text.Length; i++)
            {
                c = text[i];
                if (c == '.')
                {
                    bDecimal = true;
                }
                else if (bDecimal)
                {
                    iDecimal++;
                }
            }

            if (!bDecimal)
            {
                
                text += ".00";
            }
            else if (iDecimal == 0)
            {
              text += "00";
            }
            else if(iDecimal == 1)
            {
                text += "0";
            }
            return text;
        }
        static public string fixPercentageText(string text)
        {
            // Same scan as fixDecimalsText, padding to three fraction characters to match the
            // thousandths used by FormatNumberToPercent: "7" gives "7.000" and "7.25" gives
            // "7.250".
            char c;
            bool bDecimal = false;
            int iDecimal = 0;

            for (int i = 0; i < text.Length; i++)
            {
                c = text[i];
                if (c == '.')
                {
                    bDecimal = true;
                }
                else if (bDecimal)
                {
                    iDecimal++;
                }
            }
            if (!bDecimal)
            {
                text += ".000";
            }
            else if (iDecimal == 0)
            {
                text += "000";
            }
            else if (iDecimal == 1)
            {
                text += "00";
            }
            else if (iDecimal == 2)
            {
                text += "0";
            }
          
            return text;
        }

        /*******************************************************************
         * if there is a custom card for this membership type 
         * this will return the memberCardReport, if not it will return null
         * *****************************************************************************/
        static public string GetCustomCardReport(string planID)
        {
            // TryParse stops a non-numeric planID before any query, and only the parsed int is
            // appended to the SQL. The result is null in that case, when the query fails or when
            // no row matches; otherwise it is MemberCardName from the first row.
            string ReportFileName = null;

            string PlanSELECTString = "Select * from CustomMemberCard Where PlanID = ";

            int planNumber;
            if (!int.TryParse(planID, out planNumber))
                return ReportFileName;
            PlanSELECTString += planNumber;

            System.Data.DataSet ds = GetDataSet("custom card", PlanSELECTString);
            if ((ds != null) && (ds.Tables[0].Rows.Count > 0))
            {
                ReportFileName = ds.Tables[0].Rows[0]["MemberCardName"].ToString();
            }
            return ReportFileName;
        }



        /*********************
         * Gets the Members Name
         * *******************/
        static public string GetMembersName(int memberID)
        {
            // Returns "FirstName LastName" from the first row, or "UNKNOWN" when the query fails
            // or finds no member.
            string Name = "UNKNOWN";

            StringBuilder SELECT = new StringBuilder();
            SELECT.Append("Select LastName, FirstName FROM Members WHERE MemberID = ");
            SELECT.Append(memberID);

            System.Data.DataSet ds = GetDataSet("members name", SELECT.ToString());
            if ((ds != null) && (ds.Tables[0].Rows.Count > 0))
            {
                Name = ds.Tables[0].Rows[0]["FirstName"].ToString() + " "
                    + ds.Tables[0].Rows[0]["LastName"].ToString();

            }
            return Name;
        }


        static public string DecryptCreditCardNumber(string ccNumber)
        {
            // Maps each of ten marker letters, matched case-sensitively, to the text of a
            // CSConstants member and copies every other character unchanged. A null input returns
            // the literal text "NULL" and an empty input returns an empty string.
            string clearNumber = "";
            if (ccNumber == null)
                return "NULL";

            for (int i = 0; i < ccNumber.Length; i++)
            {
                if (ccNumber[i] == 'Q')
                    clearNumber += CSConstants.CreditCardQ.ToString();
                else if (ccNumber[i] == 'L')
                    clearNumber += CSConstants.CreditCardL.ToString();
                else if (ccNumber[i] == 'Z')
                    clearNumber += CSConstants.CreditCardZ.ToString();
                else if (ccNumber[i] == 'B')
                    clearNumber += CSConstants.CreditCardB.ToString();
                else if (ccNumber[i] == 'A')
                    clearNumber += CSConstants.CreditCardA.ToString();
                else if (ccNumber[i] == 'D')
                    clearNumber += CSConstants.CreditCardD.ToString();
                else if (ccNumber[i] == 'R')
                    clearNumber += CSConstants.CreditCardR.ToString();
                else if (ccNumber[i] == 'J')
                    clearNumber += CSConstants.CreditCardJ.ToString();
                else if (ccNumber[i] == 'N')
                    clearNumber += CSConstants.CreditCardN.ToString();
                else if (ccNumber[i] == 'P')
                    clearNumber += CSConstants.CreditCardP.ToString();
                else
                    clearNumber += ccNumber[i].ToString();
            }
            return clearNumber;
        }
        /*************************
         * Make DateTime From integer function,
         * Converts integer date stored in DB to DateTime, and returns it
         * *******************************/
        static public DateTime MakeDateFromInt(int InDate)
        {
            // Values up to 18000000 cover zero, negatives and years below 1800 in YYYYMMDD form,
            // and they return the current time instead of a date.
            if (InDate <= 18000000)
            {
                return DateTime.Now;
            }
            int temp = InDate;
            // Unpacks by place value: for 20101115, 20101115 / 10000 is 2010, and the remainder
            // 1115 gives month 11 and day 15.
            int year = InDate / 10000;
            temp %= 10000;
            int month = temp / 100;
            int day = temp % 100;
            DateTime dateT;
            try
            {
                // An impossible month or day, such as month 13 or day 31 in a 30-day month, makes
                // the constructor throw, and the result falls back to DateTime.Now including its
                // time of day.
                dateT = new DateTime(year,month,day);
            }
            catch
            {
                dateT = DateTime.Now;
            }
            return dateT;
        }
    }//end class
}//end namespace
