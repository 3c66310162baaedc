/*
 * Holds the fields of one receipt line through setter-only properties, then writes them as one row
 * to the Receipt table. InsertIntoReceiptsTable builds the INSERT text and passes it to
 * CSUtilities.IssueNonQuery. Integer fields that are never set go in as 0. Description must be set
 * first, because calling Replace on a null string throws NullReferenceException.
 */
using System;
using System.Text;
using DriverLicenseImport;

namespace ElreRia
{
    class CSReceipt
    {
        private int     _MemberID;
        private int     _TransactionID;
        private int     _LineType;
        private string  _Description;
        private int     _Amount;
        private int     _Quantity;
        private int     _TotalAmount;

        #region PROPERTIES
        /// <summary>
        /// There are no getters; only InsertIntoReceiptsTable reads these values back.
        /// </summary>
        public int MemberID
        {
            set { _MemberID = value; }
        }
        public int TransactionID
        {
            set { _TransactionID = value; }
        }
        public int LineType
        {
            set { _LineType = value; }
        }
        public string Description
        {
            set { _Description = value; }
        }
        public int Amount
        {
            set { _Amount = value; }
        }
        public int Quantity
        {
            set { _Quantity = value; }
        }
        public int TotalAmount
        {
            set { _TotalAmount = value; }
        }
        #endregion

        #region METHODS
        public void InsertIntoReceiptsTable()
        {
            StringBuilder sbSQL = new StringBuilder();
            // Single quotes are doubled so the text stays inside its quoted SQL literal, so O'Neil
            // is written as 'O''Neil'.
            _Description = _Description.Replace("'", "''");
            // The column list must stay in the same order as the appends below. Only Description
            // is quoted; the other values are integers and are appended as bare digits.
            sbSQL.Append("Insert into Receipt (MemberID,TransactionID,LineType,Description,Amount,Qty,TotalAmount) VALUES(");
            sbSQL.Append(_MemberID);
            sbSQL.Append(",");
            sbSQL.Append(_TransactionID);
            sbSQL.Append(",");
            sbSQL.Append(_LineType);
            sbSQL.Append(",'");
            sbSQL.Append(_Description);
            sbSQL.Append("',");
            sbSQL.Append(_Amount);
            sbSQL.Append(",");
            sbSQL.Append(_Quantity);
            sbSQL.Append(",");
            sbSQL.Append(_TotalAmount);
            sbSQL.Append(")");

            CSUtilities.IssueNonQuery(sbSQL.ToString());
        }// InsertIntoReceiptsTable
        #endregion
    }
}
