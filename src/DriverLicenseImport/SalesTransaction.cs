/*
 * Holds the state of one point-of-sale transaction in a single shared object and writes it to the
 * database as SQL text through CSUtilities: membership rows, ledger entries, sales, receivables,
 * item lines, payments and receipt lines. Callers get the object from GetInstance, call Init to
 * reset it, set properties, then call the posting methods. PostToLedger creates the transaction ID
 * on its first call while TransactionID is 0. PostToSalesTable, PostToAccountReceivable,
 * PostPaymentMethods and PostTransaction then reuse that ID and the ledger ID it stores.
 * PostPaymentMethods spreads the tendered amounts over the sale total and leaves the leftover in
 * ChangeDue. The two tax methods compute TaxAmount from a rate read from TaxRates.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;

namespace DriverLicenseImport
{
    /// <summary>
    /// Only one instance exists, because the constructor is private and GetInstance is the only
    /// code that creates one. Every caller therefore shares the same field values and must call
    /// Init between transactions.
    /// </summary>
    public class SalesTransaction
    {
        /// <summary>
        /// Written into the ledger, membership, receivable, details, payment-side EFT and tendered
        /// rows, and used as the filter for the MAX-ID lookups in GetMembershipIDForTransaction,
        /// PostToLedger and PostToTransactionDetails.
        /// </summary>
        public int MemberID
        {
            get { return m_MemberID; }
            set { m_MemberID = value; }
        }
        /// <summary>
        /// Set by GetMembershipIDForTransaction after a membership insert, or to -1 when the member
        /// has none. PostPrimaryMembership writes it to the member as PrimaryMembership.
        /// </summary>
        public int MembershipID
        {
            get { return m_MembershipID; }
            set { m_MembershipID = value; }
        }

        /// <summary>
        /// Written to the RenewalFee column of the Memberships row by InsertIntoMembershipTable.
        /// </summary>
        public int RenewalFee
        {
            get { return m_RenewalFee; }
            set { m_RenewalFee = value; }
        }

        /// <summary>
        /// Base that CalculateTaxOnMembershipSale taxes; InitiationFee is added to it only when the
        /// plan's TaxInitiationFee flag is nonzero.
        /// </summary>
        public int FirstPayment
        {
            get { return m_FirstPayment; }
            set { m_FirstPayment = value; }
        }
        /// <summary>
        /// Written as TableToLinkTo in ledger, sales, receivable and details rows, always paired
        /// with SaleID as LinkedTableID.
        /// </summary>
        public int TableToLinkTo
        {
            get { return m_TableToLinkTo; }
            set { m_TableToLinkTo = value; }
        }
        /// <summary>
        /// Filled by PostToLedger with the member's highest GeneralLedgerID after its insert, then
        /// reused by SetTransactionID, PostToSalesTable and PostToAccountReceivable.
        /// </summary>
        public int GeneralLedgerID
        {
            get { return m_GeneralLedgerID; }
            set { m_GeneralLedgerID = value; }
        }
        /// <summary>
        /// 0 means no transaction exists yet, and PostToLedger then creates one through
        /// SetTransactionID. A nonzero value is written unchanged into every later row until Init
        /// resets it.
        /// </summary>
        public int TransactionID
        {
            get { return m_TransactionID; }
            set { m_TransactionID = value; }
        }
        /// <summary>
        /// Write-only; InsertIntoMembershipTable is the only place that reads the backing field,
        /// writing it to the Memberships row.
        /// </summary>
        public int PaymentPlanID
        {
            set { m_PaymentPlanID = value; }
        }
        /// <summary>
        /// Written as SalesTypeID in the GeneralLedger, Sales and AccountsReceivable rows.
        /// </summary>
        public int TypeOfSale
        {
            get { return m_TypeOfSale; }
            set { m_TypeOfSale = value; }
        }
        /// <summary>
        /// Backed by m_IdOfSale. It is written as LinkedTableID in ledger, sales, receivable and
        /// details rows, and as PlanID in the Memberships insert.
        /// </summary>
        public int SaleID
        {
            get { return m_IdOfSale; }
            set { m_IdOfSale = value; }
        }
        /// <summary>
        /// Single payment method ID written to the ledger and receivable rows; the split across
        /// tenders is handled separately by PostPaymentMethods.
        /// </summary>
        public int PaymentMethod
        {
            get { return m_PaymentMethod; }
            set { m_PaymentMethod = value; }
        }
        public int InitiationFee
        {
            get { return m_InitiationFee; }
            set { m_InitiationFee = value; }
        }
        public int AmountOwed
        {
            get { return m_AmountOwed; }
            set { m_AmountOwed = value; }
        }
        /// <summary>
        /// Unit amount that PostToLedger, PostToSalesTable and PostPaymentMethods each multiply by
        /// Quantity, e.g. 1500 × 3 = 4500. Init does not reset it, so a value from an earlier sale
        /// stays until set again.
        /// </summary>
        public int AmountToPost
        {
            get { return m_AmountToPost; }
            set { m_AmountToPost = value; }
        }
        /// <summary>
        /// Read-only. It becomes true only after InsertMemberSince has updated DateJoined without a
        /// -1 result, and Init clears it.
        /// </summary>
        public bool NewMember
        {
            get { return m_NewMember; }
        }
        /// <summary>
        /// Write-only multiplier for AmountToPost. Init sets it to 1, but the field starts at 0, so
        /// totals computed before any Init or explicit set come out as 0.
        /// </summary>
        public int Quantity
        {
            set { m_Quantity = value; }
        }
        public int ProrateFirstPayment
        {
            get { return m_ProrateFirstPayment; }
            set { m_ProrateFirstPayment = value; }
        }
        /// <summary>
        /// PostTransaction doubles single quotes in this text before quoting it; Init sets it to an
        /// empty string.
        /// </summary>
        public string ItemDescription
        {
            get { return m_ItemDescription; }
            set { m_ItemDescription = value; }
        }
        /// <summary>
        /// After Init this is always 1, because Init zeroes it and then replaces 0 with 1. Set it
        /// after Init to record a different salesperson.
        /// </summary>
        public int SalesPersonID
        {
            get { return m_SalesPersonID; }
            set { m_SalesPersonID = value; }
        }
        /// <summary>
        /// Write-only. At 0, the next PostTransaction first creates a TransactionsDetails header;
        /// with a nonzero value, item lines attach to that existing header.
        /// </summary>
        public int TransactionDetailsID
        {
            set { m_TransactionDetailsID = value; }
        }
        public bool UsingCreditCardOnFile
        {
            get { return _UsingCreditCardOnFile; }
            set { _UsingCreditCardOnFile = value; }
        }
        /// <summary>
        /// When true, PostPaymentMethods negates the on-account, credit card, ACH, debit, check and
        /// cash amounts after their AmountTendered rows are written. Discount, coupon and gift
        /// certificate amounts are never negated.
        /// </summary>
        public bool IsRefund
        {
            set { _IsRefund = value; }
        }
        /// <summary>
        /// Unit price for PostTransaction, multiplied by QuantityOfThisItem into the line's
        /// TotalAmount.
        /// </summary>
        public int AmountOfThisItem
        {
            get { return m_AmountOfThisItem; }
            set { m_AmountOfThisItem = value; }
        }
        public int QuantityOfThisItem
        {
            get { return m_QuantityOfThisItem; }
            set { m_QuantityOfThisItem = value; }
        }
        /// <summary>
        /// Each tender amount is posted only when above 0, and cash also when the sale total is 0.
        /// PostPaymentMethods caps and may negate these fields, so reading them afterwards returns
        /// the posted amount, not the tendered one.
        /// </summary>
        public int CashAmount
        {
            get { return m_CashAmount; }
            set { m_CashAmount = value; }
        }
        public int CheckAmount
        {
            get { return m_CheckAmount; }
            set { m_CheckAmount = value; }
        }
        /// <summary>
        /// Write-only. The value goes into the CheckNumber column of every TransactionPayments row
        /// whatever the method; Init sets it to "0", and a null value is written as an empty quoted
        /// string.
        /// </summary>
        public string CheckNumber
        {
            set { m_CheckNumber = value; }
        }
        public int CreditCardAmount
        {
            get { return m_CreditCardAmount; }
            set { m_CreditCardAmount = value; }
        }
        /// <summary>
        /// Only the first digit and the last four characters reach the receipt description, and
        /// only when the number is longer than five characters.
        /// </summary>
        public string CreditCardNumber
        {
            get { return m_CreditCardNumber; }
            set { m_CreditCardNumber = value; }
        }
        public int AchAmount
        {
            get { return m_AchAmount; }
            set { m_AchAmount = value; }
        }
        public int DebitCardAmount
        {
            get { return m_DebitCardAmount; }
            set { m_DebitCardAmount = value; }
        }
        public int OnAccountAmount
        {
            get { return m_OnAccountAmount; }
            set { m_OnAccountAmount = value; }
        }
        public int TaxAmount
        {
            get { return m_TaxAmount; }
            set { m_TaxAmount = value; }
        }
        /// <summary>
        /// Read-only; set at the end of PostPaymentMethods to the total excess of tenders over the
        /// amount owed.
        /// </summary>
        public int ChangeDue
        {
            get { return m_ChangeDue; }
        }
        public int GiftCertificateAmount
        {
            set { m_GiftCertificateAmount = value; }
        }
        public int CouponAmount
        {
            set { m_CouponAmount = value; }
        }
        /// <summary>
        /// Applied first in PostPaymentMethods and printed on the receipt as a negative line.
        /// </summary>
        public int DiscountAmount
        {
            set { m_DiscountAmount = value; }
        }
        public int EftTableToLinkTo
        {
            set { m_EftTableToLinkTo = value; }
        }
        public int EftLinkedID
        {
            set { m_EftLinkedID = value; }
        }
        /// <summary>
        /// 0 makes every card, ACH or debit payment insert a new EFTtransactions row. A nonzero
        /// value makes them update the row with that EftID instead.
        /// </summary>
        public int EftTransactionsID
        {
            set { m_EftTransactionsID = value; }
        }
        public bool EftApproved
        {
            set { m_EftApproved = value; }
        }
        public string EftApprovalNumber
        {
            set { m_EftApprovalNumber = value; }
        }
        /// <summary>
        /// A null or empty value is replaced with "0", both in the written EFT row and in the field
        /// itself.
        /// </summary>
        public string EftTransactionNumber
        {
            set { m_EftTransactionNumber = value; }
        }
        public string EftStatus
        {
            get { return m_EftStatus; }
            set { m_EftStatus = value; }
        }
        public string RawSwipe
        {
            get { return m_RawSwipe; }
            set { m_RawSwipe = value; }
        }
        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
        public string CardCode
        {
            get { return m_CardCode; }
            set { m_CardCode = value; }
        }
        /// <summary>
        /// Chooses whether PostToLedger writes Posted = 1 with the current date as DatePosted, or 0
        /// for both columns.
        /// </summary>
        public bool IsPosted
        {
            set { m_IsPosted = value; }
        }
        public int SoldDate
        {
            set { m_SoldDate = value; }
        }
        /// <summary>
        /// Written as VisitsRemaining in the Memberships insert.
        /// </summary>
        public int NumberOfVisits
        {
            get { return m_NumberOfVisits; }
            set { m_NumberOfVisits = value; }
        }

        /// <summary>
        /// Creates the shared instance on the first call while holding a process-local mutex, so
        /// two threads cannot both see null and build separate objects. The transaction date, time
        /// and receipt object are set only at creation. Later calls return the same object without
        /// resetting anything.
        /// </summary>
        public static SalesTransaction GetInstance()
        {
            m_Mutex.WaitOne();

            if (m_SalesTransactionInstance == null)
            {
                m_SalesTransactionInstance = new SalesTransaction();
                m_SalesTransactionInstance.m_DateOfTransaction = CSUtilities.GetDate(DateTime.Now);
                m_SalesTransactionInstance.m_TimeOfTransaction = CSUtilities.GetTime(DateTime.Now);
                m_SalesTransactionInstance._Receipt = new ElreRia.CSReceipt();
            }

            m_Mutex.ReleaseMutex();

            return m_SalesTransactionInstance;
        }
        /// <summary>
        /// Resets per-transaction state: amounts and IDs to 0, Quantity to 1, several strings to
        /// "0" or "", and SalesPersonID to 1. AmountToPost, the stored transaction date and time,
        /// and the receipt object are left as they were.
        /// </summary>
        public void Init()
        {
            _IsRefund = false;
            m_TransactionDetailsID = 0;
            m_AmountOfThisItem = 0;
            m_RenewalFee = 0;
            m_QuantityOfThisItem = 0;
            m_TotalAmountOfThisItem = 0;
            m_SalesPersonID = 0;

            // m_SalesPersonID was set to 0 just above, so this branch always runs and the default
            // salesperson is 1.
            if (m_SalesPersonID == 0)
                m_SalesPersonID = 1;

            m_MembershipID = 0;
            m_TypeOfSale = 0;
            m_IdOfSale = 0;
            m_PaymentMethod = 0;
            m_MemberID = 0;
            m_TableToLinkTo = 0;
            m_AmountOwed = 0;
            m_TotalAmount = 0;
            m_InitiationFee = 0;
            m_FirstPayment = 0;
            m_TaxAmount = 0;
            m_PaymentPlanID = 0;
            // Quantity defaults to 1 rather than 0, so a single-unit sale needs only AmountToPost
            // set.
            m_Quantity = 1;
            m_ProrateFirstPayment = 0;
            m_ItemDescription = "";
            m_NewMember = false;
            m_CashAmount=0;
            m_CheckAmount=0;
            // The "0" strings set here are what the payment and EFT inserts write when the caller
            // sets nothing else.
            m_CheckNumber = "0";
            m_CreditCardAmount = 0;
            m_AchAmount = 0;
            m_DebitCardAmount = 0;
            m_OnAccountAmount = 0;
            m_GiftCertificateAmount = 0;
            m_CouponAmount = 0;
            m_DiscountAmount = 0;
            m_GeneralLedgerID = 0;
            m_TransactionID = 0;
            m_EftTableToLinkTo = 0;
            m_EftLinkedID = 0;
            m_EftTransactionsID = 0;
            m_EftApproved = false;
            m_EftApprovalNumber = "0";
            m_EftTransactionNumber = "0";
            m_EftStatus = "0";
            m_CreditCardNumber = "";
            m_RawSwipe = "0";
            m_ZipCode = "";
            m_Address = "";
            m_CardCode = "";
            m_IsPosted = false;
            m_SoldDate = 0;
            m_NumberOfVisits = 0;
            m_ChangeDue = 0;
            _UsingCreditCardOnFile = false;

        }
        /// <summary>
        /// Writes a membership, its ledger entry and the link between them, in that order. The
        /// Memberships row is inserted with the current TransactionID, which is 0 on a fresh
        /// transaction. PostToLedger may then create the ID, and the member's highest MembershipID
        /// is updated to carry it. joinDate and expirationDate must be numeric text, or SqlNumber
        /// throws before anything is written.
        /// </summary>
        public void PostMembershipSale(string joinDate,string expirationDate)
        {
            InsertIntoMembershipTable( joinDate, expirationDate);
            PostToLedger();
            GetMembershipIDForTransaction();
            // Skipped when PostToLedger left the ID at 0; the membership then keeps the
            // TransactionID it was inserted with.
            if (m_TransactionID > 0)
            {
                StringBuilder strSql = new StringBuilder("Update Memberships Set TransactionID = ");
                strSql.Append(m_TransactionID);
                strSql.Append(" Where MembershipID = ");
                strSql.Append(m_MembershipID);
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
        }
        /// <summary>
        /// Takes row 0 of a descending sort, i.e. the member's highest MembershipID. It throws when
        /// no DataSet comes back and sets -1 when the member has no memberships.
        /// </summary>
        private void GetMembershipIDForTransaction()
        {
            StringBuilder selectQuery = new StringBuilder("Select MembershipID from Memberships WHERE MemberID = ",200);
            selectQuery.Append(m_MemberID);
            selectQuery.Append(" ORDER BY MembershipID DESC");
           
            DataSet resultDataSet = CSUtilities.GetDataSet("Membership ID Query", selectQuery.ToString());
            if (resultDataSet == null)
            {
                throw new Exception("Could not assign new membership ID for member ID " + m_MemberID);
            }
            if (resultDataSet.Tables[0].Rows.Count == 0)
            {
                m_MembershipID = -1;
                resultDataSet.Dispose();
                resultDataSet = null;
                
            }
            else
            {
                // The (int) cast unboxes, so the column must come back as a 32-bit integer; any
                // other type throws InvalidCastException.
                m_MembershipID = (int)resultDataSet.Tables[0].Rows[0]["MembershipID"];
                resultDataSet.Dispose();
                resultDataSet = null;
            }
        }
        /// <summary>
        /// Inserts a Memberships row. The sale ID goes into PlanID, joinDate fills both JoinDate
        /// and ActivateDate, and NumberOfVisits becomes VisitsRemaining. An IssueNonQuery result of
        /// -1 is turned into an exception.
        /// </summary>
        private void InsertIntoMembershipTable(string joinDate, string expirationDate)
        {
            StringBuilder postToMembershipTableSql = new StringBuilder("INSERT INTO MEMBERSHIPS (PlanID,MemberID,JoinDate,ActivateDate,ExpirationDate,SalesPersonID,ContractID,VisitsRemaining,GuestRemaining,Cancelled,DateCancelled,RenewalFee,PaymentPlanID,TransactionID) ",500);
            postToMembershipTableSql.Append("VALUES (");
            postToMembershipTableSql.Append(m_IdOfSale);
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(m_MemberID);
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(SqlNumber(joinDate));
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(SqlNumber(joinDate));
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(SqlNumber(expirationDate));
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(m_SalesPersonID);
            // This 0 is the ContractID column.
            postToMembershipTableSql.Append(",0,");
            postToMembershipTableSql.Append(m_NumberOfVisits);
            // Zeros for GuestRemaining, Cancelled and DateCancelled.
            postToMembershipTableSql.Append(",0,0,0,");
            postToMembershipTableSql.Append(m_RenewalFee);
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(m_PaymentPlanID);
            postToMembershipTableSql.Append(",");
            postToMembershipTableSql.Append(m_TransactionID);
            postToMembershipTableSql.Append(")");

            if (CSUtilities.IssueNonQuery(postToMembershipTableSql.ToString()) == -1)
            {
                throw new Exception("Error inserting into Memberships table for Member ID " + m_MemberID);
            }
        }
        /// <summary>
        /// Inserts one GeneralLedger row for Quantity × AmountToPost, then reads the member's
        /// highest GeneralLedgerID back as this row's ID. On the first post of a transaction, while
        /// TransactionID is 0, it also creates the transaction ID and writes it into that row.
        /// Later posts reuse the existing ID, so several ledger rows can share one transaction.
        /// </summary>
        public void PostToLedger()
        {
            string currentDate = CSUtilities.GetDate(DateTime.Now).ToString();
            // Stored in m_TotalAmount as well; e.g. Quantity 2 and AmountToPost 2500 give 5000.
            m_TotalAmount = m_Quantity * m_AmountToPost;
           StringBuilder postToLedgerSql = new StringBuilder(300,500);
            
            postToLedgerSql.Remove(0, postToLedgerSql.Length);
            postToLedgerSql.Append("Insert INTO GeneralLedger (MemberID,SalesPersonID,TableToLinkTo,LinkedTableID,PaymentMethodID,Posted,DatePosted, DateSold, Amount, Quantity, TotalAmount, InvoiceID, ClubID,DepartmentID, StationID, TransactionID,SalesTypeID,Status) VALUES (");
            postToLedgerSql.Append(m_MemberID);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_SalesPersonID);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_TableToLinkTo);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_IdOfSale);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_PaymentMethod);
            // With IsPosted false, Posted and DatePosted are both written as 0. DateSold, appended
            // next, is always the current date.
            if (m_IsPosted)
            {
                postToLedgerSql.Append(",1,");
                postToLedgerSql.Append(currentDate);
            }
            else
            {
                postToLedgerSql.Append(",0,0");
            }
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(currentDate);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_AmountToPost);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_Quantity);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_TotalAmount);
            // Fixed values in column order: InvoiceID 0, ClubID 1, DepartmentID 0, StationID 1.
            // Status 0 follows SalesTypeID at the end.
            postToLedgerSql.Append(",0,");
            postToLedgerSql.Append("1");
            postToLedgerSql.Append(",0,");
            postToLedgerSql.Append("1");
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_TransactionID);
            postToLedgerSql.Append(",");
            postToLedgerSql.Append(m_TypeOfSale);
            postToLedgerSql.Append(",0)");
            if (CSUtilities.IssueNonQuery(postToLedgerSql.ToString()) == -1)
            {
                throw new Exception("Could not insert a new record into the General Ledger");
            }
            postToLedgerSql.Remove(0, postToLedgerSql.Length);
            postToLedgerSql.Append("Select MAX(GeneralLedgerID) as ID FROM GeneralLedger WHERE MemberID = ");
            postToLedgerSql.Append(m_MemberID);
            
            DataSet idDataset = CSUtilities.GetDataSet("GeneralLedger",postToLedgerSql.ToString());
            // When the lookup returns nothing, m_GeneralLedgerID keeps whatever value it held
            // before.
            if (idDataset != null && idDataset.Tables[0].Rows.Count != 0)
            {
                m_GeneralLedgerID = (int)idDataset.Tables[0].Rows[0]["ID"];
            }

            // Only the first ledger post after Init reaches this branch; afterwards
            // m_TransactionID is nonzero.
            if (m_TransactionID == 0)
            {
                SetTransactionID();
                postToLedgerSql.Remove(0, postToLedgerSql.Length);
                postToLedgerSql.Append("UPDATE GeneralLedger SET TransactionID = ");
                postToLedgerSql.Append(m_TransactionID);
                postToLedgerSql.Append(" WHERE GeneralLedgerID = ");
                postToLedgerSql.Append(m_GeneralLedgerID);
                CSUtilities.IssueNonQuery(postToLedgerSql.ToString());
            }
         }
        /// <summary>
        /// Inserts a TransactionID row with TransactionGroupID 0 tied to the current ledger ID, so
        /// m_GeneralLedgerID must already be set, as PostToLedger ensures. It then takes the
        /// highest TransactionID for that ledger ID. When nothing comes back the ID becomes 0, and
        /// PostToLedger writes that 0 into the ledger row.
        /// </summary>
        public void SetTransactionID()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("INSERT INTO TransactionID (TransactionGroupID,GeneralLedgerID) VALUES (");
            strSql.Append("0,");
            strSql.Append(m_GeneralLedgerID);
            strSql.Append(")");

            CSUtilities.IssueNonQuery(strSql.ToString());

            //now get ID
            strSql.Remove(0, strSql.Length);
            strSql.Append("Select MAX (TransactionID) as ID from TransactionID WHERE GeneralLedgerID = ");
            strSql.Append(m_GeneralLedgerID);
            DataSet data = CSUtilities.GetDataSet("ID", strSql.ToString());
            if (data != null && data.Tables[0].Rows.Count != 0)
            {
                m_TransactionID = (int)data.Tables[0].Rows[0]["ID"];

            }
            else
                m_TransactionID = 0;
        }

        /// <summary>
        /// Makes MembershipID the member's primary membership and zeroes CheckInStatus and
        /// Prospect. It then deletes the member's CheckinResults rows with status 2, 3, 4 or 5.
        /// Errors are shown in a message box and not rethrown, and a failed update means the delete
        /// never runs. MembershipID should already be set, e.g. by PostMembershipSale.
        /// </summary>
        public void PostPrimaryMembership()
        {
            try
            {
                StringBuilder strSql = new StringBuilder("Update Members SET PrimaryMembership = ",200);
                strSql.Append(m_MembershipID);
                strSql.Append(",CheckInStatus = 0,Prospect = 0 ");
                strSql.Append(" WHERE MemberID = ");
                strSql.Append(m_MemberID);

                if (CSUtilities.IssueNonQuery(strSql.ToString()) == -1)
                {
                    throw new Exception("Could not set Primary Membership");
                }
                StringBuilder chkSql = new StringBuilder("Delete from CheckinResults WHERE MemberID = ",200);
                chkSql.Append(m_MemberID);
                chkSql.Append(" AND CheckinStatusID IN (2,3,4,5)");
                if (CSUtilities.IssueNonQuery(chkSql.ToString()) == -1)
                {
                    throw new Exception("Could not set CheckIn Results");
                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show("An error occurred when posting the new primary membership"
                   + "\nError " + exp.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                
            }
        }
        /// <summary>
        /// Sets the member's DateJoined to today's integer date from CSUtilities.GetDate. A -1
        /// result throws before NewMember is set, so NewMember stays false on failure.
        /// </summary>
        public void InsertMemberSince()
        {
            string strDate = CSUtilities.GetDate(DateTime.Now).ToString();
            StringBuilder strSql = new StringBuilder("Update MemberDetails SET DateJoined = ",100);
            strSql.Append(strDate);
            strSql.Append(" WHERE MemberID = ");
            strSql.Append(m_MemberID);
            if (CSUtilities.IssueNonQuery(strSql.ToString()) == -1)
            {
                throw new Exception("Could not update datejoined in Member Details Table");
            }
            m_NewMember = true;


            
        }
        /// <summary>
        /// Writes one Sales row for Quantity × AmountToPost, using the ledger and transaction IDs
        /// left by PostToLedger, so it belongs after that call. The IssueNonQuery result is not
        /// checked.
        /// </summary>
        public void PostToSalesTable()
        {
            DateTime today = DateTime.Now;
            int date = CSUtilities.GetDate(today);
            m_TotalAmount = m_Quantity * m_AmountToPost;
            StringBuilder strSql = new StringBuilder(500);
            strSql.Append("INSERT INTO Sales (TableToLinkTo,LinkedTableID,Amount,GeneralLedgerID,TransactionID,DateSold,SalesTypeID) VALUES (");
            strSql.Append(m_TableToLinkTo);
            strSql.Append(",");
            strSql.Append(m_IdOfSale);
            strSql.Append(",");
            strSql.Append(m_TotalAmount);
            strSql.Append(",");
            strSql.Append(m_GeneralLedgerID);
            strSql.Append(",");
            strSql.Append(m_TransactionID);
            strSql.Append(",");
            strSql.Append(date);
            strSql.Append(",");
            strSql.Append(m_TypeOfSale);
            strSql.Append(")");

            CSUtilities.IssueNonQuery(strSql.ToString());
        }
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null is returned as null, and StringBuilder.Append of a null string
        /// appends nothing.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Accepts only an optional leading sign, digits, one decimal point and surrounding
        /// whitespace, parsed with invariant culture, and returns the decimal's invariant text. For
        /// example " -12.50 " yields "-12.50". Null, empty text, thousands separators and exponents
        /// all throw ArgumentException before any SQL is sent.
        /// </summary>
        private static string SqlNumber(string value)
        {
            decimal parsed;
            if (value == null || !decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out parsed))
            {
                throw new ArgumentException("Value is not a number: " + value);
            }
            return parsed.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Spreads the tenders over the sale total Quantity × AmountToPost in a fixed order:
        /// discount, coupon, gift certificate, on account, credit card, ACH, debit card, check,
        /// cash. Each tender above 0 has its full amount written to AmountTendered and the receipt,
        /// is capped at what is still owed, adds any excess to change, and posts the capped amount
        /// to TransactionPayments. Card, ACH and debit also write an EFT row. TransactionID must be
        /// set first, and the amount fields are changed in place.
        /// </summary>
        public void PostPaymentMethods()
        {
            _Receipt.MemberID = m_MemberID;
            _Receipt.TransactionID = m_TransactionID;

            // Example: a total of 3000 paid with coupon 500 and cash 4000. The coupon leaves 2500
            // owed; cash 4000 exceeds 2500, so 1500 goes to change and cash posts as 2500.
            // AmountTendered gets 500, 4000 and change 1500, TransactionPayments gets 500 and
            // 2500, and ChangeDue ends at 1500.
            int totalAmountToPost = m_Quantity * m_AmountToPost;
            int additionalChange = 0;
            bool hadZeroDollarPayment=false;
            // A zero total forces the cash block to run even with no cash, so a free sale still
            // gets cash tendered, payment and receipt rows, normally of 0.
            if(totalAmountToPost==0)
                hadZeroDollarPayment=true;
             StringBuilder strSql = new StringBuilder(250,500);
            if (m_DiscountAmount > 0)
            {
                // Payment method ID 11 is used for both the tendered and the payment row. Both
                // store the discount as a positive amount, while the receipt shows it negated.
                InsertIntoAmountTendered(11, m_DiscountAmount);
                _Receipt.LineType = 7;
                _Receipt.Description = "Discount";
                _Receipt.Amount = m_DiscountAmount * -1;
                _Receipt.Quantity = 1;
                _Receipt.TotalAmount = m_DiscountAmount * -1;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add param to additionalChange
                if (m_DiscountAmount >= totalAmountToPost)
                {
                    additionalChange += m_DiscountAmount - totalAmountToPost;
                    m_DiscountAmount = totalAmountToPost;
                }
              
                totalAmountToPost -= m_DiscountAmount;
                
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) Values (");
                strSql.Append(11);
                strSql.Append(",");
                strSql.Append(m_DiscountAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                // The same check number is written for every method, not only for checks.
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_CouponAmount > 0)
            {
                // Coupon uses method ID 6 and receipt line type 9, like the other tenders below
                // except change.
                InsertIntoAmountTendered(6, m_CouponAmount);
                _Receipt.LineType = 9;
                _Receipt.Description = "Coupon";
                _Receipt.Quantity = 1;
                _Receipt.Amount = m_CouponAmount;
                _Receipt.TotalAmount = m_CouponAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add param to additionalChange
                if (m_CouponAmount >= totalAmountToPost)
                {
                    additionalChange += m_CouponAmount - totalAmountToPost;
                    m_CouponAmount = totalAmountToPost;
                }
                
                totalAmountToPost -= m_CouponAmount;
                
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(6);
                strSql.Append(",");
                strSql.Append(m_CouponAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_GiftCertificateAmount > 0)
            {
                // Gift certificates use method ID 5.
                InsertIntoAmountTendered(5, m_GiftCertificateAmount);
                _Receipt.LineType = 9;
                _Receipt.Description = "Gift Certificate";
                _Receipt.Quantity = 1;
                _Receipt.Amount = m_GiftCertificateAmount;
                _Receipt.TotalAmount = m_GiftCertificateAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add param to additionalChange
                if (m_GiftCertificateAmount >= totalAmountToPost)
                {
                    additionalChange += m_GiftCertificateAmount - totalAmountToPost;
                    m_GiftCertificateAmount = totalAmountToPost;
                }
               
                totalAmountToPost -= m_GiftCertificateAmount;
               
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(5);
                strSql.Append(",");
                strSql.Append(m_GiftCertificateAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_OnAccountAmount > 0)
            {
                // On account uses method ID 4.
                InsertIntoAmountTendered(4, m_OnAccountAmount);
                // Negation happens after the AmountTendered insert, so that row keeps the positive
                // figure while the receipt, payment and EFT rows get the negative one. A negative
                // amount never exceeds what is owed, so refunds add nothing to change and instead
                // raise the remaining total.
                if (_IsRefund)
                    m_OnAccountAmount *= -1;
                _Receipt.LineType = 9;
                _Receipt.Quantity = 1;
                _Receipt.Description = "On Account";
                _Receipt.Amount = m_OnAccountAmount;
                _Receipt.TotalAmount = m_OnAccountAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add to write and amount

                if (m_OnAccountAmount >= totalAmountToPost)
                {
                    additionalChange += m_OnAccountAmount - totalAmountToPost;
                    m_OnAccountAmount = totalAmountToPost;
                }
                
                totalAmountToPost -= m_OnAccountAmount;
                
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(4);
                strSql.Append(",");
                strSql.Append(m_OnAccountAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_CreditCardAmount > 0)
            {
                // Credit card uses method ID 3.
                InsertIntoAmountTendered(3, m_CreditCardAmount);
                if (_IsRefund)
                    m_CreditCardAmount *= -1;
                _Receipt.LineType = 9;
                string type = "Credit Card ";
                // Numbers longer than five characters show the first digit mapped 3→AE, 4→VS,
                // 5→MC, 6→DC (other digits are kept as they are), then "XX" and the last four
                // characters. A number starting with 5 and ending 1234 gives "Credit Card
                // MCXX1234"; shorter or null numbers leave just "Credit Card ".
                if (m_CreditCardNumber != null && m_CreditCardNumber.Length >5)
                {
                    string firstDigit = m_CreditCardNumber.Substring(0, 1);
                    if (firstDigit.CompareTo("3") == 0)
                        firstDigit = "AE";
                    if (firstDigit.CompareTo("4") == 0)
                        firstDigit = "VS";
                    if (firstDigit.CompareTo("5") == 0)
                        firstDigit = "MC";
                    if (firstDigit.CompareTo("6") == 0)
                        firstDigit = "DC";
                    type = type + firstDigit + "XX" + m_CreditCardNumber.Substring(m_CreditCardNumber.Length - 4, 4);
                }
                _Receipt.Description = type;
                _Receipt.Quantity = 1;
                _Receipt.Amount = m_CreditCardAmount;
                _Receipt.TotalAmount = m_CreditCardAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add to write and amount
                if (m_CreditCardAmount > totalAmountToPost)
                {
                    additionalChange += m_CreditCardAmount - totalAmountToPost;
                    m_CreditCardAmount = totalAmountToPost;
                }
                totalAmountToPost -= m_CreditCardAmount;
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(3);
                strSql.Append(",");
                strSql.Append(m_CreditCardAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
                // Add to EFT Table if necessary
                strSql.Remove(0, strSql.Length);
                // With no EftTransactionsID a new EFTtransactions row is inserted; otherwise the
                // row with that EftID is overwritten with this payment's values. The Amount
                // written is the capped and, for refunds, negated figure.
                if (m_EftTransactionsID == 0)
                {
                    strSql.Append("INSERT INTO EFTtransactions (MemberID,TransactionID,TableToLinkTO,LinkedTableID,Approved,ApprovalNumber,TransactionNumber,Status,Amount) VALUES(");
                    strSql.Append(m_MemberID);
                    strSql.Append(",");
                    strSql.Append(m_TransactionID);
                    strSql.Append(",");
                    strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",");
                    strSql.Append(m_EftLinkedID);
                    strSql.Append(",");
                    if (m_EftApproved)
                    {
                        strSql.Append("1");
                    }
                    else
                    {
                        strSql.Append("0");
                    }
                    strSql.Append(",'");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("','");
                    // A null or empty transaction number is written as "0" and also stored back
                    // into the field.
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                    strSql.Append(EscapeSql(m_EftTransactionNumber));
                    strSql.Append("','");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',");
                    strSql.Append(m_CreditCardAmount);
                    strSql.Append(")");
                }
                else
                {
                        
                     strSql.Append("Update EftTransactions Set MemberID = ");
                     strSql.Append(m_MemberID);
                     strSql.Append(",TransactionID = ");
                     strSql.Append(m_TransactionID);
                    strSql.Append(",TableToLinkTo = ");
                     strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",LinkedTableID = ");
                     strSql.Append(m_EftLinkedID);
                     strSql.Append(",Approved = ");
                     if(m_EftApproved)
                     {
                         strSql.Append("1");
                     }
                     else
                     {
                         strSql.Append("0");
                     }
                    strSql.Append(",ApprovalNumber = '");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("',TransactionNumber = '");
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                     strSql.Append(EscapeSql(m_EftTransactionNumber));
                     strSql.Append("',Status = '");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',Amount = ");
                    strSql.Append(m_CreditCardAmount);
                    strSql.Append(" WHERE EftID = ");
                    strSql.Append(m_EftTransactionsID);

                        
                }
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            // ACH uses method ID 10 and the receipt text "EFT Payment". It follows the same EFT
            // insert-or-update rule as the card block.
            if (m_AchAmount > 0)
            {
                InsertIntoAmountTendered(10, m_AchAmount);
                if (_IsRefund)
                    m_AchAmount *= -1;
                _Receipt.LineType = 9;
                _Receipt.Quantity = 1;
                _Receipt.Description = "EFT Payment";
                _Receipt.Amount = m_AchAmount;
                _Receipt.TotalAmount = m_AchAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add to write and amount
                if (m_AchAmount > totalAmountToPost)
                {
                    additionalChange += m_AchAmount - totalAmountToPost;
                    m_AchAmount = totalAmountToPost;
                }
                totalAmountToPost -= m_AchAmount;
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(10);
                strSql.Append(",");
                strSql.Append(m_AchAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
                // Add to EFT Table if necessary
                strSql.Remove(0, strSql.Length);
                if (m_EftTransactionsID == 0)
                {
                    strSql.Append("INSERT INTO EFTtransactions (MemberID,TransactionID,TableToLinkTO,LinkedTableID,Approved,ApprovalNumber,TransactionNumber,Status,Amount) VALUES(");
                    strSql.Append(m_MemberID);
                    strSql.Append(",");
                    strSql.Append(m_TransactionID);
                    strSql.Append(",");
                    strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",");
                    strSql.Append(m_EftLinkedID);
                    strSql.Append(",");
                    if (m_EftApproved)
                    {
                        strSql.Append("1");
                    }
                    else
                    {
                        strSql.Append("0");
                    }
                    strSql.Append(",'");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("','");
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                    strSql.Append(EscapeSql(m_EftTransactionNumber));
                    strSql.Append("','");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',");
                    strSql.Append(m_AchAmount);
                    strSql.Append(")");
                }
                else
                {
                    strSql.Append("Update EftTransactions Set MemberID = ");
                    strSql.Append(m_MemberID);
                    strSql.Append(",TransactionID = ");
                    strSql.Append(m_TransactionID);
                    strSql.Append(",TableToLinkTo = ");
                    strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",LinkedTableID = ");
                    strSql.Append(m_EftLinkedID);
                    strSql.Append(",Approved = ");
                    if (m_EftApproved)
                    {
                        strSql.Append("1");
                    }
                    else
                    {
                        strSql.Append("0");
                    }
                    strSql.Append(",ApprovalNumber = '");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("',TransactionNumber = '");
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                    strSql.Append(EscapeSql(m_EftTransactionNumber));
                    strSql.Append("',Status = '");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',Amount = ");
                    strSql.Append(m_AchAmount);
                    strSql.Append(" WHERE EftID = ");
                    strSql.Append(m_EftTransactionsID);
                }
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_DebitCardAmount > 0)
            {
                // Debit card uses method ID 7, with the same EFT insert-or-update rule as the card
                // block.
                InsertIntoAmountTendered(7, m_DebitCardAmount);
                if (_IsRefund)
                    m_DebitCardAmount *= -1;
                _Receipt.LineType = 9;
                _Receipt.Quantity = 1;
                _Receipt.Description = "Debit Card";
                _Receipt.Amount = m_DebitCardAmount;
                _Receipt.TotalAmount = m_DebitCardAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add to write and amount
                if (m_DebitCardAmount > totalAmountToPost)
                {
                    additionalChange += m_DebitCardAmount - totalAmountToPost;
                    m_DebitCardAmount = totalAmountToPost;
                }
                totalAmountToPost -= m_DebitCardAmount;
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(7);
                strSql.Append(",");
                strSql.Append(m_DebitCardAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
                // Add to EFT Table if necessary
                strSql.Remove(0, strSql.Length);
                if (m_EftTransactionsID == 0)
                {
                    strSql.Append("INSERT INTO EFTtransactions (MemberID,TransactionID,TableToLinkTO,LinkedTableID,Approved,ApprovalNumber,TransactionNumber,Status,Amount) VALUES(");
                    strSql.Append(m_MemberID);
                    strSql.Append(",");
                    strSql.Append(m_TransactionID);
                    strSql.Append(",");
                    strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",");
                    strSql.Append(m_EftLinkedID);
                    strSql.Append(",");
                    if (m_EftApproved)
                    {
                        strSql.Append("1");
                    }
                    else
                    {
                        strSql.Append("0");
                    }
                    strSql.Append(",'");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("','");
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                    strSql.Append(EscapeSql(m_EftTransactionNumber));
                    strSql.Append("','");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',");
                    strSql.Append(m_DebitCardAmount);
                    strSql.Append(")");
                }
                else
                {

                    strSql.Append("Update EftTransactions Set MemberID = ");
                    strSql.Append(m_MemberID);
                    strSql.Append(",TransactionID = ");
                    strSql.Append(m_TransactionID);
                    strSql.Append(",TableToLinkTo = ");
                    strSql.Append(m_EftTableToLinkTo);
                    strSql.Append(",LinkedTableID = ");
                    strSql.Append(m_EftLinkedID);
                    strSql.Append(",Approved = ");
                    if (m_EftApproved)
                    {
                        strSql.Append("1");
                    }
                    else
                    {
                        strSql.Append("0");
                    }
                    strSql.Append(",ApprovalNumber = '");
                    strSql.Append(EscapeSql(m_EftApprovalNumber));
                    strSql.Append("',TransactionNumber = '");
                    if (m_EftTransactionNumber != null && m_EftTransactionNumber.Length > 0)
                    {
                    }
                    else
                    {
                        m_EftTransactionNumber = "0";
                    }
                    strSql.Append(EscapeSql(m_EftTransactionNumber));
                    strSql.Append("',Status = '");
                    strSql.Append(EscapeSql(m_EftStatus));
                    strSql.Append("',Amount = ");
                    strSql.Append(m_DebitCardAmount);
                    strSql.Append(" WHERE EftID = ");
                    strSql.Append(m_EftTransactionsID);
                }
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            if (m_CheckAmount > 0)
            {
                // Check uses method ID 2 and writes no EFT row.
                InsertIntoAmountTendered(2, m_CheckAmount);
                if (_IsRefund)
                    m_CheckAmount *= -1;
                _Receipt.LineType = 9;
                _Receipt.Description = "Check";
                _Receipt.Quantity = 1;
                _Receipt.Amount = m_CheckAmount;
                _Receipt.TotalAmount = m_CheckAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add to write and amount
                if (m_CheckAmount > totalAmountToPost)
                {
                    additionalChange += m_CheckAmount - totalAmountToPost;
                    m_CheckAmount = totalAmountToPost;
                }
               
                totalAmountToPost -= m_CheckAmount;
                
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(2);
                strSql.Append(",");
                strSql.Append(m_CheckAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            // Uses the non-short-circuit |, so both operands are evaluated. A positive cash amount
            // or a zero sale total enters the block, and cash uses method ID 1.
            if (m_CashAmount > 0 | hadZeroDollarPayment)
            {
                InsertIntoAmountTendered(1, m_CashAmount);
                if (_IsRefund)
                    m_CashAmount *= -1;
                _Receipt.LineType = 9;
                _Receipt.Description = "Cash";
                _Receipt.Quantity = 1;
                _Receipt.Amount = m_CashAmount;
                _Receipt.TotalAmount = m_CashAmount;
                _Receipt.InsertIntoReceiptsTable();
                //if the payment is greater than the total, add param to additionalChange
                if (m_CashAmount > totalAmountToPost)
                {
                    additionalChange += m_CashAmount - totalAmountToPost;
                    m_CashAmount = totalAmountToPost;
                }
                
                totalAmountToPost -= m_CashAmount;
                
                strSql.Remove(0, strSql.Length);
                strSql.Append("INSERT INTO TransactionPayments (PaymentMethodID,PaymentAmount,TransactionID,CheckNumber) VALUES (");
                strSql.Append(1);
                strSql.Append(",");
                strSql.Append(m_CashAmount);
                strSql.Append(",");
                strSql.Append(m_TransactionID);
                strSql.Append(",'");
                strSql.Append(EscapeSql(m_CheckNumber));
                strSql.Append("')");
                CSUtilities.IssueNonQuery(strSql.ToString());
            }
            // additionalChange only grows by non-negative amounts, so this condition always holds.
            // A Change Due row (method ID 12, receipt line type 10) is written even when the
            // change is 0.
            m_ChangeDue = additionalChange;
            if (additionalChange >= 0)
            {
                InsertIntoAmountTendered(12, additionalChange);
                _Receipt.LineType = 10;
                _Receipt.Quantity = 1;
                _Receipt.Description = "Change Due";
                _Receipt.Amount = additionalChange;
                _Receipt.TotalAmount = additionalChange;
                _Receipt.InsertIntoReceiptsTable();
            }
          }
        /// <summary>
        /// Records one tendered amount under the current TransactionID with the given method ID;
        /// the IssueNonQuery result is not checked.
        /// </summary>
        private void InsertIntoAmountTendered(int paymentMethod, int amount)
        {
            StringBuilder newSql = new StringBuilder();
            newSql.Append("INSERT INTO  AmountTendered(TransactionID,PaymentMethodID,PaymentAmount) VALUES (");
            newSql.Append(m_TransactionID);
            newSql.Append(",");
            newSql.Append(paymentMethod);
            newSql.Append(",");
            newSql.Append(amount);
            newSql.Append(")");
            CSUtilities.IssueNonQuery(newSql.ToString());
        }
        /// <summary>
        /// Adds to TaxAmount rather than replacing it. The plan's TaxRateID and TaxInitiationFee
        /// are read first, and with no plan row or a rate ID of 0 nothing changes. The base is
        /// FirstPayment, plus InitiationFee when the flag is nonzero, and the tax is (rate × base +
        /// 49000) / 100000 rounded by Convert.ToInt32.
        /// </summary>
        public void CalculateTaxOnMembershipSale(int PlanID) //this calculates total tax amount
        {
            int totalInitiationFee = m_FirstPayment;
            int includeInitiationFee = 0;
            int taxRateID = 0;
            StringBuilder strSql = new StringBuilder(150,350);
            strSql.Append("Select TaxRateID,TaxInitiationFee FROM MembershipPlan WHERE PlanID = ");
            strSql.Append(PlanID);
            DataSet data = CSUtilities.GetDataSet("taxRate", strSql.ToString());
            if (data != null && data.Tables[0].Rows.Count > 0)
            {
                taxRateID = (int)data.Tables[0].Rows[0][0];
                // Convert.ToInt32 accepts the flag whether the column comes back as an integer or
                // a boolean type.
                includeInitiationFee = Convert.ToInt32(data.Tables[0].Rows[0][1]);
            }
            if (taxRateID > 0)
            {
                strSql.Remove(0, strSql.Length);
                strSql.Append("Select TaxRate FROM TaxRates WHERE TaxRateID = ");
                strSql.Append(taxRateID);
                data = CSUtilities.GetDataSet("taxRate", strSql.ToString());
                if (data != null && data.Tables[0].Rows.Count > 0)
                {
                    if (includeInitiationFee != 0)
                    {
                        totalInitiationFee += m_InitiationFee;
                    }
                    // The (int) cast unboxes, so TaxRate must come back as a 32-bit integer
                    // column. Widening it to Int64 keeps rate × base from overflowing before the
                    // conversion to double.
                    Int64 taxRate = (int)data.Tables[0].Rows[0][0];
                    // E.g. rate 7000 and base 10000: 70,000,000 + 49,000 = 70,049,000, / 100000 =
                    // 700.49, rounded to 700. With a raw quotient of 700.02, adding 0.49 gives
                    // 700.51, which rounds to 701, so fractions above 0.01 round up.
                    double totalAmountDue = taxRate * totalInitiationFee;
                    totalAmountDue += 49000;
                    totalAmountDue /= 100000;
                    try
                    {
                        // Convert.ToInt32 rounds to nearest with halves to even, and throws
                        // OverflowException when the value is outside the int range, which sends
                        // control to the catch.
                        m_TaxAmount += Convert.ToInt32(totalAmountDue);
                    }
                    catch
                    {
                        m_TaxAmount += (int)(taxRate * totalInitiationFee + 50000) / 100000;
                    }
                }
            }
        }
        /// <summary>
        /// Writes one receivable installment tied to the current ledger and transaction IDs, so it
        /// belongs after PostToLedger. payment and dueDate must be numeric text, or SqlNumber
        /// throws before the insert. InvoiceID is written as 0, LifeTime as 1 and Tax as 0.
        /// </summary>
        public void PostToAccountReceivable(string payment, string dueDate)
        {
            StringBuilder strSql = new StringBuilder("INSERT INTO AccountsReceivable (MemberID,GeneralLedgerID,TransactionID,Amount,DueDate,PaymentMethodID,InvoiceID,LifeTime,SalesTypeID,TableToLinkTo,LinkedTableID,Tax) VALUES(",500);
            strSql.Append(m_MemberID);
            strSql.Append(",");
            strSql.Append(m_GeneralLedgerID);
            strSql.Append(",");
            strSql.Append(m_TransactionID);
            strSql.Append(",");
            strSql.Append(SqlNumber(payment));
            strSql.Append(",");
            strSql.Append(SqlNumber(dueDate));
            strSql.Append(",");
            strSql.Append(m_PaymentMethod);
            strSql.Append(",0,1,");
            strSql.Append(m_TypeOfSale);
            strSql.Append(",");
            strSql.Append(m_TableToLinkTo);
            strSql.Append(",");
            strSql.Append(m_IdOfSale);
            strSql.Append(",0)");
            CSUtilities.IssueNonQuery(strSql.ToString());
        }
        /// <summary>
        /// Replaces TaxAmount, unlike CalculateTaxOnMembershipSale, which adds to it. A taxRateID
        /// of 0 or less, or no matching TaxRates row, leaves TaxAmount unchanged. Otherwise it uses
        /// the same (rate × amount + 49000) / 100000 rounding.
        /// </summary>
        public void CalculateTaxOnSale(int amount, int taxRateID) //this calculates total tax amount
        {
            
            StringBuilder strSql = new StringBuilder(150,350);
            
            if (taxRateID > 0)
            {
                strSql.Remove(0, strSql.Length);
                strSql.Append("Select TaxRate FROM TaxRates WHERE TaxRateID = ");
                strSql.Append(taxRateID);
                DataSet data = CSUtilities.GetDataSet("taxRate", strSql.ToString());
                if (data != null && data.Tables[0].Rows.Count > 0)
                {
                    Int64 taxRate = (int)data.Tables[0].Rows[0][0];
                    double totalAmountDue = taxRate * amount;
                    totalAmountDue += 49000;
                    totalAmountDue /= 100000;
                    try
                    {
                        m_TaxAmount = Convert.ToInt32(totalAmountDue);
                    }
                    catch 
                    {
                        m_TaxAmount = (int)(taxRate * amount + 49000)/100000;
                    }

                   
                }
            }
        }
        /// <summary>
        /// Inserts the TransactionsDetails header for the current transaction, with DepartmentID
        /// and WorkStationID both 1. It then reads back the highest details ID for today's date and
        /// this member into m_TransactionDetailsID, which stays 0 when no row is found.
        /// </summary>
        private void PostToTransactionDetails()
        {
            try
            {
                // The shared instance is this object, since GetInstance is the only creator. The
                // refresh stamps the header with the time of posting rather than the time the
                // instance was created.
                m_SalesTransactionInstance.m_DateOfTransaction = CSUtilities.GetDate(DateTime.Now);
                m_SalesTransactionInstance.m_TimeOfTransaction = CSUtilities.GetTime(DateTime.Now);
            }
            catch (Exception)
            {
            }

            StringBuilder newSql = new StringBuilder(250,500);
            newSql.Append("INSERT INTO TransactionsDetails (TransactionID,DateOfTransaction,TimeOfTransaction,SalesPersonID,DepartmentID,WorkStationID,TableToLinkTo,LinkedTableID,MemberID) VALUES(");
            newSql.Append(m_TransactionID + ",");
            newSql.Append(m_DateOfTransaction + ",");
            newSql.Append(m_TimeOfTransaction + ",");
            newSql.Append(m_SalesPersonID + ",");
            newSql.Append("1,");
            newSql.Append("1,");
            newSql.Append(m_TableToLinkTo + ",");
            newSql.Append(m_IdOfSale + ",");
            newSql.Append(m_MemberID + ")");

            CSUtilities.IssueNonQuery(newSql.ToString());

            ///now get back the transactionsid from this query for future use inside this object

            StringBuilder gsql = new StringBuilder("SELECT MAX(transactionsDetailsID) FROM TransactionsDetails WHERE DateOfTransaction = ");
            gsql.Append(m_DateOfTransaction);
            gsql.Append(" AND MemberID = ");
            gsql.Append(m_MemberID);

            DataSet data = CSUtilities.GetDataSet("details", gsql.ToString());
            if (data != null &&
                data.Tables[0].Rows.Count > 0)
            {
                m_TransactionDetailsID = (int)data.Tables[0].Rows[0][0];
            }
        }
        /// <summary>
        /// Writes one item line for the current transaction. The first call after Init creates the
        /// details header because m_TransactionDetailsID is 0, and later calls reuse it, so all
        /// items of one transaction share a header. TotalAmount is AmountOfThisItem ×
        /// QuantityOfThisItem, e.g. 1250 × 2 = 2500.
        /// </summary>
        public void PostTransaction()
        {
            string itemDesc = m_ItemDescription.Replace("'", "''");
            if (m_TransactionDetailsID == 0)
            {
                PostToTransactionDetails();
            }
            m_TotalAmountOfThisItem = m_AmountOfThisItem * m_QuantityOfThisItem;
            StringBuilder newSql = new StringBuilder(250,500);
            newSql.Append("INSERT INTO Transactions (TransactionID,TransactionDetailsID,Description,Amount,Quantity,TotalAmount) VALUES(");
            newSql.Append(m_TransactionID + ",");
            newSql.Append(m_TransactionDetailsID + ",");
            newSql.Append("'" + itemDesc + "',");
            newSql.Append(m_AmountOfThisItem + ",");
            newSql.Append(m_QuantityOfThisItem + ",");
            newSql.Append(m_TotalAmountOfThisItem + ")");

            CSUtilities.IssueNonQuery(newSql.ToString());
        }
        /// <summary>
        /// Private so that GetInstance is the only way to obtain the object.
        /// </summary>
        private SalesTransaction()
        {
        }
        #region Instance Variables
        /// <summary>
        /// The single shared instance, created lazily by GetInstance.
        /// </summary>
        private static SalesTransaction m_SalesTransactionInstance = null;
        /// <summary>
        /// Unnamed mutex, so it guards instance creation only among threads of this process.
        /// </summary>
        private static System.Threading.Mutex m_Mutex = new System.Threading.Mutex(false);

        /// <summary>
        /// Receipt writer created once in GetInstance and shared across transactions.
        /// PostPaymentMethods gives it MemberID and TransactionID and writes one line per tender
        /// plus the change line.
        /// </summary>
        private ElreRia.CSReceipt _Receipt;
        private int m_PaymentMethod = 0;
        /// <summary>
        /// Integer date and time from CSUtilities.GetDate and GetTime, set at creation and
        /// refreshed by each TransactionsDetails insert.
        /// </summary>
        private int m_DateOfTransaction;
        private int m_TimeOfTransaction;
        private int m_SalesPersonID;
        private int m_MemberID;
        private int m_TableToLinkTo = 0;
        private int m_TypeOfSale;
        private int m_IdOfSale;
        private int m_GeneralLedgerID = 0;
        private int m_TransactionID = 0;
        private int m_PaymentPlanID = 0;
        private string m_ItemDescription;
        private int m_InitiationFee=0;
        private int m_FirstPayment=0;
        /// <summary>
        /// Starts at 0 until Init sets 1, so totals computed before Init are 0.
        /// </summary>
        private int m_Quantity = 0;
        private int m_NumberOfVisits = 0;
        private int m_AmountOwed;
        private int m_AmountToPost;
        /// <summary>
        /// Derived as Quantity × AmountToPost by PostToLedger and PostToSalesTable just before each
        /// insert.
        /// </summary>
        private int m_TotalAmount;
        private int m_ExpirationDateInt;
        private bool m_IsPosted;
        private int m_SoldDate;
        private int m_ProrateFirstPayment=0;
        private int m_TransactionDetailsID = 0;
        private int m_AmountOfThisItem = 0;
        private int m_QuantityOfThisItem = 0;
        /// <summary>
        /// Derived in PostTransaction as the item's amount times its quantity.
        /// </summary>
        private int m_TotalAmountOfThisItem = 0;
        private int m_CashAmount = 0;
        private int m_CheckAmount = 0;
        private int m_CreditCardAmount = 0;
        private int m_DebitCardAmount=0;
        private int m_AchAmount=0;
        private int m_OnAccountAmount = 0;
        private int m_TaxAmount = 0;
        private int m_GiftCertificateAmount = 0;
        private int m_CouponAmount = 0;
        private int m_DiscountAmount = 0;
        private int m_ChangeDue = 0;
        private int m_EftTableToLinkTo = 0;
        private int m_EftLinkedID = 0;
        private int m_EftTransactionsID = 0;
        private bool m_EftApproved = false; 
        private string m_EftApprovalNumber = "0";
        private string m_EftTransactionNumber = "0";
        private string m_EftStatus = "0";
        private string m_RawSwipe = "testing";
        private string m_ZipCode = "0";
        private string m_Address = "12 Main Street";
        private string m_CardCode = "cvv";
        private string m_CheckNumber = "0";
        private string m_CreditCardNumber = "";
        private bool _UsingCreditCardOnFile=false;
        private bool _IsRefund = false;
        private int m_MembershipID = 0;
        private bool m_NewMember = false;
        private int m_RenewalFee = 0;
        public const int MEMBERHIP_SALE =1;
        public const int INITIATION_FEE=2;
        public const int GUEST_PASSES=3;
        public const int INVENTORY_ITEM=4;
        public const int SERVICES=5;
        public const int CLASSES=6;
        public const int CREDIT=7;
        public const int REFUND=8;
        public const int INVOICE_PAYMENT=9;
        public const int DISCOUNT=10;
        public const int RENEWAL_FEE=11;
        public const int CANCELLED = 12;
        public const int FEE= 13;
        public const int SALES_TAX = 14;
        public const int RENTAL = 15;
        public const int REVERSE_PAYMENT = 16;
#endregion
   }
}
