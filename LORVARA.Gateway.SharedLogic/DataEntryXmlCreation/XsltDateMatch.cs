using System;

using LORVARA.Gateway.SharedLogic.Constants;

namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{

    internal class XsltDateMatch
    {
        /// <summary>
        /// Determines whether the given date is within a certain number of days from the current date.
        /// Example filter:
        ///           <xsl:when test="lorvara:date-match('60', ../../date)">
        /// </summary>
        /// <param name="days">Number of days from current date to compare date to</param>
        /// <param name="date">Date to compare to current date</param>
        /// <returns>True if the date lies no more than the given number of days before the current date</returns>
        public static bool DateMatch(string days, string date)
        {
            bool result = false;
            // An empty date always gives false without parsing. A null date throws rather than
            // returning false.
            if (date.Length > 0)
            {
                // Measured from midnight today with current-culture parsing. Future dates give
                // negative spans and so always match; for example, 9 days ago matches when days is
                // "9".
                var timeSpan = DateTime.Now.Date - DateTime.Parse(date);

                result = timeSpan.TotalDays <= Convert.ToInt32(days);
            }

            return result;
        }
    }
}
