/*
 * Reads a build message item element into its id, its type (field when absent), its altid (none
 * when absent) and an optional action.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Utility;

namespace LORVARA.Gateway.ProtocolVerification.Parameters.Build
{
    internal class BuildMessageItem
    {
        public string Id { get; private set; }
        public BuildMessageItemType Type { get; private set; }
        public BuildMessageItemAltId AltId { get; private set; }
        public Action Action { get; private set; }

        public BuildMessageItem(XElement messageItemNode, IEnumerable<SchemaTypeMapper> schemaTypeMappers)
        {
            Id = AttrUtility.GetValueOrDefault(messageItemNode, "id");
            Type = AttrUtility.GetValueOrDefault(messageItemNode, "type", BuildMessageItemType.field);
            AltId = AttrUtility.GetValueOrDefault(messageItemNode, "altid", BuildMessageItemAltId.none);
            // Action stays null when there is no "action" child element; otherwise the mapper list
            // is passed on so that the action can resolve its own mapper.
            Action = messageItemNode.Element("action") == null ? null : new Action(messageItemNode.Element("action"), schemaTypeMappers);
        }
    }
}
