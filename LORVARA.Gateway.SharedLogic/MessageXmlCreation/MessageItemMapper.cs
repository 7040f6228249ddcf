/*
 * Copies the answers held in a protocol XML (question elements with value, id and type attributes)
 * into a message XML. A separate build-message map says where each item goes, and a schema-type
 * mapper document supplies the templates for structured output. Each static entry point finds the
 * matching messageitem entry by XPath and builds a fresh mapper, which copies the protocol and map
 * data into private properties. The mapper then runs one of three writers: single item, labelled
 * or template table, or generic table. Output elements are found or created under the map's parent
 * XPath, usually stamped with a questionId, and a namespace manager resolves their prefixes.
 */
using LORVARA.Gateway.SharedLogic.Xml;
using System;
using System.Linq;
using System.Xml;

namespace LORVARA.Gateway.SharedLogic.MessageXmlCreation
{
    /// <summary>
    /// Each instance handles exactly one protocol object or table, and its state is fixed once the
    /// constructor has run.
    /// </summary>
    internal class MessageItemMapper
    {
        /// <summary>
        /// The source protocol element, whose ParentNode is the starting point for lookups of
        /// sibling prtobjct elements.
        /// </summary>
        private XmlElement ProtocolObject
        {
            get;
            set;
        }

        private XmlDocument SchemaTypeMapperXml
        {
            get;
            set;
        }

        private XmlDocument MessageXml
        {
            get;
            set;
        }

        private XmlNamespaceManager MessageXmlNamespaceManager
        {
            get;
            set;
        }

        /// <summary>
        /// Lower-cased in the constructor, so every questionId attribute written by this class is
        /// lower case.
        /// </summary>
        private string ProtocolObjectId
        {
            get;
            set;
        }

        /// <summary>
        /// Already passed through GetXsdValue, so date, time and hcn values hold their normalized
        /// form.
        /// </summary>
        private string ProtocolObjectValue
        {
            get;
            set;
        }

        private string ProtocolObjectFieldLabel
        {
            get;
            set;
        }

        private string ProtocolObjectLetterLabel
        {
            get;
            set;
        }

        /// <summary>
        /// Compared case-insensitively, whereas checkexists below must be exactly "true".
        /// </summary>
        private bool BuildMessageNodeToSchema
        {
            get;
            set;
        }

        private bool BuildMessageNodeCheckExists
        {
            get;
            set;
        }

        /// <summary>
        /// Id of another protocol object; when that object has a non-empty value, AddItemToMessage
        /// writes nothing.
        /// </summary>
        private string BuildMessageNodeAbsentValue
        {
            get;
            set;
        }

        /// <summary>
        /// Only affects the last segment of the relative node path, because intermediate segments
        /// are always reused when present.
        /// </summary>
        private bool BuildMessageNodeUseExistingNode
        {
            get;
            set;
        }

        private string BuildMessageNodeParentXPath
        {
            get;
            set;
        }

        /// <summary>
        /// A '/'-separated list of prefixed element names, each of which is also used as a name
        /// when created.
        /// </summary>
        private string BuildMessageNodeNewItemRelativeXPath
        {
            get;
            set;
        }

        /// <summary>
        /// The cloned action element of the messageitem; null when the entry has no action, which
        /// selects plain text output.
        /// </summary>
        private XmlElement BuildMessageNodeActionClone
        {
            get;
            set;
        }

        private bool BuildMessageNodeInsertBefore
        {
            get;
            set;
        }

        /// <summary>
        /// An element whose InnerText is an XPath, evaluated relative to the rows' parent, that
        /// gives the sibling new rows go before.
        /// </summary>
        private XmlNode BuildMessageNodeInsertBeforeNode
        {
            get;
            set;
        }

        /// <summary>
        /// Always four entries, some possibly null, and set only for the structured_address_type
        /// action.
        /// </summary>
        private string[] ProtocolObjectSplitAddressValues
        {
            get;
            set;
        }


        /// <summary>
        /// Used only by the static FindOrCreateTargetElement, which fills just the four properties
        /// that the path walk needs.
        /// </summary>
        private MessageItemMapper() { }

        /// <summary>
        /// Creates instance and identifies schema type
        /// </summary>
        private MessageItemMapper(XmlElement protocolObject, XmlElement buildMessageNode, XmlDocument schemaTypeMapperXml, XmlDocument messageXml)
        {
            //Copy across document objects
            this.ProtocolObject = protocolObject;
            // The documents are kept as references, so every write lands directly in the caller's
            // message document.
            this.SchemaTypeMapperXml = schemaTypeMapperXml;
            this.MessageXml = messageXml;
            // Built from the message document; it resolves prefixes in the map's XPaths and in
            // names passed to CreateMessageNode.
            this.MessageXmlNamespaceManager = XmlNamespaceManagerCreator.Create(this.MessageXml);

            //Extract information about the protocol object (question)
            this.ProtocolObjectId = protocolObject.GetAttribute("id").ToLower();
            // GetXsdValue reformats date and time values and strips spaces from hcn, so later
            // steps never see the raw value.
            this.ProtocolObjectValue = GetXsdValue(protocolObject,"type");
            this.ProtocolObjectFieldLabel = protocolObject.GetAttribute("fieldlabel");
            this.ProtocolObjectLetterLabel = protocolObject.GetAttribute("letterlabel");

            //Extract information about the message document node to create, and xml of action to perform
            this.BuildMessageNodeToSchema = buildMessageNode.GetAttribute("toschema").ToLower() == "true";
            this.BuildMessageNodeCheckExists = buildMessageNode.GetAttribute("checkexists") == "true";
            this.BuildMessageNodeAbsentValue = buildMessageNode.GetAttribute("absent");
            this.BuildMessageNodeUseExistingNode = buildMessageNode.GetAttribute("useExistingNode").ToLower() == "true";
            // The null-conditional leaves the property null when the map entry has no parentxpath
            // or node child.
            this.BuildMessageNodeParentXPath = buildMessageNode.SelectSingleNode("parentxpath")?.InnerText;
            this.BuildMessageNodeNewItemRelativeXPath = buildMessageNode.SelectSingleNode("node")?.InnerText;

            XmlElement buildMessageNodeAction = (XmlElement)buildMessageNode.SelectSingleNode("action");
            if (buildMessageNodeAction != null)
            {
                this.BuildMessageNodeActionClone = (XmlElement)buildMessageNodeAction.Clone();
                // The address is split only here, so AddSchemaTypeToTarget can read numbered
                // lines, e.g. value id "line2" reads entry 1.
                if (this.BuildMessageNodeActionClone.GetAttribute("id") == "structured_address_type")
                {
                    this.ProtocolObjectSplitAddressValues = FormatAddress(this.ProtocolObjectValue);
                }
            }

            XmlElement buildMessageNodeInsertBefore = (XmlElement)buildMessageNode.SelectSingleNode("insertBefore");
            // The flag records that the element is present even when its node child is missing;
            // AddTableSchemaTypeToTarget then adds no rows.
            this.BuildMessageNodeInsertBefore = buildMessageNodeInsertBefore != null;
            if (this.BuildMessageNodeInsertBefore)
            {
                this.BuildMessageNodeInsertBeforeNode = buildMessageNodeInsertBefore.SelectSingleNode("node");
            }
        }

