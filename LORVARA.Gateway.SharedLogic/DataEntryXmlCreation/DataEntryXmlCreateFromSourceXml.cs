using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using LORVARA.Gateway.SharedLogic.Constants;
using LORVARA.Gateway.SharedLogic.Exceptions;
using LORVARA.Gateway.SharedLogic.Xml;

namespace LORVARA.Gateway.SharedLogic.DataEntryXmlCreation
{
    /// <summary>
    /// Builds the data entry xml. For each protocol question with an object, values are taken from
    /// the source xml through xpaths held in the pre-population xml. They are optionally filtered,
    /// sorted and row-limited with XSLT, then written as prtobjct elements under a prtobjcts root.
    /// </summary>
    internal class DataEntryXmlCreateFromSourceXml
    {
        private XmlDocument ProtocolXmlDoc { get; set; }
        private XmlDocument PrePopulationSourceXmlDoc { get; set; }
        private XmlDocument PrePopulationXmlDoc { get; set; }
        private XmlDocument FilterStylesheetXmlDoc { get; set; }
        private XmlDocument FilterSortStylesheetXmlDoc { get; set; }
        private XmlDocument RequestMessageTypeSchemaXmlDoc { get; set; }
        private string SourceNamespacePrefix { get; set; }
        private string SourceNamespaceUri { get; set; }
        private string ApplicationName { get; set; }

