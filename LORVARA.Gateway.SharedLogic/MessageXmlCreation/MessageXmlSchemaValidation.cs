using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORVARA.Gateway.SharedLogic.Xml;
using LORVARA.Gateway.SharedLogic.Exceptions;


namespace LORVARA.Gateway.SharedLogic.MessageXmlCreation
{
#region MessageXmlSchemaValidation

    /// <summary>
    /// Class to assist with validating and extracting schema errors from a scimessage xml instance
    /// </summary>
    public class MessageXmlSchemaValidation
    {
        #region Methods
        
        /// <summary>
        /// Utility to validate a message xml with temporary protocol information attributes
        /// </summary>
        /// <param name="physicalPathToSchemaFile">the path to the schema file</param>
        /// <param name="targetNamespace">the validation namespace</param>
        /// <param name="messageXml">the message xml document instance to validate</param>
        /// <param name="dataEntryXml">the data entry used to support meaningful error reporting</param>
        /// <param name="ignoreLegacySchemaErrors">whether to ignore legacy schema errors</param>
        /// <exception cref="MessageXmlSchemaValidationException">Thrown if there are any validation errors</exception>
        public static void ValidateWithTemporaryAttributes(string physicalPathToSchemaFile, string targetNamespace, XmlDocument messageXml, XmlDocument dataEntryXml, bool ignoreLegacySchemaErrors)
        {
            XmlNamespaceManager namespaceManager = XmlNamespaceManagerCreator.Create(messageXml);

            // A list of validation errors
            XmlDocument schemaErrorsXml = XmlUtility.LoadXmlString("<errors/>");

            IList<XmlValidationError> internalSchemaValidationErrors = new List<XmlValidationError>();

            IList<XmlValidationError> validationErrors = XmlValidation.ValidateEntireDocument(messageXml, physicalPathToSchemaFile, targetNamespace);
            foreach (XmlValidationError error in validationErrors)
            {
                // Validation runs while the tracking attributes are still present, so their "not
                // declared" errors are skipped. The match is on the exact message text, so any
                // other wording is still reported.
                if (error.Type == XmlValidationErrorType.ExtraAttribute)
                {
                    if (error.Message.Equals("The 'questionId' attribute is not declared.") ||
                        error.Message.Equals("The 'columnId' attribute is not declared.") ||
                        error.Message.Equals("The 'rowIndex' attribute is not declared."))
                    {
                        continue;
                    }
                }

                // Known DateTime errors are dropped only when ignoreLegacySchemaErrors is true.
                if ((!ignoreLegacySchemaErrors) || (!IsDateTimeBugField(error)))
                {
                    // An error without an XPath, or one whose path finds nothing, cannot be tied
                    // to a question and ends up as an internal error.
                    XmlElement invalidNode = (!string.IsNullOrEmpty(error.XPath) ? (XmlElement) messageXml.SelectSingleNode(error.XPath, namespaceManager) : null);

                    if (!AddQuestionValidationError(schemaErrorsXml, invalidNode, dataEntryXml))
                    {
                        internalSchemaValidationErrors.Add(error);
                    }
                }
            }

            // If there are any schema errors, create then throw a validation exception
            if (schemaErrorsXml.DocumentElement.HasChildNodes)
            {
                // Question errors take precedence. When any exist, internal errors are not
                // reported at all.
                throw new MessageXmlSchemaValidationException(dataEntryXml, schemaErrorsXml);
            }

            // Rehtrow any any non-schemaerrorsxml validation errors as internal errors
            if (internalSchemaValidationErrors.Count > 0)
            {
                // For example, "Internal schema validation errors count=2:" is followed by one
                // line per error showing type, message and path.
                string setErrors = string.Format("Internal schema validation errors count={0}:",
                                                 internalSchemaValidationErrors.Count.ToString());

                foreach (XmlValidationError error in internalSchemaValidationErrors)
                {
                    setErrors += string.Format("\nSchema validation error: {0}: {1}: at {2}", error.Type, error.Message, error.XPath);
                }

                throw new GatewayException(setErrors);
            }
        }

        /// <summary>
        /// Determines whether the schema validation error is that of a known bug whereby the dateTimeReported 
        /// field is invalid - some suppliers in 3.3 (since they sent their messages with optional date time reported field!)
        /// </summary>
        /// <param name="error">the current schema validation error</param>
        /// <returns>whether the error is that of the date time dataref bug</returns>
        private static bool IsDateTimeBugField(XmlValidationError error)
        {
            // The path must be relative. A leading '/' makes parts[0] empty and the match fails.
            // StartsWith lets positional suffixes such as "[1]" through. Length above 5 guarantees
            // that parts[5] exists.
            string[] parts = (error.XPath ?? string.Empty).Split('/');

            return (error.Type == XmlValidationErrorType.InvalidDatatype) &&
                   (error.Message.Contains("is not a valid DateTime")) &&
                   (parts.Length > 5) &&
                   (parts[0].StartsWith("ref:ReferralDocument")) &&
                   (parts[1].StartsWith("ref:MessageDataRef")) &&
                   (parts[2].StartsWith("ref:ClinicalDataRef")) &&
                   (parts[3].StartsWith("ref:CurrentClinicalDataRef")) &&
                   (parts[4].StartsWith("ref:Examinations") || parts[4].StartsWith("ref:Investigations")) &&
                   (parts[5].StartsWith("gen:DateTimeReported"));
        }
        