        /// <summary>
        /// Called from outside MessageItemMapper and creates a new class instance for each protocol object (with the relevant map data from buildMessageXml)
        /// </summary>
        internal static void ProcessProtocolField(XmlElement protocolObject, XmlDocument buildMessageXml, XmlDocument schemaTypeMapperXml, XmlDocument messageXml)
        {
            // GetAttribute returns an empty string for absent attributes, so these checks never
            // throw, and any one match skips the object.
            if (protocolObject.GetAttribute("enabled").Equals("disabled")
                || protocolObject.GetAttribute("visibility").Equals("invisible")
                || protocolObject.GetAttribute("display").Equals("hidden"))
            {
                return;
            }

            string buildMessageXpath;

            // Dynamic objects are mapped through their group attribute rather than their own id.
            if (protocolObject.GetAttribute("dynamic") == "true")
            {

               
                var groupNames = new[] { "fpadmin", "structadmin", "protresponse", "retrnreason" };

                // A date object whose id contains one of the group names uses the group's
                // altid='date' entry, e.g. id "protresponse_2" of type date; other dynamic objects
                // use the @type='group' entry.
                if (protocolObject.GetAttribute("type") == "date" && groupNames.Any(s => protocolObject.GetAttribute("id").Contains(s)))
                {
                    buildMessageXpath = $"//message/messageitem[@id='{protocolObject.GetAttribute("group")}' and @altid='date']";
                }
                else
                {
                    buildMessageXpath = $"//message/messageitem[@id='{protocolObject.GetAttribute("group")}' and @type='group']";
                }
            }
            else
            {
                buildMessageXpath = $"//message/messageitem[@id='{protocolObject.GetAttribute("id")}']";
            }

            // SelectSingleNode returns the first matching messageitem; the constructor then reads
            // attributes and children from it.
            XmlElement buildMessageNode = (XmlElement)buildMessageXml.SelectSingleNode(buildMessageXpath);

            // A new mapper per object, so nothing carries over between objects except what has
            // already been written into messageXml.
            MessageItemMapper mapper = new MessageItemMapper(protocolObject, buildMessageNode, schemaTypeMapperXml, messageXml);
            mapper.AddItemToMessage();
        }

        /// <summary>
        /// Only called outside from MessageItemMapper for hard-coded table
        /// </summary>
        internal static void ProcessProtocolTable(XmlElement protocolTable, XmlDocument buildMessageXml, XmlDocument schemaTypeMapperXml, XmlDocument messageXml)
        {
            string buildMessageXpath;
            // Dynamic tables match a tablegroup entry by group; static ones match a table or
            // dynatable entry by their own id.
            if (protocolTable.GetAttribute("dynamic") == "true")
            {
                buildMessageXpath = $"//message/messageitem[@id='{protocolTable.GetAttribute("group")}' and @type='tablegroup']";
            }
            else
            {
                buildMessageXpath = $"//message/messageitem[@id='{protocolTable.GetAttribute("id")}' and (@type='dynatable' or @type='table')]";
            }

            XmlElement buildMessageNode = (XmlElement)buildMessageXml.SelectSingleNode(buildMessageXpath);

            MessageItemMapper tableMapper = new MessageItemMapper(protocolTable, buildMessageNode, schemaTypeMapperXml, messageXml);
            tableMapper.AddTableToMessage();
        }

        /// <summary>
        /// Only called outside from MessageItemMapper for dynamic generic table
        /// </summary>
        internal static void ProcessProtocolGenericTable(XmlElement protocolTable, XmlDocument buildMessageXml, XmlDocument schemaTypeMapperXml, XmlDocument messageXml)
        {

            // The map id is the table id up to its first underscore, e.g. "meds_3" looks up
            // messageitem "meds".
            string buildMessageXpath = $"//message/messageitem[@id='{protocolTable.GetAttribute("id").Split('_')[0]}' and (@type='tablegroup')]";
            XmlElement buildMessageNode = (XmlElement)buildMessageXml.SelectSingleNode(buildMessageXpath);
            // The mapper is built before the emptiness check, so a table whose values are all
            // blank still needs a valid map entry.
            MessageItemMapper tableMapper = new MessageItemMapper(protocolTable, buildMessageNode, schemaTypeMapperXml, messageXml);
            if (!CheckForEmptyTable(protocolTable))
            {
                tableMapper.AddGenericTableToMessage();
            }

        }


