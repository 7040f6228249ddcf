using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Parameters.Build;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;


namespace LORVARA.Gateway.ProtocolVerification.Utility
{
    /// <summary>
    /// In every overload the default is used only when the attribute is absent. A present
    /// attribute, even an empty one, is always converted, so an empty or misspelt value never falls
    /// back to the default.
    /// </summary>
    internal static class AttrUtility
    {
        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <returns></returns>
        public static string GetValueOrDefault(this XElement node, string attributeName)
        {
            // Returns null rather than an empty string when the attribute is missing, so callers
            // can tell the two apart.
            return node.Attribute(attributeName) == null ? null : node.Attribute(attributeName).Value;
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static string GetValueOrDefault(this XElement node, string attributeName, string defaultValue)
        {
            // A missing attribute gives defaultValue, which may itself be null.
            return node.Attribute(attributeName) == null ? defaultValue : node.Attribute(attributeName).Value;
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
        /// <returns></returns>
        public static bool GetValueOrDefault(this XElement node, string attributeName, bool defaultValue)
        {
            // Only a value equal to "true" after lower-casing gives true, so "TRUE" and "True"
            // count. "yes", "1" or an empty value give false, even when defaultValue is true.
            // ToLower follows the current culture.
            return node.Attribute(attributeName) == null ? defaultValue : node.Attribute(attributeName).Value.ToLower().Equals("true");
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static BuildMessageItemType GetValueOrDefault(this XElement node, string attributeName, BuildMessageItemType defaultVaue)
        {
            // Enum.Parse is case-sensitive. It throws ArgumentException for an empty value or an
            // unknown name, and accepts a numeric string such as "7" even when no member has that
            // value. The overloads below follow the same rule.
            return node.Attribute(attributeName) == null ? defaultVaue : (BuildMessageItemType)BuildMessageItemType.Parse(typeof(BuildMessageItemType), node.Attribute(attributeName).Value);
        }




        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static BuildMessageItemAltId GetValueOrDefault(this XElement node, string attributeName, BuildMessageItemAltId defaultVaue)
        {
            return node.Attribute(attributeName) == null ? defaultVaue : (BuildMessageItemAltId)BuildMessageItemAltId.Parse(typeof(BuildMessageItemAltId), node.Attribute(attributeName).Value);
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static PrePopFromSourceType GetValueOrDefault(this XElement node, string attributeName, PrePopFromSourceType defaultVaue)
        {
            return node.Attribute(attributeName) == null ? defaultVaue : (PrePopFromSourceType)PrePopFromSourceType.Parse(typeof(PrePopFromSourceType), node.Attribute(attributeName).Value);
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static ResultType GetValueOrDefault(this XElement node, string attributeName, ResultType defaultVaue)
        {
            return node.Attribute(attributeName) == null ? defaultVaue : (ResultType)ResultType.Parse(typeof(ResultType), node.Attribute(attributeName).Value);
        }


        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static DescendantCheck GetValueOrDefault(this XElement node, string attributeName, DescendantCheck defaultVaue)
        {
            return node.Attribute(attributeName) == null ? defaultVaue : (DescendantCheck)DescendantCheck.Parse(typeof(DescendantCheck), node.Attribute(attributeName).Value);
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="attributeName">Name of the attribute.</param>
        /// <param name="defaultVaue">The default vaue.</param>
        /// <returns></returns>
        public static CheckType GetValueOrDefault(this XElement node, string attributeName, CheckType defaultVaue)
        {
            return node.Attribute(attributeName) == null ? defaultVaue : (CheckType)CheckType.Parse(typeof(CheckType), node.Attribute(attributeName).Value);
        }

    }
}