        /// <summary>
        /// Recursively finds the question id for each parent element 
        /// </summary>
        /// <param name="invalidNode">the invalid node reported by the schema validation</param>
        /// <param name="questionId">the question id, blank by default</param>
        /// <param name="rowIndex">the row index, blank by default</param>
        /// <param name="columnId">the column id, blank by default</param>
        private static void RetrieveQuestionId(XmlElement invalidNode, ref string questionId, ref string rowIndex, ref string columnId)
        {
            // Walks up until a non-empty questionId is found or the root is reached. At each
            // level, any columnId or rowIndex present overwrites the value taken from the level
            // below.
            if (invalidNode.Attributes["columnId"] != null)
            {
                columnId = invalidNode.GetAttribute("columnId");
            }

            if (invalidNode.Attributes["rowIndex"] != null)
            {
                rowIndex = invalidNode.GetAttribute("rowIndex");
            }

            if (invalidNode.Attributes["questionId"] != null)
            {
                questionId = invalidNode.GetAttribute("questionId");
            }

            if (string.IsNullOrEmpty(questionId) && invalidNode.ParentNode.NodeType != XmlNodeType.Document)
            {
                RetrieveQuestionId((XmlElement) invalidNode.ParentNode, ref questionId, ref rowIndex, ref columnId);
            }
        }

        /// <summary>
        /// Adds a schema validation error with the information from the data entry document to the validation error xml
        /// </summary>
        /// <param name="validationErrorsXml">the validation errors xml document</param>
        /// <param name="invalidNode">the xml node that is invalid</param>
        /// <param name="dataEntryXml">the document containing the data entry information</param>
        private static bool AddQuestionValidationError(XmlDocument validationErrorsXml, XmlElement invalidNode, XmlDocument dataEntryXml)
        {
            // Returns true only when the node maps to a question found under /prtobjcts in the
            // data entry. Each call adds one error element, so repeated errors on one question
            // give repeated entries.
            bool result = false;

            if (invalidNode != null)
            {
                string questionId = string.Empty;
                string rowIndex = string.Empty;
                string columnId = string.Empty;

                RetrieveQuestionId(invalidNode, ref questionId, ref rowIndex, ref columnId);

                if (!string.IsNullOrEmpty(questionId))
                {
                    XmlElement dataEntryQuestion = (XmlElement) dataEntryXml.SelectSingleNode(string.Format("/prtobjcts/prtobjct[@id='{0}']", questionId));
                    if (dataEntryQuestion != null)
                    {
                        // get the question label
                        string questionText = string.Empty;
                        string columnText = string.Empty;

                        // fieldlabel wins over tablelabel. With neither present, the label stays
                        // empty.
                        if (dataEntryQuestion.Attributes["fieldlabel"] != null)
                        {
                            questionText = dataEntryQuestion.GetAttribute("fieldlabel");
                        }
                        else if (dataEntryQuestion.Attributes["tablelabel"] != null)
                        {
                            questionText = dataEntryQuestion.GetAttribute("tablelabel");
                        }

                        // get the column label
                        XmlElement dataEntryColumn = (XmlElement) dataEntryQuestion.SelectSingleNode(string.Format("row[@id='{0}']/column[@id='{1}']", rowIndex, columnId));
                        if (dataEntryColumn != null)
                        {
                            if (dataEntryColumn.Attributes["columnlabel"] != null)
                            {
                                columnText = dataEntryColumn.GetAttribute("columnlabel");
                            }
                        }

                        // add the invalid question to the schema errors xml
                        XmlElement schemaErrorsXmlElement = validationErrorsXml.CreateElement("error");
                        schemaErrorsXmlElement.SetAttribute("questionId", questionId);
                        schemaErrorsXmlElement.SetAttribute("questionText", questionText);
                        schemaErrorsXmlElement.SetAttribute("message", "Invalid value");
                        schemaErrorsXmlElement.SetAttribute("columnId", columnId);
                        schemaErrorsXmlElement.SetAttribute("columnText", columnText);
                        schemaErrorsXmlElement.SetAttribute("rowIndex", rowIndex);

                        validationErrorsXml.DocumentElement.AppendChild(schemaErrorsXmlElement);
                        result = true;
                    }
                }
            }

            return result;
        }

        #endregion
    }

#endregion

#region MessageXmlSchemaValidationException

    /// <summary>
    /// Exception being thrown when the message xml to schema validation goes wrong
    /// </summary>
    public class MessageXmlSchemaValidationException : GatewayException
    {
        public XmlDocument DataEntryXml { get; private set; }
        public XmlDocument SchemaErrors { get; private set; }

        /// <summary>
        /// Built without a message text. The details are carried only in SchemaErrors and
        /// DataEntryXml.
        /// </summary>
        public MessageXmlSchemaValidationException(XmlDocument dataEntryXml, XmlDocument schemaErrors)
            : base()
        {
            // add properties to the exception
            this.DataEntryXml = dataEntryXml;
            this.SchemaErrors = schemaErrors;
        }
    }

#endregion
}