        /// <summary>
        /// Splits an address into four lines
        /// </summary>
        private static string[] FormatAddress(string address)
        {
            // Newlines, carriage returns and commas all act as separators, and empty pieces are
            // dropped.
            string[] splitLine = address.Split(new[] { "\n", "\r", "," }, StringSplitOptions.RemoveEmptyEntries);

            // limit to 35 characters max, 2, 3 4-th item are combined with the prev item if they are < 35.
            int elementPosOffset = 2;
            // Merges adjacent pieces from the end until at most four remain. For example, "1 High
            // St\nFlat 2\nTown\nCounty\nAB1 2CD" gives five pieces; offset 2 joins "County,AB1
            // 2CD" (14 characters, within 35), and four pieces remain.
            while (splitLine.Length > 4)
            {
                int numElements = splitLine.Length;
                string concatElement = $"{splitLine[numElements - elementPosOffset]},{splitLine[numElements - (elementPosOffset - 1)]}";

                // A merged piece longer than 35 characters is not kept; the offset then moves one
                // pair earlier and the check repeats.
                if (concatElement.Length <= 35)
                {
                    splitLine[numElements - elementPosOffset] = concatElement;
                    splitLine = RemoveArrayElement(splitLine, numElements - (elementPosOffset - 1));
                }
                else
                {
                    // The offset is never reset after a merge, so later passes keep working on the
                    // pair it reached.
                    elementPosOffset += 1;

                    // Fall back to "do nothing" on any length issues
                    if (numElements - elementPosOffset < 0)
                    {
                        // The fallback keeps the first three pieces and puts all remaining text
                        // into the fourth. Line breaks in that fourth piece then become commas.
                        splitLine = address.Split(new[] { "\n", "\r", "," }, 4, StringSplitOptions.RemoveEmptyEntries);
                        splitLine[splitLine.Length - 1] = splitLine[splitLine.Length - 1].Replace("\n", ",");
                        splitLine[splitLine.Length - 1] = splitLine[splitLine.Length - 1].Replace("\r", ",");
                        break;
                    }
                }
            }

            // Pad out array with extra items if not all data available (to avoid null reference exceptions later).
            if (splitLine.Length < 4)
            {
                // Padding adds null entries, which AddSchemaTypeToTarget treats as empty lines and
                // removes.
                Array.Resize(ref splitLine, 4);
            }

            return splitLine;
        }

        /// <summary>
        /// Shifts every element after index one place left and then shrinks the array by one, e.g.
        /// index 1 of [a,b,c] gives [a,c]. A null or empty list, or a negative index, is returned
        /// as it is.
        /// </summary>
        private static string[] RemoveArrayElement(string[] list, int index)
        {
            if (index >= 0 && !(list == null || list.Length == 0))  //Use 'Length' to get Array size
            {
                if (list.Length > index + 1)
                {
                    for (int i = index + 1; i < list.Length; i++)
                    {
                        list[i - 1] = list[i];
                    }
                }

                Array.Resize(ref list, list.Length - 1);
            }
            return list;
        }

