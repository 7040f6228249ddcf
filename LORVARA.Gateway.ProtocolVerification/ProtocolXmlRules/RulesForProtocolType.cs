/*
 * Builds the rule set for one protocol type from a rules XML document by taking the root's child
 * element named after the enum value and collecting its DefinedNode elements. Each element is
 * passed to RulesDefinedNode.FindAndCache with this instance; AllRulesDefinedNodes starts empty
 * and is not filled here.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    internal class RulesForProtocolType
    {
        public ProtocolType ProtocolType { get; private set; }

        public IList<RulesDefinedNode> AllRulesDefinedNodes { get; private set; }

        public IList<XElement> AllRulesDefinedNodesXElements { get; private set; }

        public RulesForProtocolType(XDocument rulesXml, ProtocolType protocolType)
        {
            this.ProtocolType = protocolType;
            // Without a root element, both lists stay null.
            if (rulesXml.Root != null)
            {
                this.AllRulesDefinedNodes = new List<RulesDefinedNode>();
                // If no child element matches the protocol name, Element returns null and this
                // line throws NullReferenceException.
                this.AllRulesDefinedNodesXElements = rulesXml.Root.Element(this.ProtocolType.ToString()).Elements("DefinedNode").ToList();
                foreach (var xElem in this.AllRulesDefinedNodesXElements)
                {
                    RulesDefinedNode.FindAndCache(this, xElem);
                }
            }
        }
    }
}
