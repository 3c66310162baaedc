/*
 * Turns a date string into a DateTime and a YYYYMMDD string, accepting either slashed
 * month/day/year text or eight compact digits. VerifyDate alone changes state and sets the error
 * text, the date string and the parsed date, which callers read afterwards through the three
 * properties. The error text is cleared at the start of each call, so it reflects only the latest
 * call.
 */
using System;

namespace DriverLicenseImport
{
    public class VerifyData
    {
        /// <summary>
        /// Assigned only when a call succeeds, so after a failure it still holds the previous date.
        /// </summary>
        private DateTime _TestDate;
        public VerifyData()
        {
        }
        private string errorString = "";
        public string ErrorString
        {
            get
            {
                return errorString;
            }
        }
        /// <summary>
        /// Holds YYYYMMDD after a success, but after a failure keeps the value taken from the
        /// current date at the start of the call.
        /// </summary>
        private string thisDate = "";
        public string DateString
        {
            get
            {
                return thisDate;
            }
        }

        public DateTime TestDate
        {
            get
            {
                return _TestDate;
            }
        }
        public bool VerifyDate (string date)
        {
            thisDate = CSUtilities.GetDate(DateTime.Now).ToString();
            errorString = "";
            int yearInt;
            int monthInt;
            int dayInt; 
            if (date == null || date.Length == 0)
            {
                errorString = "Dates must be in MM/DD/YYYY format";
                return false;
            }
            else
            {
                string year = "";
                string month = "";
                string day = "";
                int j=0;
                // With no slash after the first character the input is treated as compact digits,
                // and a leading slash also lands here.
                if(date.IndexOf('/') <= 0)
                {
                    if (date.Length < 8)
                    {
                        errorString = "Dates must be in MM/DD/YYYY format";
                        return false;
                    }

                    string number = date.Substring(0, 2);
                    // Unparsable leading digits keep the default of 12 and fall to the MMDDYYYY
                    // layout. Above 12 the digits cannot be a month, so "20240315" reads as year
                    // 2024, month 03, day 15, while "03152024" reads as month 03, day 15, year
                    // 2024.
                    int thisValue = 12;
                    try { thisValue = Convert.ToInt32(number); }
                    catch (Exception) { }
                    if (thisValue > 12)
                    {
                        year = date.Substring(0, 4);
                        month = date.Substring(4, 2);
                        day = date.Substring(6, 2);
                    }
                    else
                    {
                        year = date.Substring(4, 4);
                        month = date.Substring(0, 2);
                        day = date.Substring(2, 2);
                    }
                }
                else
                {
                    // j counts the slashes seen so far, and everything after the second slash goes
                    // into the year.
                    for (int i = 0; i < date.Length; i++)
                    {
                        char c = date[i];
                        if (c.Equals('/'))
                        {
                            j++;
                            continue;
                        }
                        if (c.Equals(' ')) continue;
                        if (j == 0)//month
                        {
                            month += c.ToString();
                        }
                        else
                            if (j == 1)//day
                            {
                                day += c.ToString();
                            }
                            else//year
                            {
                                year += c.ToString();
                            }
                    }
                    // Only the month is reduced to digits, so stray characters in the day or year
                    // make the conversions below fail.
                    string m = month;
                    month = "";
                    for (int i = 0; i < m.Length; i++)
                    {
                        char c = m[i];
                        if (Char.IsDigit(c))
                        {
                            month += c.ToString();
                        }
                    }
                }
                try
                {
                    yearInt = Convert.ToInt32(year);
                    // Two-digit years pivot at 6, so "98" becomes 1998 and "05" becomes 2005.
                    if (yearInt < 100 && yearInt > 6)
                    {
                        yearInt = yearInt + 1900;
                        year = "19" + year;
                    }
                    if (yearInt < 100 && yearInt <= 6)
                    {
                        yearInt = yearInt + 2000;
                        year = "20" + year;
                    }
                    monthInt = Convert.ToInt32(month);
                    dayInt = Convert.ToInt32(day);
                    // The constructor rejects impossible dates such as 02/30/2024, which are
                    // reported through the catch.
                    _TestDate = new DateTime(yearInt, monthInt, dayInt);
                }
                catch(Exception e)
                {
                    errorString = e.Message;
                    errorString += " Dates must be in MM/DD/YYYY format";
                    return false;
                }
                // Padding makes "3/4/05" come out as "20050304".
                if (month.Length == 1) month = "0" + month;
                if (day.Length == 1) day = "0" + day;
                thisDate = year + month + day;
                return true;
            }
        }
    }
}
