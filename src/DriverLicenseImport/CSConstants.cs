namespace DriverLicenseImport
{
    /// <summary>
    /// The digit that each letter of a stored card number stands for, read by
    /// CSUtilities.DecryptCreditCardNumber.
    /// </summary>
    public class CSConstants
    {
        public const int CreditCardQ = 0;
        public const int CreditCardL = 1;
        public const int CreditCardZ = 2;
        public const int CreditCardB = 3;
        public const int CreditCardA = 4;
        public const int CreditCardD = 5;
        public const int CreditCardR = 6;
        public const int CreditCardJ = 7;
        public const int CreditCardN = 8;
        public const int CreditCardP = 9;
    }
}