        public DataEntryXmlCreateFromSourceXml(XmlDocument protocolXmlDocument, XmlDocument prePopulationSourceXmlDoc, XmlDocument prePopulationXmlDoc, XmlDocument filterStylesheetXmlDoc, XmlDocument filterSortStylesheetXmlDoc, XmlDocument requestMessageTypeSchemaXmlDoc, string sourceNamespacePrefix, string sourceNamespaceUri, string applicationName)
        {
            this.ProtocolXmlDoc = protocolXmlDocument;
            this.PrePopulationSourceXmlDoc = prePopulationSourceXmlDoc;
            this.PrePopulationXmlDoc = prePopulationXmlDoc;
            this.FilterStylesheetXmlDoc = filterStylesheetXmlDoc;
            this.FilterSortStylesheetXmlDoc = filterSortStylesheetXmlDoc;
            this.RequestMessageTypeSchemaXmlDoc = requestMessageTypeSchemaXmlDoc;
            this.SourceNamespacePrefix = sourceNamespacePrefix;
            this.SourceNamespaceUri = sourceNamespaceUri;
            this.ApplicationName = applicationName;
        }
        /// <summary>
        /// Creates a DataEntryXml document from source data 
        /// </summary>
        /// <returns></returns>
        public XmlDocument Create()
        {
            XmlDocument dataEntryXmlDoc = null;

            try
            {
                dataEntryXmlDoc = CreateDataEntryXmlDoc();
            }
            catch (Exception ex)
            {
                // Every failure is wrapped again here. The outermost exception carries
                // ErrorCreatingDataEntryXml, and the ErrorEnum of the step that actually failed
                // sits on an inner exception.
                throw new GatewayException("Problem creating DataEntry xml. Details: " + ex.Message, ex, ErrorEnum.ErrorCreatingDataEntryXml);
            }

            return dataEntryXmlDoc;
        }
        /// <summary>
        /// Loops through all question nodes which have an object attrib. Use Xpath statements from
        /// the prePopulationXml document to obtain the values from the source drill down data.
        /// (If this Xpath expression has a filter (or filters) then first apply the filters.
        /// If XML for a table is being derived, then sort and restrict the passed in prePopulationSource XML.
        /// Then use the Xpath expression to get the value of the data entry node.
        /// This value will be selected from the (optionally) filtered xml.)  
        /// Then creates the dataEntry xml structure and appends the node.
        /// </summary>
        /// <returns></returns>
        private XmlDocument CreateDataEntryXmlDoc()
        {
            XmlDocument dataEntryXmlDoc = new XmlDocument();
            // Each question that yields data adds one prtobjct child under this root.
            dataEntryXmlDoc.LoadXml("<prtobjcts/>"); //new root element

            XmlNamespaceManager nsManager;
            XmlNodeList questionNodes;
            string patDetailsValue;
            XmlDocument filteredPatientXml;
            string questionId;
            string questionObject;
            string questionPropertyValue;
            string questionType;
            bool hasGenericFilter;
            bool checkPrePopulationXml;

            XmlNodeList prePopFromSourceXpathNodes;
            XmlNode prePopFromSourceXpathNode;

            try
            {
                // Maps SourceNamespacePrefix so that xpaths taken from the pre-population xml, and
                // the "descendant::prefix:..." paths built below, resolve against the source
                // namespace.
                nsManager = XmlNamespaceManagerCreator.Create(this.PrePopulationSourceXmlDoc, this.SourceNamespacePrefix, this.SourceNamespaceUri, this.RequestMessageTypeSchemaXmlDoc);

                //Loop through all question nodes which have an object attrib. Use Xpath statements from
                //the prePopulationXml document to obtain the values from the source drill down data.
                //(If this Xpath expression has a filter (or filters) then first apply the filters.
                //Then use the Xpath expression to get the value of the data entry node.
                //This value will be selected from the (optionally) filtered xml.)
                questionNodes = this.ProtocolXmlDoc.DocumentElement.SelectNodes("/descendant::question[@object!='']");

                // The list comes from an absolute "/descendant::" path. Every question in the
                // protocol with a non-empty object is visited in document order, whatever the
                // context node.
                foreach (XmlNode questionNode in questionNodes)
                {
                    //Reset values appropriately for each question node
                    patDetailsValue = string.Empty;
                    filteredPatientXml = null;
                    questionObject = GetAttributeValue(questionNode, "object");
                    questionPropertyValue = GetAttributeValue(questionNode, "property");
                    questionId = GetAttributeValue(questionNode, "id");
                    questionType = GetAttributeValue(questionNode, "type");
                    hasGenericFilter = CheckQuestionForFilters(questionNode);
                    // Chooses where the value comes from. Tables always take the table path. Radio
                    // and select questions always use the pre-population lookup, because
                    // GetOptionValue reads their Generic filters itself. Other types with Generic
                    // filters go through the filter stylesheet, and the rest use the
                    // pre-population lookup. For example, a text question with filters takes the
                    // table path, and its value then comes from GetMostRecentValue.
                    checkPrePopulationXml = !IsTable(questionType) && (!hasGenericFilter || IsOptionGroup(questionType));

                    try
                    {
                        // In the lookup below, object and property are placed inside single-quoted
                        // XPath literals, so they must not contain an apostrophe.
                        if (checkPrePopulationXml)
                        {
                            //Didn't find filters on a table node. Check the prePopulationXml document.
                            prePopFromSourceXpathNodes = this.PrePopulationXmlDoc.SelectNodes("/questions/question[@object='" + questionObject + "' and @property='" + questionPropertyValue + "']/xpath");
                            prePopFromSourceXpathNode = prePopFromSourceXpathNodes[0];

                            // More than one xpath for the same object and property means a
                            // composed value. The parts are combined through the parent's format
                            // attribute.
                            if (prePopFromSourceXpathNodes.Count > 1)
                            {
                                patDetailsValue = GetPrePopulationSourceValueFromMultipleFields(prePopFromSourceXpathNode, prePopFromSourceXpathNodes, nsManager);
                            }
                            else
                            {
                                if (IsOptionGroup(questionType))
                                {
                                    patDetailsValue = GetPrePopulationSourceOptionGroupValue(prePopFromSourceXpathNode, prePopFromSourceXpathNodes, nsManager, questionNode);
                                }
                                else
                                {
                                    patDetailsValue = GetValue(this.PrePopulationSourceXmlDoc, nsManager, prePopFromSourceXpathNode.InnerText);
                                }
                            }

                        }
                        else
                        {
                            //Get the xpath for the node to get the values for a table.
                            //The XmlDoc object is set to null if the node is neither a valid table type
                            //nor a node which has generic filters.
                            //(e.g. single/absent person object or schedule)
                            prePopFromSourceXpathNode = this.PrePopulationXmlDoc.SelectSingleNode("/questions/question[@object='" + questionObject + "']/xpath");
                            if (prePopFromSourceXpathNode != null)
                            {
                                filteredPatientXml = GetPrePopulationSourceTableValues(prePopFromSourceXpathNode, nsManager, hasGenericFilter, questionId, questionType, questionNode);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new GatewayException("Problem applying Xpath to protocolXml. Details: " + ex.Message, ex, ErrorEnum.ErrorApplyingXpath);
                    }

                    // A question with no filtered document and a blank value produces no prtobjct
                    // element at all. A table whose document has no rows still produces one, with
                    // no row children.
                    if (filteredPatientXml != null || !string.IsNullOrWhiteSpace(patDetailsValue))
                    {
                        //Merge this value into the dataEntryXml
                        switch (questionType)
                        {
                            // Types outside these two groups are skipped, even when a value was
                            // found.
                            case "radio":
                            case "select":
                            case "check":
                            case "text":
                            case "date":
                            case "hidden":
                            case "textArea":
                                AppendDataEntryXmlNodeForField(dataEntryXmlDoc, nsManager, questionId, questionType, questionPropertyValue, filteredPatientXml, patDetailsValue);
                                break;
                            case "table":
                            case "dynaTable":
                            case "giDynaTable":
                                AppendDataEntryXmlNodeForTable(dataEntryXmlDoc, this.PrePopulationXmlDoc, nsManager, questionNode, questionObject, questionId, questionType, filteredPatientXml);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem looping through question nodes when building DataEntry xml. Details: " + ex.Message, ex, ErrorEnum.ErrorLoopingThroughQuestionNodes);
            }

            return dataEntryXmlDoc;
        }
        /// <summary>
        /// Applies filters on the list of source drill down data.
        /// Which can result in only a single node remaining, or the entire list.
        /// </summary>
        /// <param name="prePopulationXml"></param>
        /// <param name="filterStylesheetXml"></param>
        /// <param name="protocolXml"></param>
        /// <param name="questionId"></param>
        /// <param name="nodePatInfo"></param>
        /// <returns></returns>
        private XmlDocument ApplyFilters(XmlDocument prePopulationXml, XmlDocument filterStylesheetXml, XmlDocument protocolXml, string questionId, XmlNode nodePatInfo, string applicationName)
        {

            // The shared filter stylesheet is copied through its markup before templates are
            // added. Templates built for one question therefore never reach the stylesheet used
            // for the next one.
            XmlDocument filterStylesheet = new XmlDocument();
            filterStylesheet.InnerXml = filterStylesheetXml.InnerXml;

            if (nodePatInfo != null)
            {
                // Adds one template per Generic filters element of this question to the copy
                // before the transform runs.
                CreateFilterStylesheet(protocolXml, questionId, prePopulationXml, filterStylesheet, applicationName);

                //Create a new document which is solely comprised of the node which matched the xpath to get patient details.
                XPathDocument xpathPatInfoDocument = ConvertXmlToXPathDocument(nodePatInfo.OuterXml);

                return Transform(xpathPatInfoDocument, filterStylesheet);
            }
            else
            {
                //The patient details node is null. Cannot apply the filters.
                throw new GatewayException("The patient details node is not available to apply the filters to.", ErrorEnum.ErrorSelectingPatientDetailsFromXml);
            }
        }
        /// <summary>
        /// Checks if the question node has a generic restriction (e.g. max 2 rows),
        /// If none exists the method returns 0. Else the specified maximum rows allowed to be passed
        /// through to the GatewayEntry xml is returned.
        /// </summary>
        /// <param name="questionNode"></param>
        /// <returns></returns>
        private static int CheckForMaxRowsRestriction(XmlNode questionNode)
        {
            int count = 0;

            try
            {
                XmlNode filter = questionNode.SelectSingleNode("filters[@type='Generic']");
                if (filter != null)
                {
                    if (filter.Attributes.GetNamedItem("count") != null)
                    {
                        // Only the first Generic filters element is read. A non-numeric count
                        // throws and is reported as
                        // UnexpectedErrorGettingCountAttributeFromGenericFilter. Zero or a
                        // negative number means no row limit.
                        string attrValue = filter.Attributes.GetNamedItem("count").Value;
                        if (!string.IsNullOrWhiteSpace(attrValue))
                            count = int.Parse(attrValue);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem getting the count attribute from the generic filter for question. Details: " + ex.Message, ex, ErrorEnum.UnexpectedErrorGettingCountAttributeFromGenericFilter);
            }

            return count;
        }
        /// <summary>
        /// Checks if the question node has any contained generic filters.
        /// This should be the case for a table type question node.
        /// </summary>
        /// <param name="questionNode"></param>
        /// <returns></returns>
        private static bool CheckQuestionForFilters(XmlNode questionNode)
        {
            XmlNodeList genericFilters = null;
            try
            {
                // The path needs an element in between, so only filter elements nested one level
                // below a Generic filters element count, as inside a filtergroup. Filter elements
                // placed directly under filters are not counted here.
                genericFilters = questionNode.SelectNodes("filters[@type='Generic']/*/filter");
            }
            catch (Exception ex)
            {
                throw new GatewayException("Error checking for question's generic filters: " + ex.Message, ex, ErrorEnum.ErrorSelectingGenericFiltersForQuestion);
            }

            if (genericFilters != null)
                return genericFilters.Count > 0;
            else
                return false;
        }
        /// <summary>
        /// Creates the xml structure for a dataEntry node and appends it to the dataEntry xml param
        /// </summary>
        /// <param name="dataEntryXml"></param>
        /// <param name="nsManager"></param>
        /// <param name="questionId"></param>
        /// <param name="questionType"></param>
        /// <param name="propertyValue"></param>
        /// <param name="filteredPatientXml"></param>
        /// <param name="patDetailsValue"></param>
        private void AppendDataEntryXmlNodeForField(XmlDocument dataEntryXml, XmlNamespaceManager nsManager, string questionId, string questionType, string propertyValue, XmlDocument filteredPatientXml, string patDetailsValue)
        {
            XmlNode dataEntryNode;
            XmlNode nodePatInfo;

            dataEntryNode = dataEntryXml.CreateNode(XmlNodeType.Element, "prtobjct", string.Empty);

            if (dataEntryNode != null)
            {
                // When a filtered document exists, its content decides the value, and the value
                // passed in is overwritten.
                if (filteredPatientXml != null)
                {
                    if (questionType == "check")
                    {
                        // For a check question the value is "true" when filtering left at least
                        // one record and empty otherwise. The source field text itself is not
                        // used.
                        patDetailsValue = filteredPatientXml.DocumentElement.ChildNodes.Count > 0 ? "true" : string.Empty;
                    }
                    else
                    {
                        //select the most recent patInfo node and get the value of the select action. (e.g. Surname = jones)
                        GetMostRecentValue(filteredPatientXml, nsManager, propertyValue, out patDetailsValue, out nodePatInfo);
                    }
                }

                AppendAttribute(dataEntryXml, dataEntryNode, "id", questionId);
                AppendAttribute(dataEntryXml, dataEntryNode, "type", questionType);

                //Convert dates to the GatewayDateFormat
                //(All values are set to an empty string if nothing was found)
                if (questionType == "date" && !string.IsNullOrWhiteSpace(patDetailsValue))
                    patDetailsValue = ConvertToGatewayDateFormat(patDetailsValue);

                AppendAttribute(dataEntryXml, dataEntryNode, "value", patDetailsValue);

                try
                {
                    dataEntryXml.DocumentElement.AppendChild(dataEntryNode);
                }
                catch (Exception ex)
                {
                    throw new GatewayException("Problem appending the data entry xml node to the root node. Details: " + ex.Message, ex, ErrorEnum.ErrorAppendingDataEntryXmlNode);
                }
            }
        }
        /// <summary>
        /// Creates a dataEntry node for a table based question node and appends it to the dataEntryXml param.
        /// </summary>
        /// <param name="dataEntryXml"></param>
        /// <param name="prePopulationXmlDoc"></param>
        /// <param name="nsManager"></param>
        /// <param name="questionNode"></param>
        /// <param name="objectValue"></param>
        /// <param name="questionId"></param>
        /// <param name="questionType"></param>
        /// <param name="filteredPatientXml"></param>
        private static void AppendDataEntryXmlNodeForTable(XmlDocument dataEntryXml, XmlDocument prePopulationXmlDoc, XmlNamespaceManager nsManager, XmlNode questionNode, string objectValue, string questionId, string questionType, XmlDocument filteredPatientXml)
        {
            XmlNode dataEntryParentNode;
            XmlElement dataEntryRowNode;
            XmlElement dataEntryColumnNode;
            XmlNodeList columnNodes;
            string columnPropertyValue;
            string columnValue;
            string columnXpath;
            int rowIndexNumber;
            XmlNode srcNodeForColumn;

            dataEntryParentNode = dataEntryXml.CreateNode(XmlNodeType.Element, "prtobjct", "");

            if (dataEntryParentNode != null)
            {
                AppendAttribute(dataEntryXml, dataEntryParentNode, "id", questionId);
                AppendAttribute(dataEntryXml, dataEntryParentNode, "type", questionType);

                rowIndexNumber = 1;
                // Each child of the root is one row, and row ids count from 1 in sorted order.
                foreach (XmlNode rowNode in filteredPatientXml.DocumentElement)
                {
                    //Append a child row node to the parent.
                    dataEntryRowNode = (XmlElement)dataEntryXml.CreateNode(XmlNodeType.Element, "row", string.Empty);
                    AppendAttribute(dataEntryXml, dataEntryRowNode, "id", rowIndexNumber.ToString());

                    //Get all of the columns from the protocol xml for this table type question node.
                    columnNodes = questionNode.SelectNodes("column");

                    //Create a column node for each of the column children nodes of this table q. node from the protocol xml
                    foreach (XmlNode colNode in columnNodes)
                    {
                        //Loop through the attributes of each column node in the protocol xml.
                        //Use all of the attributes to gain a value for the current column node in the context of the current row.
                        //The value is then appended to the new document.
                        columnValue = string.Empty;
                        columnPropertyValue = GetAttributeValue(colNode, "property");
                        if (!string.IsNullOrWhiteSpace(columnPropertyValue))
                        {
                            // The column xpath is looked up by object and column property and
                            // prefixed with "descendant::", so it is searched anywhere below the
                            // row. A column property with no mapping in the pre-population xml
                            // makes this lookup throw.
                            columnXpath = "descendant::" + prePopulationXmlDoc.SelectSingleNode("/questions/question[@object='" + objectValue + "']/column[@property='" + columnPropertyValue + "']/@xpath").InnerText;
                            srcNodeForColumn = rowNode.SelectSingleNode(columnXpath, nsManager);

                            if (srcNodeForColumn != null)
                                columnValue = srcNodeForColumn.InnerText;

                            // An empty CodeSchemeVersion is written as "Undefined" rather than
                            // left blank.
                            if (string.IsNullOrWhiteSpace(columnValue) && columnPropertyValue.Equals("CodeSchemeVersion"))
                                columnValue = "Undefined";
                        }
                        else
                        {
                            columnValue = string.Empty;
                        }

                        dataEntryColumnNode = (XmlElement)dataEntryXml.CreateNode(XmlNodeType.Element, "column", string.Empty);
                        AppendAttribute(dataEntryXml, dataEntryColumnNode, "id", GetAttributeValue(colNode, "id"));
                        AppendAttribute(dataEntryXml, dataEntryColumnNode, "columnlabel", GetAttributeValue(colNode, "text"));
                        // Date columns are converted only when non-blank. Columns without a
                        // property always get an empty value.
                        if (GetAttributeValue(colNode, "type") == "date")
                        {
                            if (!string.IsNullOrWhiteSpace(columnValue))
                            {
                                columnValue = ConvertToGatewayDateFormat(columnValue);
                            }
                        }
                        AppendAttribute(dataEntryXml, dataEntryColumnNode, "value", (!string.IsNullOrWhiteSpace(columnValue)) ? columnValue : string.Empty);
                        dataEntryRowNode.AppendChild(dataEntryColumnNode);
                    }
                    dataEntryParentNode.AppendChild(dataEntryRowNode);
                    rowIndexNumber++;
                }

                dataEntryXml.DocumentElement.AppendChild(dataEntryParentNode);
            }
        }
        /// <summary>
        /// Gets the value of a given attribute in the nodeIn.
        /// Returns an empty string if not found.
        /// </summary>
        /// <param name="nodeIn"></param>
        /// <param name="attrib"></param>
        /// <returns></returns>
        private static string GetAttributeValue(XmlNode nodeIn, string attrib)
        {
            string returnValue = string.Empty;

            try
            {
                returnValue = nodeIn.Attributes.GetNamedItem(attrib) != null ? nodeIn.Attributes.GetNamedItem(attrib).Value : string.Empty;
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem getting attribute value. Details: " + ex.Message, ex, ErrorEnum.ErrorRetrievingAttributeValue);
            }

            return returnValue;
        }
        /// <summary>
        /// Searches the patDetails xml param for the most recent patInfo node
        /// corresponding to the Record_Date elem, then gets the value of the property
        /// elem from the node. If there are multiple patInfo nodes with the same value,
        /// the first in the list is chosen.
        /// This is mostly used when there are multiple nodes due to source,
        /// e.g. 2 instances of the same person, one from eMPI, the other from CRIS - with different Xpires
        /// so you do not really can retrieve the values from both. If there are 2 records from CRIS, 
        /// the most recent date would be selected regardless of Xpires, which could result in 
        /// duplicate prTicpnt nodes in the new e.g. PRTDMI document, which would fail XSD schema validation
        /// if the CRIS updates are migrated later than the next update via eMPI.
        /// </summary>
        /// <param name="parentNodePatInfo"></param>
        /// <param name="nsManager"></param>
        /// <param name="property"></param>
        /// <param name="patDetailsValue"></param>
        /// <param name="patDetailsNode"></param>
        private void GetMostRecentValue(XmlNode parentNodePatInfo, XmlNamespaceManager nsManager, string property, out string patDetailsValue, out XmlNode patDetailsNode)
        {
            patDetailsValue = string.Empty;
            patDetailsNode = null;
            XmlDocument xmlDocument = new XmlDocument();

            // Works on a copy loaded from the node's markup. The records compared are the copy's
            // root children, and the node handed back belongs to the copy, not to the source
            // document.
            LoadNonNullNodeToXmlDocument(parentNodePatInfo, xmlDocument);

            if (xmlDocument.DocumentElement.ChildNodes != null)
            {
                string defaultDate = string.Empty;
                XmlNode recordDateNode;
                XmlNode patDetails;
                foreach (XmlNode nodePatInfo in xmlDocument.DocumentElement.ChildNodes)
                {
                    // Records without a RecordedDate element take no part in the choice.
                    recordDateNode = nodePatInfo.SelectSingleNode("descendant::" + this.SourceNamespacePrefix + ":RecordedDate", nsManager);
                    if (recordDateNode != null)
                    {
                        // The first child seeds the result, even when its property value is empty.
                        // A later record replaces it only when its date is strictly later, so
                        // among equal dates the earliest in document order is kept. If the first
                        // child has no RecordedDate, the first dated record after it is taken.
                        if (nodePatInfo == xmlDocument.DocumentElement.FirstChild)
                        {
                            //Default the variable values to the first node.
                            defaultDate = recordDateNode.InnerText;
                            // An empty property selects only the record and leaves the value
                            // empty, as when option groups call this method.
                            if (property.Length > 0)
                            {
                                patDetails = nodePatInfo.SelectSingleNode("descendant::" + this.SourceNamespacePrefix + ":" + property, nsManager);
                                if (patDetails != null)
                                    patDetailsValue = patDetails.InnerText;
                            }
                            patDetailsNode = nodePatInfo;
                        }

                        // DateTime.Parse uses the current culture, so a form such as "01/02/2013"
                        // depends on it, and an unparseable date throws FormatException. A record
                        // with an empty date never replaces the current choice.
                        if (recordDateNode.InnerText.Length > 0 && (defaultDate.Length == 0 || DateTime.Parse(recordDateNode.InnerText) > DateTime.Parse(defaultDate)))
                        {
                            //Find more recent nodePatInfo
                            defaultDate = recordDateNode.InnerText;
                            if (property.Length > 0)
                            {
                                patDetails = nodePatInfo.SelectSingleNode("descendant::" + this.SourceNamespacePrefix + ":" + property, nsManager);
                                if (patDetails != null)
                                    patDetailsValue = patDetails.InnerText;
                            }
                            patDetailsNode = nodePatInfo;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the passed in Xpath from the questionNode param to find 
        /// a generic filter with a contained list of option values (q. option group) to filter the patientDetails param by.
        /// Once found, the first row (with the matching generic filter) from the pre-populated source xml (if 1 found), is obtained.
        /// Then the questionNode passed in is then searched for an option node containing a value which
        /// matches the value of the remaining node (the first from the source list), if a node is found the option value
        /// is returned. This patDetailsValue is then ready to be inserted as an attribute into the
        /// DataEntry XML.
        /// </summary>
        /// <param name="questionNode"></param>
        /// <param name="nodePatInfo"></param>
        /// <param name="nsManager"></param>
        /// <returns></returns>
        private string GetOptionValue(XmlNode questionNode, XmlNode nodePatInfo, XmlNamespaceManager nsManager)
        {
            string patDetailsValue = string.Empty;

            try
            {
                // Any Generic filters under the question switch to scheme matching. Otherwise the
                // record text is matched against the options' text or value.
                XmlNodeList genericFilters = questionNode.SelectNodes("descendant::filters[@type='Generic']");
                if (genericFilters != null && genericFilters.Count > 0)
                {
                    //Find the scheme filters
                    XmlNode parent = nodePatInfo.ParentNode;
                    // Code and Scheme are read from the record's parent, so they may sit beside
                    // the record rather than inside it. Both must exist, or the lookup throws and
                    // is reported as ErrorGettingOptionAttibute.
                    string code = parent.SelectSingleNode("descendant::" + this.SourceNamespacePrefix + ":Code", nsManager).InnerText;
                    string scheme = parent.SelectSingleNode("descendant::" + this.SourceNamespacePrefix + ":Scheme", nsManager).InnerText;
                    // Normalises the scheme to a leading capital and lower-case rest, e.g. "ABC"
                    // becomes "Abc", to match the filtergroup scheme attributes. An empty scheme
                    // throws here.
                    scheme = scheme.Substring(0, 1).ToUpper() + scheme.Substring(1, scheme.Length - 1).ToLower();

                    XmlNodeList schemeFilters = questionNode.SelectNodes("descendant::filters[@type='Generic']/filtergroup[@scheme='" + scheme + "']/filter/@value");
                    foreach (XmlNode schemeAttribute in schemeFilters)
                    {
                        string schemeValue = schemeAttribute.Value;
                        // Each filter value is an unanchored regular expression, so "12" also
                        // matches the code "A123". The first match in document order decides. The
                        // loop stops there even if that filter has no option ancestor, and then
                        // the value stays empty.
                        if (Regex.IsMatch(code, schemeValue))
                        {
                            XmlNode parentOption = schemeAttribute.SelectSingleNode("ancestor::option");
                            if (parentOption != null)
                                patDetailsValue = parentOption.Attributes.GetNamedItem("value").Value;
                            break;
                        }
                    }
                }
                else
                {
                    //If no scheme filters were returned, these are option filters.
                    string optionFilter = nodePatInfo.InnerText;

                    // The option's value attribute is stored, whether the record text matched the
                    // option's text or its value.
                    XmlNode option = questionNode.SelectSingleNode("descendant::option[@text='" + optionFilter + "' or @value='" + optionFilter + "']");
                    if (option != null)
                        patDetailsValue = option.Attributes.GetNamedItem("value").Value;
                }
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem getting 'option' attribute value. Details: " + ex.Message, ex, ErrorEnum.ErrorGettingOptionAttibute);
            }

            return patDetailsValue;
        }
        /// <summary>
        /// Returns true if the passed in question type param is an option group type, else returns false.
        /// </summary>
        /// <param name="questionType"></param>
        /// <returns></returns>
        private static bool IsOptionGroup(string questionType)
        {
            return questionType == "radio" || questionType == "select";
        }
        /// <summary>
        /// Returns true if the passed in question type param is a table type,
        /// else returns false.
        /// </summary>
        /// <param name="questionType"></param>
        /// <returns></returns>
        private static bool IsTable(string questionType)
        {
            return (questionType == "table" || questionType == "dynaTable" || questionType == "giDynaTable");
        }
        /// <summary>
        /// Uses the OuterXml property of the nodeIn param to load the xmlDocument param
        /// argument if it is not null.
        /// </summary>
        /// <param name="nodePatInfo"></param>
        /// <param name="xmlDocument"></param>
        private static void LoadNonNullNodeToXmlDocument(XmlNode nodePatInfo, XmlDocument xmlDocument)
        {
            if (nodePatInfo != null)
            {
                try
                {
                    // LoadXml replaces any content the target document already has. A null node
                    // leaves the document as it was.
                    xmlDocument.LoadXml(nodePatInfo.OuterXml);
                }
                catch (Exception ex)
                {
                    throw new GatewayException("Problem loading the patient details xml into an xml document, Details: " + ex.Message, ex, ErrorEnum.ErrorLoadingXml);
                }
            }
        }
        /// <summary>
        /// Gets the node from the document, using the passed in xpath to
        /// retrieve the required node.
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="nsManager"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private static XmlNode GetNode(XmlDocument xmlDocument, XmlNamespaceManager nsManager, string xpath)
        {
            XmlNode returnNode = null;
            //The whitespace check stops a System.AccessViolationException in the .Net environment
            //when the xpath to be applied (whilst not Null) is empty.
            if (!string.IsNullOrWhiteSpace(xpath))
            {
                try
                {
                    returnNode = xmlDocument.SelectSingleNode(xpath, nsManager);
                }
                catch (Exception ex)
                {
                    throw new GatewayException("Problem selecting the patient details for this question. xpath=" + xpath + ", Details: " + ex.Message, ex, ErrorEnum.ErrorSelectingPatientDetailsFromXml);
                }
            }

            return returnNode;
        }
        /// <summary>
        /// Selects a single node from the passed in doc
        /// </summary>
        /// <param name="xmlDocument"></param>
        /// <param name="nsManager"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private static string GetValue(XmlDocument xmlDocument, XmlNamespaceManager nsManager, string xpath)
        {
            XmlNode nodePatInfo = GetNode(xmlDocument, nsManager, xpath);
            return (nodePatInfo == null) ? string.Empty : nodePatInfo.InnerText;
        }
        /// <summary>
        /// Sorts and restricts the passed in source xml, by loading it as an XmlPath doc,
        /// then transforming it with the sort stylesheet, the result is asigned to the output doc,
        /// which then has the max row restriction applied (count=""),
        /// then returns this doc (with the xml header/root node intact)
        /// </summary>
        /// <param name="prePopulationSourceXml"></param>
        /// <param name="filterSortStylesheetXml"></param>
        /// <param name="maxRows"></param>
        /// <returns></returns>
        private static XmlDocument SortAndRestrictSelectedPrePopulationSource(XmlDocument prePopulationSourceXml, XmlDocument filterSortStylesheetXml, int maxRows)
        {
            XmlDocument filteredPatientXml = null;

            try
            {
                //Create an xpath document from the selected node
                XPathDocument xpathPatInfoDocument = ConvertXmlToXPathDocument(prePopulationSourceXml.OuterXml);

                // Sorting runs before the row limit, so the rows kept are the first in sorted
                // order, not in source order.
                filteredPatientXml = Transform(xpathPatInfoDocument, filterSortStylesheetXml);

                // Count - the max count for table type nodes (Generic Filters)
                if (maxRows > 0)
                {
                    //Create an xmlDoc consisting of the root level with the permitted rows as its child nodes.
                    XmlNodeList maxRowNodes = filteredPatientXml.SelectNodes("*/child::*[position() <= " + maxRows.ToString() + "]");

                    if (maxRowNodes != null)
                    {
                        XmlNode maxRowsNode = null;

                        foreach (XmlNode maxRowNode in maxRowNodes)
                        {
                            // A shallow clone keeps the root's name and attributes without its
                            // rows. Only the permitted rows are added back.
                            if (maxRowsNode == null)
                                maxRowsNode = maxRowNode.ParentNode.CloneNode(false); //first node found, clone it

                            if (maxRowsNode != null)
                                maxRowsNode.AppendChild(maxRowNode.CloneNode(true));
                        }

                        // Reloading replaces the whole content of filteredPatientXml with the
                        // trimmed root. When there are no rows, nothing is reloaded and the sorted
                        // document is returned unchanged.
                        if (maxRowsNode != null)
                            LoadNonNullNodeToXmlDocument(maxRowsNode, filteredPatientXml);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem sorting and restricting the selected patient details. Details: " + ex.Message, ex, ErrorEnum.UnexpectedErrorSortingAndRestrictingSelectedPatientDetails);
            }

            return filteredPatientXml;
        }
        /// <summary>
        /// If the prePopFromSourceXpathNode param has a format attrib, gets all the values
        /// of the separate nodes which make up the patDetailsValue and returns it
        /// in the format specified.
        /// Else returns empty string.
        /// </summary>
        /// <param name="prePopFromSourceXpathNode"></param>
        /// <param name="prePopFromSourceXpathNodes"></param>
        /// <param name="nsManager"></param>
        /// <returns></returns>
        private string GetPrePopulationSourceValueFromMultipleFields(XmlNode prePopFromSourceXpathNode, XmlNodeList prePopFromSourceXpathNodes, XmlNamespaceManager nsManager)
        {
            string patDetailsValue = string.Empty;
            // format and separator come from the question element that holds the xpath nodes, and
            // the separator defaults to one space. Without a format the result is empty, even when
            // the fields have data.
            string format = prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("format") != null ? prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("format").Value : string.Empty;
            string separator = prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("separator") != null ? prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("separator").Value : " ";

            if (format.Length > 0)
            {
                string maskedVal = format;

                int ctr = 0;
                // Column 0 holds each field's value and column 1 its id, in the document order of
                // the xpath nodes. Nodes with blank xpath text leave both cells null.
                string[,] vals = new string[prePopFromSourceXpathNodes.Count, 2];
                string id;
                foreach (XmlNode currNode in prePopFromSourceXpathNodes)
                {
                    id = GetAttributeValue(currNode, "id");
                    if (!string.IsNullOrWhiteSpace(currNode.InnerText))
                    {
                        patDetailsValue = GetValue(this.PrePopulationSourceXmlDoc, nsManager, currNode.InnerText);
                        vals[ctr, 0] = patDetailsValue;
                        vals[ctr, 1] = id;
                    }
                    ctr = ctr + 1;
                }

                // Finds the last field with data so that no separator follows it.
                int lastWithValue = -1;
                ctr = 0;
                for (; ctr <= vals.GetUpperBound(0); ctr++)
                {
                    if (!string.IsNullOrWhiteSpace(vals[ctr, 0]))
                        lastWithValue = ctr;
                }

                ctr = 0;
                for (; ctr <= vals.GetUpperBound(0); ctr++)
                {
                    patDetailsValue = vals[ctr, 0] ?? string.Empty;
                    id = vals[ctr, 1] ?? string.Empty;

                    //Not Null or Empty
                    if (!string.IsNullOrWhiteSpace(patDetailsValue))
                    {
                        //Check for the last column of values with actual data
                        if (ctr != lastWithValue)
                            patDetailsValue = patDetailsValue + separator;

                        // Every non-empty value except the last one with data gets the separator.
                        // For example, format "[t][f][l]" with values "Mr", "" and "Smith" and the
                        // default separator gives "Mr Smith". Placeholders of empty fields are
                        // removed.
                        maskedVal = maskedVal.Replace("[" + id + "]", patDetailsValue);
                    }
                    else
                    {
                        maskedVal = maskedVal.Replace("[" + id + "]", string.Empty);
                    }
                }

                // If no placeholder was replaced, the format text is unchanged, and the result is
                // empty rather than the raw format.
                if (maskedVal != format)
                    patDetailsValue = maskedVal;
                else
                    patDetailsValue = string.Empty;
            }

            return patDetailsValue;
        }
        /// <summary>
        /// Selects the node from the PrePopulationSourceXmlDoc using the passed in prePopFromSourceXpathNode.InnerText xpath,
        /// if the node was found it loops through all of the Option nodes for the passed in protocolQuestionNode param which
        /// has its properties filtered by the pass in prePopFromSourceXpathNodes param, until a core attrib of the option node
        /// matches the corresponding attrib in the PrePopulationSourceXmlDoc node.
        /// </summary>
        /// <param name="prePopFromSourceXpathNode"></param>
        /// <param name="prePopFromSourceXpathNodes"></param>
        /// <param name="nsManager"></param>
        /// <param name="protocolQuestionNode"></param>
        /// <returns></returns>
        private string GetPrePopulationSourceOptionGroupValue(XmlNode prePopFromSourceXpathNode, XmlNodeList prePopFromSourceXpathNodes, XmlNamespaceManager nsManager, XmlNode protocolQuestionNode)
        {
            XmlNode patDetailsNode;
            string patDetailsValue = string.Empty;
            string sourceFilter = prePopFromSourceXpathNode.InnerText;

            // Blank xpath text gives an empty value without touching the source.
            if (sourceFilter.Length > 0)
            {

                // multiple must be "true" or "false" in any case, and other text throws
                // FormatException. When the attribute is absent, the selected node itself is the
                // record.
                bool multiple = (prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("multiple") != null) ? bool.Parse(prePopFromSourceXpathNode.ParentNode.Attributes.GetNamedItem("multiple").Value) : false;
                patDetailsNode = GetNode(this.PrePopulationSourceXmlDoc, nsManager, sourceFilter);
                if (patDetailsNode != null)
                {

                    //Empty xmlnode to contain the most recent Node
                    XmlNode patDetailsMostRecentNode = null;
                    // The selected node's children are the candidate records, and the most
                    // recently dated one is used. The property is empty, so only the record is
                    // picked, and its value comes from GetOptionValue.
                    if (multiple)
                    {
                        //Gets a node from the doc and the most recent value based on the property
                        GetMostRecentValue(patDetailsNode, nsManager, string.Empty, out patDetailsValue, out patDetailsMostRecentNode);
                    }
                    else
                    {
                        //The return node is just the node selected from the XpathNode.
                        patDetailsMostRecentNode = patDetailsNode;
                    }

                    if (patDetailsMostRecentNode != null)
                    {
                        //Gets the value of the option node corresponding to this particular node
                        patDetailsValue = GetOptionValue(protocolQuestionNode, patDetailsMostRecentNode, nsManager);
                    }
                }
            }

            return patDetailsValue;
        }
        /// <summary>
        /// If Filters are found with the passed in hasFilters bool param set.
        /// The filters are applied (to support single object types, such as person,schedule,etc.)
        /// else if the question type is a table type node,
        /// an XmlDoc is created from the node found with use of xpath passed in to get the values.
        /// If the doc is not null, the value of the Count attribute is retrieved (if present),
        /// the doc is sorted and restricted by max rows (count attrib).
        /// </summary>
        /// <param name="prePopFromSourceXpathNode"></param>
        /// <param name="nsManager"></param>
        /// <param name="hasFilters"></param>
        /// <param name="questionId"></param>
        /// <param name="questionType"></param>
        /// <param name="protocolQuestionNode"></param>
        /// <returns></returns>
        private XmlDocument GetPrePopulationSourceTableValues(XmlNode prePopFromSourceXpathNode, XmlNamespaceManager nsManager, bool hasFilters, string questionId, string questionType, XmlNode protocolQuestionNode)
        {
            XmlDocument filteredPatientXml = null;

            string sourceFilter = prePopFromSourceXpathNode.InnerText;
            if (sourceFilter.Length > 0)
            {
                XmlNode patDetailsNode = GetNode(this.PrePopulationSourceXmlDoc, nsManager, sourceFilter);
                // With filters, the selected node goes through the generated filter stylesheet for
                // any question type. Without filters, only table types copy the node, so other
                // types get null and produce nothing.
                if (hasFilters)
                {
                    if (patDetailsNode != null)
                    {
                        //If a filtered node for the question id can be found, the xpath used to select the value is discarded
                        filteredPatientXml = ApplyFilters(this.PrePopulationXmlDoc, this.FilterStylesheetXmlDoc, this.ProtocolXmlDoc, questionId, patDetailsNode, this.ApplicationName);
                    }
                }
                else
                {
                    //Don't search for 'count' restriction on non masterRow tables
                    if (IsTable(questionType))
                    {
                        if (patDetailsNode != null)
                        {
                            //Creates a new XmlDocument based on the XmlNode obtained from the source xml
                            filteredPatientXml = new XmlDocument();
                            LoadNonNullNodeToXmlDocument(patDetailsNode, filteredPatientXml);
                        }
                    }
                }

                // Both paths are then sorted and row-limited, including filtered questions that
                // are not tables.
                if (filteredPatientXml != null)
                {
                    //Count - the max count for table type nodes (Generic Filters)
                    int maxRows = CheckForMaxRowsRestriction(protocolQuestionNode);
                    filteredPatientXml = SortAndRestrictSelectedPrePopulationSource(filteredPatientXml, this.FilterSortStylesheetXmlDoc, maxRows);
                }
            }
            return filteredPatientXml;
        }
        /// <summary>
        /// Appends the passed in filter node to the stylesheet appropriately
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="attribValue"></param>
        /// <param name="stylesheetXml"></param>
        private static void AppendToStylesheet(string filter, string attribValue, XmlDocument stylesheetXml)
        {
            try
            {
                string xslt = "http://www.w3.org/1999/XSL/Transform";
                XmlNode filterTemplate = stylesheetXml.CreateNode(XmlNodeType.Element, "xsl", "template", xslt);
                AppendAttribute(stylesheetXml, filterTemplate, "match", attribValue);

                XmlNode filterNode = stylesheetXml.CreateNode(XmlNodeType.Element, "xsl", "if", xslt);
                AppendAttribute(stylesheetXml, filterNode, "test", filter);

                XmlNode copyLocalNode = stylesheetXml.CreateNode(XmlNodeType.Element, "xsl", "copy-of", xslt);
                AppendAttribute(stylesheetXml, copyLocalNode, "select", ".");
                filterNode.AppendChild(copyLocalNode);

                filterTemplate.AppendChild(filterNode);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(stylesheetXml.NameTable);
                nsmgr.AddNamespace("xsl", xslt);
                // The stylesheet must hold a top-level template matching '*'. Without it this
                // lookup returns null, the insert throws, and the failure is reported as
                // ErrorCreatingPrePopulationStylesheet. A name pattern has a higher default
                // priority than '*', so elements named by the card object use the new template.
                // They are copied whole only when the test holds and produce nothing otherwise.
                XmlNode allElementsNode = stylesheetXml.DocumentElement.SelectSingleNode("/xsl:stylesheet/xsl:template[@match='*']", nsmgr);

                allElementsNode.ParentNode.InsertAfter(filterTemplate, allElementsNode);
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem creating pre-population stylesheet. Details: " + ex.Message, ex, ErrorEnum.ErrorCreatingPrePopulationStylesheet);
            }
        }
        /// <summary>
        /// Loads the passed in stylesheet into a compiled .Net Xslt transform,
        /// transforms the input XPathDocument with it (leaving the input untouched)
        /// and returns the transformed document.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="stylesheet"></param>
        /// <returns></returns>
        private static XmlDocument Transform(XPathDocument input, IXPathNavigable stylesheet)
        {
            XslCompiledTransform xslTrans = new XslCompiledTransform();
            try
            {
                // These settings disable document() and enable embedded script. The null resolver
                // means xsl:import and xsl:include are not resolved, so the stylesheet has to be
                // self-contained.
                xslTrans.Load(stylesheet, new XsltSettings(false, true), null);
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem loading patient details filter stylesheet. Details: " + ex.Message, ex, ErrorEnum.ErrorLoadingFilterStylesheet);
            }

            XmlDocument transformedDoc = null;
            try
            {
                StringWriter writer = new StringWriter();
                XmlTextWriter xmlTextWriter = new XmlTextWriter(writer);

                // Create an argument list
                XsltArgumentList xArgList = new XsltArgumentList();

                // Add external object to global scope using namespace URI
                xArgList.AddExtensionObject("urn:xsltExtension-DateMatch", new XsltDateMatch());

                //Register namespaces for external functions
                xArgList.AddExtensionObject("urn:xsltExtension-RegularExpression", new XsltRegularExpression());
                // The generated filter tests call these objects through the prefixes DatMatObj,
                // RegExpObj and SchMatObj. The stylesheet has to bind those prefixes to these URNs
                // for the calls to reach them.
                xArgList.AddExtensionObject("urn:xsltExtension-SchemeMatch", new XsltSchemeMatch());
                xslTrans.Transform(input, xArgList, xmlTextWriter);

                XmlDocument outputDoc = new XmlDocument();
                // The output is written as text and parsed again, so the transform must emit one
                // root element. Otherwise LoadXml throws, and the failure is reported as
                // ErrorApplyingFilterStylesheet.
                outputDoc.LoadXml(writer.ToString());
                transformedDoc = outputDoc;
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem applying stylesheet. Details: " + ex.Message, ex, ErrorEnum.ErrorApplyingFilterStylesheet);
            }

            return transformedDoc;
        }
        /// <summary>
        /// Converts an xml string into an XPathDocument object.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private static XPathDocument ConvertXmlToXPathDocument(string xml)
        {
            XPathDocument xmlDoc = null;
            try
            {
                xmlDoc = new XPathDocument(new StringReader(xml));
            }
            catch (Exception ex)
            {
                throw new GatewayException("An error occurred loading the xml into the XPathDocument object. Detail:" + ex.Message, ex, ErrorEnum.ErrorLoadingXml);
            }

            return xmlDoc;
        }
        /// <summary>
        /// Creates a filter stylesheet for all generic filter nodes corresponding
        /// to the matching question id from the ProtocolXmlDoc, using existing protocol.XML
        /// nodes and then converting them into XSLT functions (comptdible with .Net 
        /// xslt parser) by using the PrePopulationXmlDoc, starting from the values in
        /// the attributes of the filter, to select the xpath expression along its ancestors 
        /// to its root node. Once selected, the branches of the sub tree of the node found,
        /// is then merged into an appropriate fragment of XSLT code which is then
        /// merged into the stylesheet which is then appropriately appended to the global stylesheetXml doc passed in.
        /// </summary>
        private void CreateFilterStylesheet(XmlDocument protocolXml, string questionId, XmlDocument prePopulationXml, XmlDocument filterStylesheetXml, string appName)
        {
            XmlNodeList genericFilternodeList = null;
            // The path is absolute, so every question in the protocol with this id is searched.
            // Each of their Generic filters elements produces its own template.
            try
            {
                //Get all filter nodes
                genericFilternodeList = protocolXml.DocumentElement.SelectNodes("/descendant::question[@id='" + questionId + "']/filters[@type='Generic']");
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem retrieving the filters nodes from the protocol xml. Details: " + ex.Message, ex, ErrorEnum.ErrorRetrievingFiltersCollection);
            }

            if (genericFilternodeList != null)
            {
                string genericFilterExpression;
                string cardObject;
                foreach (XmlNode genericFilterNode in genericFilternodeList)
                {
                    genericFilterExpression = string.Empty;

                    try
                    {
                        // Pulls back from prepopulation source XML, based on object
                        cardObject = genericFilterNode.ParentNode.Attributes.GetNamedItem("object").Value;
                    }
                    catch (Exception ex)
                    {
                        throw new GatewayException("Problem retrieving the 'object' attribute value from the 'question' node in the protocol xml. Details: " + ex.Message, ex, ErrorEnum.ErrorRetrievingObjectAttributeValue);
                    }

                    try
                    {
                        // The question's object is mapped to the node text held in the
                        // pre-population xml, and that text becomes the template match pattern.
                        // Any prefix in it must therefore be declared in the filter stylesheet, as
                        // must the source prefix used in the tests. A missing mapping throws and
                        // is reported as ErrorRetrievingNodeInnerText.
                        cardObject = prePopulationXml.SelectSingleNode("//question[@object='" + cardObject + "']/node").InnerText;
                    }
                    catch (Exception ex)
                    {
                        throw new GatewayException(ex.Message, ex, ErrorEnum.ErrorRetrievingNodeInnerText);
                    }

                    XmlNodeList filterGroupNodes = genericFilterNode.ChildNodes;
                    foreach (XmlNode filterGroupNode in filterGroupNodes)
                    {
                        if (filterGroupNode.Name.Equals("filtergroup"))
                        {
                            string scheme = string.Empty;
                            string system = string.Empty;
                            if (filterGroupNode.Attributes.Count > 0)
                            {
                                // A filter group applies only when its system attribute equals the
                                // application name, ignoring case, or when it has no system.
                                // Groups for other systems add nothing to the expression.
                                scheme = filterGroupNode.Attributes.GetNamedItem("scheme") != null ? filterGroupNode.Attributes.GetNamedItem("scheme").Value : string.Empty;
                                system = filterGroupNode.Attributes.GetNamedItem("system") != null ? filterGroupNode.Attributes.GetNamedItem("system").Value : string.Empty;
                            }

                            //Check system attribute (if any) against the current applicationName
                            if (system.ToLower() == appName.ToLower() || system == string.Empty)
                            {
                                genericFilterExpression += "(";
                                if (!string.IsNullOrWhiteSpace(scheme))
                                {
                                    // Records pass this part only when their Scheme text matches
                                    // the group's scheme through the SchemeMatch extension object.
                                    genericFilterExpression += "SchMatObj:SchemeMatch(string(descendant::" + this.SourceNamespacePrefix + ":Scheme/text()), '" + scheme + "') and ";

                                }

                                foreach (XmlNode filterNode in filterGroupNode.ChildNodes)
                                {
                                    if (filterNode.Name.Equals("filter"))
                                    {
                                        string property = string.Empty;
                                        string comparison = string.Empty;
                                        string value = string.Empty;

                                        // Any attribute other than property, comparison or value
                                        // on a filter throws, so a new filter attribute needs its
                                        // own case here.
                                        foreach (XmlAttribute attr in filterNode.Attributes)
                                        {
                                            switch (attr.Name)
                                            {
                                                case "property":
                                                    property = attr.Value;
                                                    break;
                                                case "comparison":
                                                    comparison = attr.Value;
                                                    break;
                                                case "value":
                                                    value = attr.Value;
                                                    break;
                                                default:
                                                    throw new GatewayException(string.Format("Unknwon filter type: {0}", attr.Name), ErrorEnum.UnexpectedError);
                                            }
                                        }

                                        // Filters whose property is "[count]" add no condition to
                                        // the test.
                                        if (property != "[count]")
                                        {
                                            //If the card object is family condition, prepend the Xpath with an loose matching search 'descendant::'
                                            //which will search all child nodes of the contained parent node until it finds a match.
                                            string cardObjectXpathTokenPrepend = cardObject == "pps:FamilyCondition" ? "descendant::" : string.Empty;
                                            switch (comparison)
                                            {
                                                case "equals":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + "='" + value + "' and ";
                                                    break;
                                                case "notequals":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + "!='" + value + "' and ";
                                                    break;
                                                // In XPath 1.0 the relational operators turn both
                                                // sides into numbers, so lessthan, atleast, morethan
                                                // and atmost compare numerically even though the
                                                // value is quoted. A non-numeric property text or
                                                // value gives NaN and the condition is false. equals
                                                // and notequals compare as strings, and both are
                                                // false when the property element is absent.
                                                case "lessthan":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + "<'" + value + "' and ";
                                                    break;
                                                case "atleast":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + ">='" + value + "' and ";
                                                    break;
                                                case "morethan":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + ">'" + value + "' and ";
                                                    break;
                                                case "atmost":
                                                    genericFilterExpression += cardObjectXpathTokenPrepend + this.SourceNamespacePrefix + ":" + property + "<='" + value + "' and ";
                                                    break;
                                                case "days":
                                                    //This is an external function within the external XsltFunctions assembly fragment.
                                                    genericFilterExpression += "DatMatObj:DateMatch('" + value + "', string(descendant::" + this.SourceNamespacePrefix + ":" + property + "/text())) and ";
                                                    break;
                                                case "pattern":
                                                    //This is an external function within the external XsltFunctions assembly fragment.
                                                    genericFilterExpression += "RegExpObj:RegexMatch('" + value + "', string(descendant::" + this.SourceNamespacePrefix + ":" + property + "/text())) and ";
                                                    break;
                                                case "notpattern":
                                                    //This is an external function within the external XsltFunctions assembly fragment.
                                                    genericFilterExpression += "not(RegExpObj:RegexMatch('" + value + "', string(descendant::" + this.SourceNamespacePrefix + ":" + property + "/text()))) and ";
                                                    break;
                                                // An unknown comparison adds no condition for this
                                                // filter.
                                                default:
                                                    break;

                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A filter group is written as "(cond and cond and ", so the trailing "
                        // and " (5 characters) is cut, the group is closed and " or " is added.
                        // For example, a group with one equals filter becomes "(src:Status='A') or
                        // ".
                        if (genericFilterExpression.Length > 0)
                            genericFilterExpression = genericFilterExpression.Remove(genericFilterExpression.Length - 5, 5) + ") or ";//5 chars to remove - space 'and' space

                    }
                    // Drops the final " or " (4 characters). This leaves e.g. "(src:Status='A') or
                    // (src:Type!='B')" as the xsl:if test.
                    if (genericFilterExpression.Length > 0)
                        genericFilterExpression = genericFilterExpression.Remove(genericFilterExpression.Length - 4, 4);

                    //Gets all the filter nodes for a particular card and appends the code fragment to the stylesheetXml passed in.
                    AppendToStylesheet(genericFilterExpression, cardObject, filterStylesheetXml);
                }
            }
            else
            {
                throw new GatewayException(ErrorEnum.ErrorRetrievingFiltersCollection);
            }
        }
        /// <summary>
        /// Creates an attribute node and appends it to the passed in xmlNode
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="xmlNode"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        private static void AppendAttribute(XmlDocument xmlDoc, XmlNode xmlNode, string name, string value)
        {
            try
            {
                XmlAttribute nodeAttrib = (XmlAttribute)xmlDoc.CreateNode(XmlNodeType.Attribute, name, string.Empty);
                nodeAttrib.Value = value;
                xmlNode.Attributes.Append(nodeAttrib);
            }
            catch (Exception ex)
            {
                throw new GatewayException("Problem appending or creating attribute node: " + name + ". Details: " + ex.Message, ex, ErrorEnum.ProblemCreatingOrAppendingAttributeNode);
            }
        }
        /// <summary>
        /// Gateway date format : 31-DEC-2013
        /// Source data date format : 2013-12-31
        /// </summary>
        /// <param name="dateValue"></param>
        /// <returns></returns>
        private static string ConvertToGatewayDateFormat(string dateValue)
        {
            string dataFormattedAsGatewayDate = string.Empty;

            try
            {
                string[] gatewayDateBits = dateValue.Split("-".ToCharArray());
                // Splits a yyyy-MM-dd value on '-' and rebuilds it as day-month-year, e.g.
                // "2013-12-31" becomes "31-Dec-2013" under an English culture. The month text is
                // the first three letters of the current culture's month name, so its language and
                // case follow that culture. int.Parse drops leading zeros, so "2013-01-05" becomes
                // "5-Jan-2013". A value without three numeric dash-separated parts, such as one
                // carrying a time, throws and is reported as ErrorConvertingStringToDate.
                dataFormattedAsGatewayDate = string.Format("{0}-{1}-{2}", int.Parse(gatewayDateBits[2]), CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(int.Parse(gatewayDateBits[1])).Substring(0, 3), int.Parse(gatewayDateBits[0]));
            }
            catch (Exception ex)
            {
                throw new GatewayException(ex.Message, ex, ErrorEnum.ErrorConvertingStringToDate);
            }

            return dataFormattedAsGatewayDate;
        }
    }
}
