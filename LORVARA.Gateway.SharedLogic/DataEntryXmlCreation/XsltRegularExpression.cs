using System.Text.RegularExpressions;

using LORVARA.Gateway.SharedLogic.Constants;

namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{
    internal class XsltRegularExpression
    {
        /// <summary>
        /// Returns true if and only if the regex matches the value
        /// Example filter: <xsl:when test="lorvara:regex-match(&quot;urn:.+$&quot;, @value)">...
        /// </summary>
        /// <param name="filterValue">The regex to use</param>
        /// <param name="actualValue">The actual value string</param>
        /// <returns>True if regex matches actualValue, false otherwise</returns>
        public static bool RegexMatch(string filterValue, string actualValue)
        {
            // Pattern comes first, input second. IsMatch finds a match anywhere, so "urn:.+$" also
            // accepts "xurn:a" unless the pattern starts with "^".
            return Regex.IsMatch(actualValue, filterValue);
        }
    }
}
