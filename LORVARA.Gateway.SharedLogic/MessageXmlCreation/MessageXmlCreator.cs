/*
 * Fills a message template from data-entry protocol objects, adds document data, then prunes empty
 * elements that the reference document does not require. MessageXmlCreator holds six documents.
 * CreateWithProtocolInformationAttributes sends each prtobjct to MessageItemMapper by its
 * objecttype, then calls MessageXmlDocumentData.CreateDocumentData, then walks the filled template
 * against the reference document to remove empty, non-mandatory elements. MessageXmlDocumentData
 * reads docinfo and docnodes instructions from the build document. It uses them to set the
 * protocol name and attestation date and time, and to clone nodes into new positions.
 * RemoveProtocolInformationAttributes is a separate static step that strips the questionId,
 * rowIndex and columnId tracking attributes from a finished message.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using LORVARA.Gateway.SharedLogic.Xml;


namespace LORVARA.Gateway.SharedLogic.MessageXmlCreation
{
#region MessageXmlCreator

    /// <summary>
    /// Utility to take a series of XML documents and create a LORVARA Message document
    /// </summary>
    public class MessageXmlCreator
    {
        #region Private Properties

        private XmlDocument ProtocolXml { get; set; }
        private XmlDocument DataEntryXml { get; set; }
        private XmlDocument BuildMessageXml { get; set; }
        private XmlDocument SchemaTypeMapperXml { get; set; }
        private XmlDocument ReferenceXml { get; set; }
        private XmlDocument FinalMessageXml { get; set; }

        #endregion
                    
        #region Create

        /// <summary>
        /// Constructor for MessageXmlCreator instances
        /// </summary>
        /// <param name="protocolXml">protocol xml</param>
        /// <param name="dataEntryXml">data entry xml</param>
        /// <param name="buildMessageXml">build message xml</param>
        /// <param name="schemaTypeMapperXml">schema type mapper xml</param>
        /// <param name="referenceXml">reference xml</param>
        /// <param name="templateXml">template xml</param>
        public MessageXmlCreator(XmlDocument protocolXml, XmlDocument dataEntryXml, XmlDocument buildMessageXml,
                                 XmlDocument schemaTypeMapperXml, XmlDocument referenceXml, XmlDocument templateXml)
        {
            this.ProtocolXml = protocolXml;
            this.DataEntryXml = dataEntryXml;
            this.BuildMessageXml = buildMessageXml;
            this.SchemaTypeMapperXml = schemaTypeMapperXml;
            this.ReferenceXml = referenceXml;
            // The template is stored by reference, not copied, so every later step writes into the
            // caller's template document.
            this.FinalMessageXml = templateXml;
        }

        /// <summary>
        /// Create version of MessageXML with protocol informational attributes
        /// All data collected from protocol information passed in is saved within the document 
        /// using protocol information attributes instead of preassigned standard xml
        /// </summary>
        public XmlDocument CreateWithProtocolInformationAttributes()
        {
            // The descendant axis picks up prtobjct elements at any depth, in document order, so
            // items are mapped into the template in that order.
            foreach (XmlElement protocolItem in this.DataEntryXml.SelectNodes("//prtobjct"))
            {
                switch (protocolItem.GetAttribute("objecttype"))
                {
                    case "field":
                        MessageItemMapper.ProcessProtocolField(protocolItem, this.BuildMessageXml,
                                                               this.SchemaTypeMapperXml, this.FinalMessageXml);
                        break;

                    case "table":
                        MessageItemMapper.ProcessProtocolTable(protocolItem, this.BuildMessageXml,
                                                               this.SchemaTypeMapperXml, this.FinalMessageXml);
                        break;

                    case "generictable":
                        MessageItemMapper.ProcessProtocolGenericTable(protocolItem, this.BuildMessageXml,
                                                                      this.SchemaTypeMapperXml, this.FinalMessageXml);
                        break;
                    // Any other objecttype throws, including a missing attribute, which
                    // GetAttribute reports as an empty string. Items mapped before the throw stay
                    // written into the template.
                    default:
                        throw new Exception(string.Format("Unhandled protocol object type {0}",
                                                          protocolItem.GetAttribute("objecttype")));
                }
            }

            // Create the documentdata.
            MessageXmlDocumentData.CreateDocumentData(this.BuildMessageXml, this.ProtocolXml, this.FinalMessageXml);

            // Pruning runs after the document data is added, so nodes copied or created by
            // CreateDocumentData are also checked against the reference document.
            this.RemoveUnrequiredElementsFromMessageXml();

            return XmlUtility.UpdateXmlDeclerationToNoEncoding(this.FinalMessageXml);
        }

        /// <summary>
        /// Removes the three tracking attributes from every element that carries any of them, and
        /// returns the same instance it was given. RemoveAttribute does nothing for an absent name,
        /// so an element holding only one of the three is handled the same way.
        /// </summary>
        public static XmlDocument RemoveProtocolInformationAttributes(XmlDocument messageXml)
        {
            foreach (XmlElement messageNode in messageXml.SelectNodes(@"//*[@questionId or @rowIndex or @columnId]"))
            {
                messageNode.RemoveAttribute("questionId");
                messageNode.RemoveAttribute("rowIndex");
                messageNode.RemoveAttribute("columnId");
            }

            return messageXml;
        }

        #region Methods related to removing unrequired elements from a message

        private void RemoveUnrequiredElementsFromMessageXml()
        {
            // Prefixes come only from the xmlns attributes on the reference root. Paths built from
            // message element names resolve only where the message uses those same prefixes.
            XmlNamespaceManager namespaceManager = XmlNamespaceManagerCreator.Create(this.ReferenceXml);

            // Start at the root element!
            RemovedUnrequiredDescendents(this.ReferenceXml, namespaceManager, this.FinalMessageXml.DocumentElement,
                                         this.FinalMessageXml.DocumentElement.Name);
        }

        /// <summary>
        /// Returns true when currentNode counts as empty: it has no children and a null or empty
        /// Value (true of any childless element), or its only child is a text node with an empty
        /// value. An empty node is left for the caller to remove. Element children are recursed
        /// first, so leaves are pruned before their parents. If a node loses all its children it
        /// removes itself here and returns false, so the parent does not handle it twice.
        /// </summary>
        private static bool RemovedUnrequiredDescendents(XmlDocument reference,
                                                         XmlNamespaceManager namespaceManager,
                                                         XmlNode currentNode,
                                                         string xpath)
        {
            bool currentNodeHasEmptyText = false;

            if (currentNode.HasChildNodes)
            {
                // A lone empty text child makes the element count as empty. It is reported upward
                // rather than removed here.
                if (currentNode.ChildNodes.Count == 1 &&
                    currentNode.ChildNodes[0].Name == "#text" &&
                    string.IsNullOrEmpty(currentNode.ChildNodes[0].Value))
                {
                    // Empty text node, can be removed as long as it's not mandatory.
                    // processing done by parent node.
                    currentNodeHasEmptyText = true;
                }
                else
                {
                    // Here because current node has some children, empty or otherwise!
                    // Each child needs to be checked and removed.e
                    foreach (XmlNode child in currentNode.SelectNodes("*"))
                    {
                        // The path grows by qualified names only, for example "r:Root/r:A" becomes
                        // "r:Root/r:A/r:B". It has no positional index, so every same-named
                        // sibling is checked against the first matching reference element.
                        if (RemovedUnrequiredDescendents(reference,
                                                         namespaceManager,
                                                         child,
                                                         string.Format("{0}/{1}", xpath, child.Name)))
                        {
                            if (child.Name != "#text")
                            {
                                // Ignore '#text' as it's a child of the node we want to remove!
                                RemoveElementIfNotMandatory(reference,
                                                            namespaceManager,
                                                            child,
                                                            string.Format("{0}/{1}", xpath, child.Name));
                            }
                        }
                    }

                    // Do we need to remove the current node?
                    // This happens if we removed any of its children!
                    if (!currentNode.HasChildNodes)
                    {
                        // Here because we removed all children as they were not mandatory.
                        RemoveElementIfNotMandatory(reference, namespaceManager, currentNode, xpath);
                    }
                    else
                    {
                        if (currentNode.ChildNodes.Count == 1 &&
                            currentNode.Name == "#text" &&
                            string.IsNullOrEmpty(currentNode.Value))
                        {
                            // Empty text nodes that are children will never be 'mandatory' themselves!
                            RemoveElementIfNotMandatory(reference, namespaceManager, currentNode, xpath);
                        }
                    }
                }
            }
            else
            {
                // No child nodes!
                // Need to remove if not mandatory!
                if (string.IsNullOrEmpty(currentNode.Value))
                {
                    // Empty text node, can be removed as long as it's not mandatory.
                    // processing done by parent node.
                    currentNodeHasEmptyText = true;
                }
            }

            // False also covers nodes this call has already removed. A caller only acts on a true
            // result.
            return currentNodeHasEmptyText;
        }

        /// <summary>
        /// Looks up the same path in the reference document. If no element matches, the node is
        /// removed. If the match is not mandatory, or is mandatory only for other questions, the
        /// node is removed. A node that stays mandatory is still removed when its nearest optional
        /// ancestor holds only empty content.
        /// </summary>
        private static void RemoveElementIfNotMandatory(XmlDocument reference,
                                                        XmlNamespaceManager namespaceManager, 
                                                        XmlNode nodeToRemove, 
                                                        string xpath)
        {
            // Find the same xpath in the reference xml!
            XmlElement referenceElement = (XmlElement) reference.SelectSingleNode(xpath, namespaceManager);
            if (referenceElement == null)
            {
                // Remove the node as it doesn't appear in the reference xml!
                nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
            }
            else
            {
                // Is it mandatory?
                bool isMandatory = referenceElement.GetAttribute("mandatory").ToLower() == "true";
                // GetAttribute returns an empty string for a missing attribute, so a reference
                // element without mandatory counts as optional. The comparison ignores case.
                if (isMandatory)
                {
                    // Need to check questionIds as cannot always blindly remove mandatory!
                    isMandatory = IsMandatoryQuestion(referenceElement, (XmlElement) nodeToRemove);
                }

                if (!isMandatory)
                {
                    nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
                }
                else
                {
                    // We are mandatory or we are an optional element with a mandatory child node
                    // Need to check ancestors until we are at a parent which has mandatory!
                    bool isEmptyAndNotRequired = HasEmptyOptionalAncestor(referenceElement, nodeToRemove);
                    // True only when the first non-mandatory reference ancestor exists and its
                    // message counterpart has no non-empty text in any child.
                    if (isEmptyAndNotRequired)
                    {
                        // We are empty as the child node of an optional element which does not have mandatory children
                        // so we are effectively optional too and can be removed!
                        nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
                    }
                }
            }
        }

        /// <summary>
        /// Mandatory when the reference lists no questionIds, or when the node's trimmed questionId
        /// equals one of the semicolon-separated entries. For "Q1;Q2", a node with " Q2 " trims to
        /// "Q2" and is mandatory, while "Q3" or a missing questionId is not. Entries are not
        /// trimmed, so "Q1; Q2" yields " Q2", which does not match "Q2".
        /// </summary>
        private static bool IsMandatoryQuestion(XmlElement referenceElement, XmlElement messageNode)
        {
            string referenceQuestionIds = referenceElement.GetAttribute("questionIds");
            if (string.IsNullOrEmpty(referenceQuestionIds))
            {
                return true;
            }

            string[] referenceQuestions = referenceQuestionIds.Split(';');

            string messageQuestionId = messageNode.GetAttribute("questionId").Trim();
            if (!string.IsNullOrEmpty(messageQuestionId))
            {
                foreach (string referenceQuestionId in referenceQuestions)
                {
                    if (messageQuestionId == referenceQuestionId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Climbs the reference and message trees in step. The first call always passes a mandatory
        /// reference element, so the climb starts at the parents. For example, with reference
        /// a(optional)/b(mandatory), an empty b under an a whose children all have empty text
        /// returns true, so b is removed. The parent loop may then remove a, which is now
        /// childless.
        /// </summary>
        private static bool HasEmptyOptionalAncestor(XmlElement referenceElement, XmlNode messageNode)
        {
            bool result = false;

            bool isMandatory = referenceElement.GetAttribute("mandatory").ToLower() == "true";
            if (!isMandatory)
            {
                // Ensure all descedants empty!
                bool hasNonEmptyDescendents = false;
                foreach (XmlNode child in messageNode.ChildNodes)
                {
                    // InnerText joins all descendant text, so a single non-empty value anywhere
                    // beneath a child keeps the whole branch.
                    if (!string.IsNullOrEmpty(child.InnerText))
                    {
                        hasNonEmptyDescendents = true;
                        break;
                    }
                }

                result = !hasNonEmptyDescendents;
            }
            else
            {
                // If every ancestor up to the root is mandatory, the climb stops at the document
                // and returns false, so the node is kept.
                if (messageNode.ParentNode.NodeType != XmlNodeType.Document)
                {
                    return HasEmptyOptionalAncestor((XmlElement) referenceElement.ParentNode, messageNode.ParentNode);
                }
            }

            return result;
        }
        #endregion

        #endregion
    }

#endregion

#region MessageXmlDocumentData

    /// <summary>
    /// Utility to assist with creating the documentdata element of 
    /// a scimessage xml instance
    /// </summary>
    internal class MessageXmlDocumentData
    {
        /// <summary>
        /// Each docinfo step runs only if the build document declares it. Attestation date and time
        /// come from the local clock, formatted as year-month-day and 24-hour time to the second.
        /// Docnode copying always runs and needs /message/docdata/docnodes to exist in the build
        /// document.
        /// </summary>
        internal static void CreateDocumentData(XmlDocument build, XmlDocument protocol, XmlDocument message)
        {
            if (build.SelectSingleNode("//docdata/docinfo[@id='protocolname']") != null)
            {
                CreateProtocolName(build, protocol, message);
            }

            if (build.SelectSingleNode("//docdata/docinfo[@id='attestationdate']") != null)
            {
                UpdateMessageDocumentData(build, "attestationdate", message,
                                          System.Xml.XmlConvert.ToString(System.DateTime.Now, "yyyy-MM-dd"));
            }

            if (build.SelectSingleNode("//docdata/docinfo[@id='attestationtime']") != null)
            {
                UpdateMessageDocumentData(build, "attestationtime", message,
                                          System.Xml.XmlConvert.ToString(System.DateTime.Now, "HH:mm:ss"));
            }

            CreateDocumentDataNodes(build, message);
        }

        private static void CreateProtocolName(XmlDocument build, XmlDocument protocol, XmlDocument message)
        {
            // Each part is found in two steps: the build document's buildprotocolname parameter
            // names an attribute, and that attribute is read from the protocol root.
            string protocolName = GetProtocolNameAttribute("protname", build, protocol);
            string protocolRegion = GetProtocolNameAttribute("protregion", build, protocol);
            string protocolVersion = GetProtocolNameAttribute("protversion", build, protocol);

            string value = BuildProtocolName(protocolName, protocolRegion, protocolVersion);

            UpdateMessageDocumentData(build, "protocolname", message, value);
        }

        private static string GetProtocolNameAttribute(string id, XmlDocument build, XmlDocument protocol)
        {
            // The build document must hold a parameter with this id. Otherwise param is null and
            // the next line throws.
            XmlElement param = (XmlElement) build.SelectSingleNode( String.Format( "//action[@id='buildprotocolname']/parameter[@id='{0}']",
                                                                                   id ) );
            string ownerAtt = param.GetAttribute("attribute");
            // A missing attribute on the protocol root gives an empty string, so that part is
            // simply left out of the name.
            return protocol.DocumentElement.GetAttribute(ownerAtt);
        }

        /// <summary>
        /// With name "Foo", region "UK" and version "2", the result is "Foo (UK, v2)". With region
        /// "UK" and no version, it is "Foo (UK)". The version is dropped whenever the region is
        /// empty, so "Foo" plus version "2" gives "Foo". If all three are empty, the result is
        /// "UNKNOWN".
        /// </summary>
        private static string BuildProtocolName(string protocolName, string protocolRegion, string protocolVersion)
        {
            string value = protocolName.Trim();
            if (protocolRegion.Trim().Length > 0)
            {
                value += string.Format(" ({0}", protocolRegion.Trim());
                if (protocolVersion.Trim().Length > 0)
                {
                    value += string.Format( ", v{0}", protocolVersion.Trim() );
                }

                value += ")";
            }

            if (value.Length == 0)
            {
                value = "UNKNOWN";
            }
            return value;
        }

        /// <summary>
        /// The docinfo entry supplies parentxpath and node, which are joined with "/" and evaluated
        /// in the message using the prefixes declared on its root. The target element must already
        /// exist in the template, and its whole content is replaced by the value.
        /// </summary>
        private static void UpdateMessageDocumentData(XmlDocument build, string documentInformationId, XmlDocument message, string value)
        {
            XmlNode docInfo = build.SelectSingleNode(
                string.Format("/message/docdata/docinfo[@id='{0}']", documentInformationId));

            string xpath = string.Format("{0}/{1}",
                                         docInfo.SelectSingleNode("parentxpath").InnerText,
                                         docInfo.SelectSingleNode("node").InnerText);

            message.SelectSingleNode(xpath, XmlNamespaceManagerCreator.Create(message)).InnerText = value;
        }

        private static void CreateDocumentDataNodes(XmlDocument build, XmlDocument message)
        {
            XmlNamespaceManager messageNamespaceManager = XmlNamespaceManagerCreator.Create(message);

            // Find all docnodes.
            foreach (XmlElement docNode in build.SelectSingleNode("/message/docdata/docnodes").ChildNodes)
            {
                string parentXpath = docNode.SelectSingleNode("parentxpath").InnerText;
                string nodeXpath = docNode.SelectSingleNode("node").InnerText;

                XmlElement action = (XmlElement)docNode.SelectSingleNode("action");
                if (action != null && action.GetAttribute("id").ToLower() == "checknodetype")
                {
                    // This node is dependent upon the type of its child node!
                    XmlElement messageChildNode = (XmlElement)message.SelectSingleNode(nodeXpath, messageNamespaceManager);
                    // If the node being checked is absent from the message, the whole docnode is
                    // skipped.
                    if (messageChildNode != null)
                    {
                        // Get the action to run for this child node (copyhcpdetailtype or makehcpdetailtype)!
                        XmlElement localAction = (XmlElement)action.SelectSingleNode(
                            string.Format("node[@type='{0}']/action",
                                          messageChildNode.Name.ToLower()));

                        // The build document must define an action for every element name that can
                        // appear here.
                        string localNodeXpath = localAction.SelectSingleNode("node").InnerText;
                        // Action ids other than the two handled here are ignored without error.
                        switch (localAction.GetAttribute("id").ToLower())
                        {
                            case "copyhcpdetailtype":
                                CreateDocumentDataNodes(message, messageNamespaceManager, parentXpath, localNodeXpath, docNode);
                                break;
                            case "makehcpdetailtype":
                                MakeHcpDetailType(message, messageNamespaceManager, localAction, parentXpath, localNodeXpath, docNode);
                                break;
                        }
                    }
                }
                else
                {
                    CreateDocumentDataNodes(message, messageNamespaceManager, parentXpath, nodeXpath, docNode);
                }
            }
        }

        /// <summary>
        /// Deep-clones each match of nodeXpath under the first parentXpath match and adds the clone
        /// to that same parent, so the original stays and the message holds both. The clone goes
        /// before the first insertbefore candidate found. It is appended when there is no
        /// insertbefore element at all.
        /// </summary>
        private static void CreateDocumentDataNodes(XmlDocument message, XmlNamespaceManager messageNamespaceManager, string parentXpath, string nodeXpath, XmlElement docNode)
        {
            XmlElement parentNode = (XmlElement)message.SelectSingleNode(parentXpath, messageNamespaceManager);
            if (parentNode != null)
            {
                foreach (XmlElement node in parentNode.SelectNodes(nodeXpath, messageNamespaceManager))
                {
                    XmlElement clone = (XmlElement)node.Clone();
                    XmlElement insertBeforeXml = (XmlElement)docNode.SelectSingleNode("insertbefore");
                    if (insertBeforeXml != null)
                    {
                        bool appendOnNoMatch = false;
                        if (!string.IsNullOrEmpty(insertBeforeXml.GetAttribute("appendonnomatch")))
                        {
                            // Convert.ToBoolean accepts "true" or "false" in any case and throws
                            // on any other text.
                            appendOnNoMatch = Convert.ToBoolean(insertBeforeXml.GetAttribute("appendonnomatch"));
                        }

                        XmlNode sibling = null;
                        // Candidates are tried in order, and the first one that exists under the
                        // parent decides the position.
                        foreach (XmlElement insertNode in insertBeforeXml.SelectNodes("node"))
                        {
                            sibling = parentNode.SelectSingleNode(insertNode.InnerText, messageNamespaceManager);
                            if (sibling != null)
                            {
                                break;
                            }
                        }

                        // With no match and appendonnomatch not true, the clone is dropped and
                        // nothing is added for this node.
                        if (sibling != null)
                        {
                            parentNode.InsertBefore(clone, sibling);
                        }
                        else if (appendOnNoMatch)
                        {
                            parentNode.AppendChild(clone);
                        }
                    }
                    else
                    {
                        parentNode.AppendChild(clone);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only if nodeXpath matches from the message root. Each parameter targets parentXpath
        /// itself when under is "parent", or parentXpath/under otherwise. A copy parameter
        /// evaluates nodeXpath/text relative to that target and places clones using the docNode's
        /// insertbefore rules.
        /// </summary>
        private static void MakeHcpDetailType(XmlDocument message, XmlNamespaceManager messageNamespaceManager, XmlElement action, string parentXpath, string nodeXpath, XmlElement docNode)
        {
            XmlElement node = (XmlElement)message.SelectSingleNode(nodeXpath, messageNamespaceManager);
            if (node != null)
            {
                foreach (XmlElement parameter in action.SelectNodes("parameter"))
                {
                    string actionItem = parameter.GetAttribute("action").ToLower();
                    string under = parameter.GetAttribute("under");
                    string underXpath = parentXpath;
                    if (under != "parent")
                    {
                        underXpath += string.Format("/{0}", under);
                    }

                    // Parameters run in document order, so a create listed before a copy can
                    // supply the element the copy targets. Unknown action values are ignored.
                    switch (actionItem)
                    {
                        case "create":
                            MessageItemMapper.FindOrCreateTargetElement(message, messageNamespaceManager, underXpath, parameter.InnerText);
                            break;
                        case "copy":
                            CreateDocumentDataNodes(message, messageNamespaceManager, underXpath, string.Format("{0}/{1}", nodeXpath, parameter.InnerText), docNode);
                            break;
                    }
                }
            }
        }
    }

#endregion
}