        /// <summary>
        /// True when no column has a non-empty value, which includes a row with no columns at all;
        /// whitespace counts as a value here.
        /// </summary>
        private static bool IsEmptyRow(XmlElement row)
        {
            foreach (XmlElement c in row.SelectNodes("column"))
            {
                if (!string.IsNullOrEmpty(c.GetAttribute("value")))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Formats output attribute based on "todatatype" or "columntype" on Protocol Schema, e.g. for date columns
        /// </summary>
        private static string GetXsdValue(XmlElement source, string typeAttribute)
        {
            // Without a type attribute the raw value is returned unchanged, and even hcn is then
            // left unformatted.
            string value = source.GetAttribute("value");
            string type = source.GetAttribute(typeAttribute);
            string sourceId = source.GetAttribute("id");
            if (!string.IsNullOrEmpty(type))
            {
                // Parsing uses the current culture, and text that does not parse as a date is kept
                // unchanged.
                if (DateTime.TryParse(value, out DateTime src))
                {
                    if (type.ToLower() == "date")
                    {
                        value = XmlConvert.ToString(src, "yyyy-MM-dd");
                    }

                    if (type.ToLower() == "time")
                    {
                        // The time of day is not carried over, e.g. "2021-03-05 14:30" becomes
                        // "2021-03-05T00:00:00".
                        value = $"{XmlConvert.ToString(src, "yyyy-MM-dd")}T00:00:00";
                    }
                }
                // For the hcn object any earlier date formatting is replaced by the raw value with
                // spaces removed, e.g. "943 476 5919" becomes "9434765919".
                if(sourceId == "hcn")
                {
                    string patientUID = source.GetAttribute("value");
                    value = FormatPatientUid(patientUID);
                }
                
            }

            return value;
        }

        private static bool CheckForEmptyTable(XmlElement protocolTable)
        {
            // Looks at every column of every row, so a single non-empty cell anywhere makes the
            // table non-empty.
            XmlNodeList protocolValues = protocolTable.SelectNodes("./row/column");
            bool emptyTable = true;

            foreach (XmlElement protocolTableColumn in protocolValues)
            {
                if (!string.IsNullOrEmpty(protocolTableColumn.GetAttribute("value")))
                {
                    emptyTable = false;
                }
            }

            return emptyTable;
        }

        private static string FormatPatientUid(string patientUID)
        {
            patientUID = patientUID.Replace(" ", "");
            return patientUID;
        }


        /// <summary>
        /// Lets other code reuse the path walk without a protocol object.
        /// BuildMessageNodeUseExistingNode keeps its default of false, so the last segment is
        /// always created new.
        /// </summary>
        internal static XmlElement FindOrCreateTargetElement(XmlDocument messageXml, XmlNamespaceManager messageNamespaceManager, string parentXpath, string nodeXpath)
        {
            var instance = new MessageItemMapper
            {
                MessageXml = messageXml,
                MessageXmlNamespaceManager = messageNamespaceManager,
                BuildMessageNodeParentXPath = parentXpath,
                BuildMessageNodeNewItemRelativeXPath = nodeXpath
            };
            return instance.FindOrCreateTargetElement();
        }

        private XmlElement FindOrCreateTargetElement()
        {
            // The parent XPath must match an existing element; the walk starts there and never
            // creates the parent itself.
            XmlElement parent = (XmlElement)MessageXml.SelectSingleNode(this.BuildMessageNodeParentXPath, this.MessageXmlNamespaceManager);
            string[] nodeNameParts = this.BuildMessageNodeNewItemRelativeXPath.Split('/');
            // Existing intermediate elements are reused and missing ones are appended. For
            // example, "a:B/a:C" with B present reuses B and then adds a new C unless
            // useExistingNode is true.
            for (int nodeNamePartsIndex = 0; nodeNamePartsIndex < nodeNameParts.Length; nodeNamePartsIndex++)
            {
                var nodeName = nodeNameParts[nodeNamePartsIndex];
                XmlElement node = (XmlElement)parent.SelectSingleNode(nodeName, this.MessageXmlNamespaceManager);
                //Don't hook up existing node unless this config is needed
                if (node == null || (nodeNamePartsIndex == nodeNameParts.Length - 1 && !this.BuildMessageNodeUseExistingNode))
                {
                    node = CreateMessageNode(nodeName);
                    parent.AppendChild(node);
                }
                parent = node;
            }

            return parent;
        }

        private XmlElement GetClonedSchemaType(XmlDocument destinationDocument)
        {
            // A schematype whose id matches the action id must exist in the mapper document.
            var xpath =  $"SchemaTypeMapperDocument/schematypes/schematype[@id='{this.BuildMessageNodeActionClone.GetAttribute("id")}']";
            XmlElement clonedSchemaType = (XmlElement)this.SchemaTypeMapperXml.SelectSingleNode(xpath).Clone();
            // The deep import gives a copy owned by the destination document, which is required
            // before its children can be appended there.
            return (XmlElement)destinationDocument.ImportNode(clonedSchemaType, true);
        }

        private void AddSchemaTypeToTarget(XmlElement target)
        {
            XmlElement clonedSchemaType = this.GetClonedSchemaType(target.OwnerDocument);

            // Each value element is a placeholder: it is removed and its parent then receives
            // content from the protocol object.
            foreach (XmlElement valueElement in clonedSchemaType.SelectNodes("//value"))
            {
                XmlElement parentElement = (XmlElement)valueElement.ParentNode;
                parentElement.SetAttribute("questionId", this.ProtocolObjectId);
                parentElement.RemoveChild(valueElement);

                string valueId = valueElement.GetAttribute("id");

                // A trailing digit selects an address line (digit minus one). A null or empty line
                // removes the whole placeholder parent, so blank address lines leave no element.
                if (Char.IsDigit(valueId, valueId.Length - 1) && this.ProtocolObjectSplitAddressValues != null)
                {
                    int index = Convert.ToInt32(valueId.Substring(valueId.Length - 1)) - 1;
                    if (!string.IsNullOrEmpty(ProtocolObjectSplitAddressValues[index]))
                    {
                        parentElement.InnerText = ProtocolObjectSplitAddressValues[index];
                    }
                    else
                    {
                        parentElement.ParentNode.RemoveChild(parentElement);
                    }

                }

                // The action parameter whose id matches the placeholder decides the content. The
                // checks run in order: formvalue first, then any letter label, then formlabel,
                // then a referenced messageitem, and finally the parameter's own text.
                XmlElement action = (XmlElement)this.BuildMessageNodeActionClone
                    .SelectSingleNode($"//parameter[@id='{valueId}']");

                if (action != null)
                {
                    var messageItem = action.GetAttribute("messageitem");
                    if (!string.IsNullOrEmpty(action.GetAttribute("formvalue")))
                    {
                        parentElement.InnerText = this.ProtocolObjectValue;
                    }
                    else if (!string.IsNullOrEmpty(this.ProtocolObjectLetterLabel))
                    {
                        parentElement.InnerText = this.ProtocolObjectLetterLabel;
                    }
                    else if (!string.IsNullOrEmpty(action.GetAttribute("formlabel")))
                    {
                        parentElement.InnerText = this.ProtocolObjectFieldLabel;
                    }
                    //Value and question are taken from the referenced message item
                    else if (!string.IsNullOrEmpty(messageItem))
                    {
                        // The leading // makes this search the whole protocol document for the
                        // referenced prtobjct.
                        XmlElement messageItemValue = (XmlElement)ProtocolObject.ParentNode.SelectSingleNode($"//prtobjct[@id='{messageItem}']");
                        // questionId points at the referenced item even when that item is missing
                        // or empty, in which case no text is set.
                        parentElement.SetAttribute("questionId", messageItem);
                        if (messageItemValue != null)
                        {
                            var messageItemValueFormatted = GetXsdValue(messageItemValue, "type");
                            if (!string.IsNullOrEmpty(messageItemValueFormatted))
                            {
                                parentElement.InnerText = messageItemValueFormatted;
                            }
                        }                               

                    }

                    else
                    {
                        parentElement.InnerText = action.InnerText;
                    }
                }
            }
            // Only the template's children are copied into the target; the schematype wrapper
            // element itself is not.
            foreach (XmlElement addChildNode in clonedSchemaType.ChildNodes)
            {
                target.AppendChild(addChildNode.Clone());
            }
        }


        private XmlElement CreateMessageNode(string nodeName)
        {
            // Names are expected in prefix:local form, e.g. "pbr:Item", and the prefix before the
            // colon selects the namespace URI.
            string[] tokens = nodeName.Split(':');
            string xmlNamespace = this.MessageXmlNamespaceManager.LookupNamespace(tokens[0]);
            return this.MessageXml.CreateElement(nodeName, xmlNamespace);
        }

        private void AddTableSchemaTypeToTarget()
        {
            // Every non-empty row becomes a new element under this parent, which must already
            // exist in the message.
            XmlElement newParentOfRows = (XmlElement)this.MessageXml.SelectSingleNode(this.BuildMessageNodeParentXPath, this.MessageXmlNamespaceManager); //Create a clone for all matching rows, and put the results there

            // The template is imported once and cloned for each row, so the changes made for one
            // row do not reach the next.
            var schemaType = GetClonedSchemaType(MessageXml);
            foreach (XmlElement row in ProtocolObject.SelectNodes("row"))
            {
                // The if-rules are applied before the emptiness test, which only skips the row, so
                // their result is simply discarded for empty rows.
                XmlNode schemaClone = this.ProcessActionIfNodes(schemaType.Clone(), row);

                if (IsEmptyRow(row))
                {
                    continue;
                }

                foreach (XmlElement column in row.SelectNodes("column"))
                {                    
                    // Holds the column's formatted value rather than its type; date and time
                    // columns are normalized through columntype.
                    string columnType = GetXsdValue(column, "columntype"); //Will be overwritten with attribute if present
                    string columnId = column.GetAttribute("id");

                    // A placeholder with the same id as the column gets the value in its place,
                    // along with a columnId attribute.
                    XmlNode id = schemaClone.SelectSingleNode($"//value[@id='{columnId}']");
                    if (id != null)
                    {
                        XmlElement idElement = (XmlElement)id.ParentNode;
                        idElement.RemoveChild(id); //Remove the 'source of truth' search string marker
                        idElement.InnerText = columnType; //Add actual value in its place
                        idElement.SetAttribute("columnId", columnId);
                    }
                    else
                    {
                        // A column without a placeholder is added as a copy of the template's
                        // pbr:AdditionalInfo element with its own id, or dropped if the template
                        // has none.
                        XmlElement additionalInfo = (XmlElement)schemaClone.SelectSingleNode("pbr:AdditionalInfo", this.MessageXmlNamespaceManager);
                        if (additionalInfo != null)
                        {
                            additionalInfo = (XmlElement)additionalInfo.Clone();
                            additionalInfo.InnerText = columnType;
                            additionalInfo.SetAttribute("id", columnId);
                            schemaClone.AppendChild(additionalInfo);
                        }
                    }
                }

                //If missed by conditions, make sure items without content are removed
                foreach (XmlElement value in schemaClone.SelectNodes("//value"))
                {
                    // Placeholders left without a matching column are removed, so no value markers
                    // reach the message.
                    value.ParentNode.RemoveChild(value);
                } 

                //Create new node for pbr to stick new info into
                var newElementOfRows = CreateMessageNode(BuildMessageNodeNewItemRelativeXPath);

                //Add contents of this row's schema match to the new node
                foreach (XmlElement child in schemaClone.ChildNodes)
                {
                    newElementOfRows.AppendChild(child.Clone());
                }

                // rowIndex keeps the protocol row id, so gaps from skipped empty rows remain
                // visible in the output.
                newElementOfRows.SetAttribute("questionId", this.ProtocolObjectId);
                newElementOfRows.SetAttribute("rowIndex", row.GetAttribute("id"));

                // When insertBefore is configured but its node child is missing, the row element
                // is built and then not attached.
                if (!BuildMessageNodeInsertBefore)
                {
                    newParentOfRows.AppendChild(newElementOfRows);
                }
                else
                {
                    if (BuildMessageNodeInsertBeforeNode != null)
                    {
                        string xpath = BuildMessageNodeInsertBeforeNode.InnerText;
                        XmlElement before = (XmlElement)newParentOfRows.SelectSingleNode(xpath, this.MessageXmlNamespaceManager);
                        // If the XPath matches nothing, InsertBefore receives null and the row is
                        // added at the end.
                        newParentOfRows.InsertBefore(newElementOfRows, before);
                    }

                }
            }

        }

        private void AddInformationToNode()
        {
            // Joins the values of all parameters with the separator, which defaults to a space.
            // For example, a formlabel "Weight" and a formvalue "70" give "Weight 70".
            string separator = this.BuildMessageNodeActionClone.GetAttribute("separator");
            if (string.IsNullOrEmpty(separator))
            {
                separator = " ";
            }
            string toControl = String.Empty;

            foreach (XmlElement action in BuildMessageNodeActionClone.SelectNodes("parameter"))
            {
                string actionValue = String.Empty;
                if (!string.IsNullOrEmpty(action.GetAttribute("formlabel")))
                {
                    actionValue = ProtocolObjectFieldLabel;
                }
                else if (!string.IsNullOrEmpty(action.GetAttribute("formvalue")))
                {
                    actionValue = ProtocolObjectValue;
                }
                else if (!string.IsNullOrEmpty(action.GetAttribute("item")))
                {
                    // Parameters that reference an item are rejected for this action, and the
                    // exception stops mapping of the object.
                    throw new ArgumentException($"Items not supported in protocol action for {ProtocolObjectId}");
                }

                // The separator is added only after a non-empty result, so an empty first value
                // means the second starts without one.
                if (String.IsNullOrEmpty(toControl))
                {
                    toControl = actionValue;
                }
                else
                {
                    toControl += $"{separator}{actionValue}";
                }
            }


            XmlElement target = this.FindOrCreateTargetElement();
            // Setting InnerText replaces any content the target already had when the last segment
            // was reused.
            target.InnerText = toControl;
            target.SetAttribute("questionId", ProtocolObjectId);
        }

        private void AddItemToMessage()
        {
            // The checks run in order: the toschema flag and a non-empty value, then the absent
            // rule, then checkexists. Only then is anything written.
            if (!this.BuildMessageNodeToSchema || string.IsNullOrEmpty(ProtocolObjectValue)) //Data not meant to be added to schema or empty value due to map specification, or unknown cause
            {
                return;
            }

            if (!string.IsNullOrEmpty(this.BuildMessageNodeAbsentValue)) //Don't add if field of this id is supposed to contain something
            {
                // The leading // searches the whole protocol document for the object named by the
                // absent rule.
                XmlElement absentTest = (XmlElement)this.ProtocolObject.ParentNode.SelectSingleNode($"//prtobjct[@id='{this.BuildMessageNodeAbsentValue}']");
                if (absentTest != null && !string.IsNullOrEmpty(absentTest.GetAttribute("value")))
                {
                    return;
                }
            }

            if (this.BuildMessageNodeCheckExists) //Don't add if item already exists
            {
                // The combined parent and node path is checked, and any existing match blocks the
                // write.
                XmlNode existing = this.MessageXml.SelectSingleNode($"{this.BuildMessageNodeParentXPath}/{this.BuildMessageNodeNewItemRelativeXPath}", this.MessageXmlNamespaceManager);
                if (existing != null)
                {
                    return;
                }
            }

            // Without an action, the value is written as text to the target, with line breaks
            // normalized to CRLF, e.g. "a\nb\r\nc" becomes "a\r\nb\r\nc".
            if (this.BuildMessageNodeActionClone != null) //Copy from Schema - used for non simple items
            {
                string actionId = this.BuildMessageNodeActionClone.GetAttribute("id");

                // Compared case-insensitively; this action builds joined text instead of using a
                // schema template.
                if (actionId.ToLower() ==
                    "addinfotonode") //Insert description to a node based on other values
                {
                    AddInformationToNode();
                }

                else if (!string.IsNullOrEmpty(this.BuildMessageNodeParentXPath))
                {
                    XmlElement schemaTypeTarget = this.FindOrCreateTargetElement();
                    schemaTypeTarget.SetAttribute("questionId", this.ProtocolObjectId);
                    if (ProtocolObjectId.Contains("fpadmin"))
                    {
                        // Ids containing fpadmin are marked as front-page information, the same as
                        // in CreateGenericTableXml.
                        schemaTypeTarget.SetAttribute("FrontPageInformation", "true");
                    }
                    AddSchemaTypeToTarget(schemaTypeTarget);
                }                

            }
            else
            {
                //Fetch destination node
                XmlElement target = this.FindOrCreateTargetElement();

                //Insert text
                target.InnerText = this.ProtocolObjectValue.Replace("\r\n", "\n").Replace("\n", "\r\n"); //Re-code line breaks to single. (Some apps use single line breaks)
                // Plain items carry the lower-cased protocol id, the same as structured ones.
                target.SetAttribute("questionId", this.ProtocolObjectId);
            }

        }

        private void AddSingleRowInfoTable()
        {
            // Produces one text element per non-empty row. For example, table "Arm", row "Left"
            // and columns Sys=120 and Dia=80 give "Arm - Left [Sys:120] [Dia:80]".
            string tablelabel = ProtocolObject.GetAttribute("tablelabel");

            foreach (XmlElement row in ProtocolObject.SelectNodes("row"))
            {
                string rowInfo = String.Empty;
                string rowLabel = row.GetAttribute("rowlabel");

                // When either label is missing the text starts with a space, because only the
                // column part is added below.
                if (!string.IsNullOrEmpty(tablelabel) && !string.IsNullOrEmpty(rowLabel))
                {
                    rowInfo = $@"{tablelabel} - {rowLabel}";
                }

                bool isEmpty = true;
                string columnInfo = string.Empty;
                foreach (XmlElement column in row.SelectNodes("column"))
                {
                    string colValue = column.GetAttribute("value");
                    if (!string.IsNullOrEmpty(colValue))
                    {
                        isEmpty = false;
                    }

                    string colLabel = column.GetAttribute("columnlabel");
                    // Empty columns are still listed, e.g. "[Dia:]", as long as another column in
                    // the row has a value.
                    columnInfo += $"[{colLabel}:{colValue}] ";

                }

                if (!isEmpty)
                {
                    rowInfo += $" {columnInfo}".TrimEnd();

                    XmlElement armResultParent = (XmlElement)this.MessageXml.SelectSingleNode(this.BuildMessageNodeParentXPath, this.MessageXmlNamespaceManager);
                    XmlElement armResultElement = CreateMessageNode(this.BuildMessageNodeNewItemRelativeXPath);
                    armResultElement.InnerText = rowInfo;
                    armResultElement.SetAttribute("questionId", this.ProtocolObjectId);
                    armResultElement.SetAttribute("rowIndex", row.GetAttribute("id"));
                    // columnId comes from the row's first column only.
                    armResultElement.SetAttribute("columnId", row.SelectSingleNode("column/@id").Value);
                    armResultParent.AppendChild(armResultElement);
                }
            }
        }

        private void AddTableToMessage()
        {
            // Both paths are required, and the action must be present because its id is read
            // below.
            if (!string.IsNullOrEmpty(this.BuildMessageNodeParentXPath) &&
                !string.IsNullOrEmpty(this.BuildMessageNodeNewItemRelativeXPath))
            {
                // Compared case-insensitively; any other action id is treated as a schema
                // template.
                if (BuildMessageNodeActionClone.GetAttribute("id").ToLower() == "rowinfotovalue")
                {
                    AddSingleRowInfoTable();
                }
                else
                {
                    AddTableSchemaTypeToTarget();
                }
            }
        }

        private void AddGenericTableToMessage()
        {
            // The parent XPath must resolve; the table container beneath it is reused when present
            // and created otherwise.
            XmlNode messageXmlNode = this.MessageXml.SelectSingleNode(this.BuildMessageNodeParentXPath, this.MessageXmlNamespaceManager);
            XmlNode buildMessageItemTableNode;
            string testForTableElementXPath = $"{this.BuildMessageNodeParentXPath}/{this.BuildMessageNodeNewItemRelativeXPath}";
           
            if (CheckNodeExists(messageXmlNode, testForTableElementXPath))
            { 
                buildMessageItemTableNode = messageXmlNode.SelectSingleNode(this.BuildMessageNodeNewItemRelativeXPath, this.MessageXmlNamespaceManager);
            }
            else
            {
                buildMessageItemTableNode = this.CreateMessageNode(this.BuildMessageNodeNewItemRelativeXPath);
            }

            XmlElement schemaTypeMapperElement = this.GetSchemaTypeElement();
            XmlNode buildMessageTableGenericNode = this.CreateGenericTableXml(schemaTypeMapperElement);
            buildMessageItemTableNode.AppendChild(buildMessageTableGenericNode);
            // AppendChild moves an existing container to the end of the parent before the new
            // table is added to it.
            messageXmlNode.AppendChild(buildMessageItemTableNode);

        }

        private bool CheckNodeExists(XmlNode documentToCheck, string xPath)
        {
            XmlNode messageTestNode = documentToCheck.SelectSingleNode(xPath, this.MessageXmlNamespaceManager);
            // True when the XPath matches at least one node.
            return (messageTestNode == null) ? false : true;
        }

        private XmlElement GetSchemaTypeElement()
        {
            string xpath = $"SchemaTypeMapperDocument/schematypes/schematype[@id='{this.BuildMessageNodeActionClone.GetAttribute("id")}']";
            // The clone is not imported, since CreateGenericTableXml reads only element names from
            // it.
            return (XmlElement)this.SchemaTypeMapperXml.SelectSingleNode(xpath).Clone();
        }

        private XmlNode CreateGenericTableXml(XmlElement schemaTypeMapperElement)
        {
            // The template's first child and its first grandchild give the names of the two
            // wrapper levels around Title, Columns and Rows.
            XmlElement buildMessageTableElement = this.CreateMessageNode(schemaTypeMapperElement.FirstChild.Name);
            XmlNode buildMessageTableOriginal = this.CreateMessageNode(schemaTypeMapperElement.FirstChild.FirstChild.Name);
            XmlNode buildMessageTableTitle = this.CreateMessageNode("gen:Title");
            XmlNode buildMessageTableColumnsOuter = this.CreateMessageNode("gen:Columns");
            XmlNode buildMessageTableRowsOuter = this.CreateMessageNode("gen:Rows");

            buildMessageTableTitle.InnerText = this.ProtocolObject.GetAttribute("tablelabel");
            // The built column and row lists are the ones appended below.
            buildMessageTableColumnsOuter = this.CreateGenericColumnNodes();
            buildMessageTableRowsOuter = this.CreateGenericRowNodes();

            buildMessageTableOriginal.AppendChild(buildMessageTableTitle);
            buildMessageTableOriginal.AppendChild(buildMessageTableColumnsOuter);
            buildMessageTableOriginal.AppendChild(buildMessageTableRowsOuter);
            if (ProtocolObjectId.Contains("fpadmin"))
            {
                buildMessageTableElement.SetAttribute("FrontPageInformation", "true");
            }
            buildMessageTableElement.AppendChild(buildMessageTableOriginal);

            return buildMessageTableElement;
        }

        private XmlNode CreateGenericColumnNodes()
        {
            // Columns come from the first row's children only, numbered from 1 in document order.
            XmlElement protocolObjectFirstRow = (XmlElement)this.ProtocolObject.SelectSingleNode("row");
            XmlNode buildMessageTableColumnsOuter = this.CreateMessageNode("gen:Columns");
            int i = 1;
            foreach (XmlElement rowItem in protocolObjectFirstRow.ChildNodes)
            {
                XmlNode buildMessageTableColumnsInner = this.CreateMessageNode("gen:Column");
                XmlNode buildMessageTableColumnId = this.CreateMessageNode("gen:ColumnId");
                XmlNode buildMessageTableColumnTitle = this.CreateMessageNode("gen:ColumnTitle");
                string rowItemValue = rowItem.GetAttribute("columnlabel");

                buildMessageTableColumnId.InnerText = i.ToString();

                if (rowItemValue != null)
                {
                    buildMessageTableColumnTitle.InnerText = rowItemValue;
                }

                buildMessageTableColumnsInner.AppendChild(buildMessageTableColumnId);
                buildMessageTableColumnsInner.AppendChild(buildMessageTableColumnTitle);
                buildMessageTableColumnsOuter.AppendChild(buildMessageTableColumnsInner);
                i++;
            }
            return buildMessageTableColumnsOuter;
        }

        private XmlNode CreateGenericRowNodes()
        {
            XmlNodeList protocolObjectRows = this.ProtocolObject.SelectNodes("row");
            XmlNode buildMessageTableRowsOuter = this.CreateMessageNode("gen:Rows");
            // Empty rows are skipped without using a number, so ids stay contiguous: rows data,
            // empty, data give RowId 1 and 2 with titles "Row 1" and "Row 2".
            int rowcounter = 1;
            foreach (XmlElement protocolObjectRowElement in protocolObjectRows)
            {
                if (IsEmptyRow(protocolObjectRowElement))
                {
                    continue;
                }

                XmlNode buildMessageTableRowsRow = this.CreateMessageNode("gen:Row");
                XmlNode buildMessageTableRowsRowId = this.CreateMessageNode("gen:RowId");
                XmlNode buildMessageTableRowsRowTitle = this.CreateMessageNode("gen:RowTitle");

                buildMessageTableRowsRowId.InnerText = rowcounter.ToString();
                buildMessageTableRowsRowTitle.InnerText =$"Row {rowcounter}";

                XmlNodeList buildMessageRowCells = protocolObjectRowElement.SelectNodes("column");
                XmlNode buildMessageTableRowsOuterCells = this.CreateMessageNode("gen:Cells");
                // Cells are numbered by position from 1 in each row, not by their column id
                // attribute.
                int coulmncounter = 1;
                foreach (XmlElement cell in buildMessageRowCells)
                {
                    XmlNode buildMessageTableRowsRowsOuter = this.CreateMessageNode("gen:Cell");
                    XmlNode buildMessageTableRowsRowRowId = this.CreateMessageNode("gen:RowId");
                    XmlNode buildMessageTableRowsRowColumnId = this.CreateMessageNode("gen:ColumnId");

                    buildMessageTableRowsRowRowId.InnerText = rowcounter.ToString();
                    buildMessageTableRowsRowColumnId.InnerText = coulmncounter.ToString();

                    string genericValueType = cell.GetAttribute("columntype");
                    XmlNode buildMessageTableRowsRowValue = this.CreateMessageNode("gen:CellValue");

                    switch (genericValueType)
                    {
                        // Date cells are formatted as yyyy-MM-dd when they parse, and every other
                        // type is copied unchanged.
                        case "date":
                            XmlNode genericDateValue = this.CreateMessageNode("gen:GenericDateValue");
                            genericDateValue.InnerText = GetXsdValue(cell, "columntype");
                            buildMessageTableRowsRowValue.AppendChild(genericDateValue);
                            break;
                        default:
                            XmlNode genericStringValue = this.CreateMessageNode("gen:GenericStringValue");
                            genericStringValue.InnerText = cell.GetAttribute("value");
                            buildMessageTableRowsRowValue.AppendChild(genericStringValue);
                            break;
                    }

                    buildMessageTableRowsRowsOuter.AppendChild(buildMessageTableRowsRowRowId);
                    buildMessageTableRowsRowsOuter.AppendChild(buildMessageTableRowsRowColumnId);
                    buildMessageTableRowsRowsOuter.AppendChild(buildMessageTableRowsRowValue);
                    buildMessageTableRowsOuterCells.AppendChild(buildMessageTableRowsRowsOuter);
                    coulmncounter++;
                }
                buildMessageTableRowsRow.AppendChild(buildMessageTableRowsRowId);
                buildMessageTableRowsRow.AppendChild(buildMessageTableRowsRowTitle);
                buildMessageTableRowsRow.AppendChild(buildMessageTableRowsOuterCells);
                buildMessageTableRowsOuter.AppendChild(buildMessageTableRowsRow);
                rowcounter++;
            }

            return buildMessageTableRowsOuter;
        }

        /// <summary>
        /// Each if child of the action is tested against the row and then runs its then or else
        /// commands on the clone, in document order.
        /// </summary>
        private XmlNode ProcessActionIfNodes(XmlNode schemaClone, XmlElement rowData)
        {
            foreach (XmlNode actionIfNode in this.BuildMessageNodeActionClone.SelectNodes("if"))
            {
                bool actionIfNodeConditionMet = false;
                // All attributes of an if must hold. The loop stops at the first one that fails,
                // and an attribute of unknown name counts as false.
                foreach (XmlAttribute actionIfNodeConditionTest in actionIfNode.Attributes)
                {
                    switch (actionIfNodeConditionTest.Name)
                    {
                        case "columnIdValueNullOrEmpty":
                            actionIfNodeConditionMet = ProcessActionIfNode_IsValueNullOrEmpty(rowData, actionIfNodeConditionTest.Value);
                            break;
                    }
                    if (!actionIfNodeConditionMet) //If not meeting any condition, do not check the others
                    {
                        break;
                    }
                }
                schemaClone = ProcessActionIfNode_Statements(schemaClone, actionIfNode, actionIfNodeConditionMet);
            }

            return schemaClone;
        }

        private static bool ProcessActionIfNode_IsValueNullOrEmpty(XmlElement rowData, string actionIfNodeConditionColumnId)
        {
            XmlNode value = rowData.SelectSingleNode($"column[@id='{actionIfNodeConditionColumnId}']/@value");
            // A missing column or a whitespace-only value counts as empty, which is a looser test
            // than the one IsEmptyRow uses.
            return value == null || string.IsNullOrWhiteSpace(value.Value);
        }

        private XmlNode ProcessActionIfNode_Statements(XmlNode schemaClone, XmlNode actionIfNode, bool actionIfNodeConditionMet)
        {
            // Only one branch runs; if that branch is missing, nothing happens.
            XmlNode actionIfElse = actionIfNode.SelectSingleNode(actionIfNodeConditionMet ? "then" : "else");

            if (actionIfElse != null)
            {
                foreach (XmlNode command in actionIfElse.ChildNodes)
                {
                    schemaClone = ProcessActionIfNode_Statement(schemaClone, command);
                }
            }

            return schemaClone;
        }

        /// <summary>
        /// Only deleteNode is handled: it removes every node of the clone that typeMapperXpath
        /// matches. Other command names are ignored.
        /// </summary>
        private XmlNode ProcessActionIfNode_Statement(XmlNode schemaClone, XmlNode command)
        {
            XmlNodeList toDelete;
            switch (command.Name)
            {
                case "deleteNode":
                    // The XPath is resolved with the message namespace manager, so it may use the
                    // message's prefixes.
                    toDelete = schemaClone.SelectNodes(command.Attributes["typeMapperXpath"].Value, this.MessageXmlNamespaceManager);
                    foreach (XmlNode deleteMeNode in toDelete)
                    {
                        deleteMeNode.ParentNode.RemoveChild(deleteMeNode);
                    }
                    break;
            }

            return schemaClone;
        }
    }
}
