/*
 * Holds the id read from a build action XML element, plus the schema type mapper whose Id equals
 * it, resolved once when the object is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Utility;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal class Action
    {
        public string Id { get; private set; }
        public bool IsIdRowToInfoValue
        {
            get
            {
                // Only the exact, case-sensitive id "RowInfoToValue" sets this flag.
                return !string.IsNullOrWhiteSpace(Id) && Id.Equals("RowInfoToValue");
            }
        }
        public SchemaTypeMapper SchemaTypeMapper { get; set; }

        public Action(XElement actionNode, IEnumerable<SchemaTypeMapper> schemaTypeMappers)
        {
            Id = AttrUtility.GetValueOrDefault(actionNode, "id");
            // Takes the first mapper with an equal id; if none matches, this is null.
            SchemaTypeMapper = schemaTypeMappers.FirstOrDefault(o => o.Id.Equals(Id));
        }
    }
}
