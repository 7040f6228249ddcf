using System.Text.RegularExpressions;

using LORVARA.Gateway.SharedLogic.Constants;

namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{
    internal class XsltSchemeMatch
    {
        /// <summary>
        /// Returns true if and only if the regex matches the scheme
        /// Example filter: <xsl:when test="lorvara:scheme-match(&quot;urn:.+$&quot;, @value)">...
        /// </summary>
        /// <param name="actualScheme">The actual scheme string</param>
        /// <param name="filterScheme">The regex to use</param>
        /// <returns>True if regex matches actualScheme, false otherwise</returns>
        public static bool SchemeMatch(string actualScheme, string filterScheme)
        {
            // Input comes first and pattern second, the reverse of RegexMatch. A pattern without
            // "^" matches anywhere in the scheme.
            return Regex.IsMatch(actualScheme, filterScheme);
        }
    }
}
