/*
 * Reads a pre-population element into a type (field when absent), an object name and the list of
 * property names it uses, which are taken from the element itself for fields or from its column
 * descendants for tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Utility;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal class PrePopFromSource
    {
        public PrePopFromSourceType Type { get; private set; }
        public string Object { get; private set; }
        public IList<string> Properties { get; private set; }

        public PrePopFromSource(XElement prePopNode)
        {
            Type = AttrUtility.GetValueOrDefault(prePopNode, "type", PrePopFromSourceType.field);
            Object = AttrUtility.GetValueOrDefault(prePopNode, "object");
            // GetProperties switches on Type, so Type must be assigned before this call.
            Properties = GetProperties(prePopNode);
        }
        
        private IList<string> GetProperties(XElement prePopNode)
        {
            List<string> result = null;
            switch (Type)
            {
                case PrePopFromSourceType.field:
                    // A field yields a one-item list holding its "property" attribute, or whatever
                    // GetValueOrDefault returns when that attribute is absent.
                    result = new List<string>() { AttrUtility.GetValueOrDefault(prePopNode, "property") };
                    break;
                case PrePopFromSourceType.table:
                    // A table collects the property of every descendant column that has one, in
                    // document order; columns without one are skipped, and a table with none gives
                    // an empty list.
                    result = prePopNode.Descendants("column")
                        .Where(n => n.Attribute("property") != null)
                        .Select(n => n.Attribute("property").Value)
                        .ToList();
                    break;
                default:
                    // Any other type value stops construction with an exception.
                    throw new Exception("Unknown prepopulation file type");
            }
            return result;
        }
    }
}
