-- The club's tables for PostgreSQL, with the columns that the code names.
-- Dates are YYYYMMDD, times HHMMSS and amounts cents, all integer.
CREATE TABLE AccountsReceivable (AccountsReceivableID serial PRIMARY KEY, MemberID integer, GeneralLedgerID integer, TransactionID integer, Amount integer, DueDate integer, PaymentMethodID integer, InvoiceID integer, LifeTime integer, SalesTypeID integer, TableToLinkTo integer, LinkedTableID integer, Tax integer, PaymentOptionsID integer DEFAULT 0);
CREATE TABLE PaymentOptions (PaymentOptionsID integer PRIMARY KEY, RecurringFrequency varchar(1));
CREATE TABLE MembershipPlan (PlanID integer PRIMARY KEY, Name varchar(100), Duration varchar(1), TaxRateID integer, TaxInitiationFee integer);
CREATE TABLE Members (MemberID integer PRIMARY KEY, CardNumber varchar(50), deleted integer, LastName varchar(100), FirstName varchar(100), PrimaryMembership integer, CheckInStatus integer, Prospect integer);
CREATE TABLE MemberDetails (MemberID integer PRIMARY KEY, ResponsibleMemberID integer, DateJoined integer);
CREATE TABLE Memberships (MembershipID serial PRIMARY KEY, PlanID integer, MemberID integer, JoinDate integer, ActivateDate integer, ExpirationDate integer, SalesPersonID integer, ContractID integer, VisitsRemaining integer, GuestRemaining integer, Cancelled integer, DateCancelled integer, RenewalFee integer, PaymentPlanID integer, TransactionID integer);
CREATE TABLE GeneralLedger (GeneralLedgerID serial PRIMARY KEY, MemberID integer, SalesPersonID integer, TableToLinkTo integer, LinkedTableID integer, PaymentMethodID integer, Posted integer, DatePosted integer, DateSold integer, Amount integer, Quantity integer, TotalAmount integer, InvoiceID integer, ClubID integer, DepartmentID integer, StationID integer, TransactionID integer, SalesTypeID integer, Status integer);
CREATE TABLE TransactionID (TransactionID serial PRIMARY KEY, TransactionGroupID integer, GeneralLedgerID integer);
CREATE TABLE TransactionPayments (PaymentMethodID integer, PaymentAmount integer, TransactionID integer, CheckNumber varchar(50));
CREATE TABLE AmountTendered (TransactionID integer, PaymentMethodID integer, PaymentAmount integer);
CREATE TABLE EFTtransactions (EftID serial PRIMARY KEY, MemberID integer, TransactionID integer, TableToLinkTo integer, LinkedTableID integer, Approved integer, ApprovalNumber varchar(50), TransactionNumber varchar(50), Status varchar(50), Amount integer);
CREATE TABLE Receipt (MemberID integer, TransactionID integer, LineType integer, Description varchar(200), Amount integer, Qty integer, TotalAmount integer);
CREATE TABLE Sales (TableToLinkTo integer, LinkedTableID integer, Amount integer, GeneralLedgerID integer, TransactionID integer, DateSold integer, SalesTypeID integer);
CREATE TABLE TransactionsDetails (transactionsDetailsID serial PRIMARY KEY, TransactionID integer, DateOfTransaction integer, TimeOfTransaction integer, SalesPersonID integer, DepartmentID integer, WorkStationID integer, TableToLinkTo integer, LinkedTableID integer, MemberID integer);
CREATE TABLE Transactions (TransactionID integer, TransactionDetailsID integer, Description varchar(200), Amount integer, Quantity integer, TotalAmount integer);
CREATE TABLE TaxRates (TaxRateID integer PRIMARY KEY, TaxRate integer);
CREATE TABLE CheckinResults (MemberID integer, CheckinStatusID integer);
CREATE TABLE CustomMemberCard (PlanID integer, MemberCardName varchar(200));

-- T-SQL's LEN, called by CSUtilities.GetHighestCardNumber.
CREATE FUNCTION len(text) RETURNS integer AS 'SELECT length($1)' LANGUAGE SQL IMMUTABLE;
