using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Utility;
using LORVARA.Gateway.SharedLogic.Xml;


namespace LORVARA.Gateway.ProtocolVerification.ResultStructures
{
    /// <summary>
    /// The member name becomes the XML element name in ValidationResult.ToXElement while the result
    /// type is NotSet, so renaming a member changes the output.
    /// </summary>
    internal enum ValidationType
    {
        /// <summary>
        /// The not set
        /// </summary>
        NotSet,

        /// <summary>
        /// The protocol
        /// </summary>
        Protocol,

        /// <summary>
        /// The schema
        /// </summary>
        Schema,

        /// <summary>
        /// The schema item
        /// </summary>
        SchemaItem,

        /// <summary>
        /// The nodes
        /// </summary>
        Nodes,

        /// <summary>
        /// The node
        /// </summary>
        Node,

        /// <summary>
        /// The attributes
        /// </summary>
        Attributes,

        /// <summary>
        /// The attribute
        /// </summary>
        Attribute,

        /// <summary>
        /// The existing
        /// </summary>
        Existing,

        /// <summary>
        /// The required
        /// </summary>
        Required
    }



    /// <summary>
    /// Pass, Warning and Fail become XML element names once set. CreateAndSet with a check type
    /// throws for NotSet.
    /// </summary>
    internal enum ResultType
    {
        /// <summary>
        /// The not set
        /// </summary>
        NotSet,

        /// <summary>
        /// The pass
        /// </summary>
        Pass,

        /// <summary>
        /// The warning
        /// </summary>
        Warning,

        /// <summary>
        /// The fail
        /// </summary>
        Fail
    }



    /// <summary>
    /// One node in a tree of results. Children in ValidationResults become nested elements in
    /// ToXElement.
    /// </summary>
    internal class ValidationResult
    {
        #region Properties

        /// <value>
        /// The type of the validation.
        /// </value>
        public ValidationType ValidationType { get; set; }

        /// <value>
        /// The name checked.
        /// </value>
        public string NameChecked { get; set; }

        /// <value>
        /// The type of the sub.
        /// </value>
        public string SubType { get; set; }


        /// <summary>
        /// Written as the AttrValue XML attribute. Among the factories here, only the
        /// AttributeToCheck overload sets it.
        /// </summary>
        public string AttributeValue { get; set; }

        /// <value>
        /// The id checked.
        /// </value>
        public string IdChecked { get; set; }

        /// <value>
        /// The line info.
        /// </value>
        public IXmlLineInfo LineInfo { get; set; }

        /// <value>
        /// The type of the result.
        /// </value>
        public ResultType ResultType { get; set; }

        /// <value>
        /// The note.
        /// </value>
        public string Note { get; set; }
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        /// <value>
        /// The XML validation error.
        /// </value>
        public XmlValidationError XmlValidationError { get; set; }
        /// <value>
        /// The validation results.
        /// </value>
        public List<ValidationResult> ValidationResults { get; set; }

        #endregion

        #region LifeCycle

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationResult"/> class.
        /// </summary>
        private ValidationResult()
        {
            ValidationType = ValidationType.NotSet;
            // Instances come only from the static factories. Starting with an empty list lets Add
            // work at once, though the public setter can still replace it.
            ValidationResults = new List<ValidationResult>();
            ResultType = ResultType.NotSet;
        }

        #endregion

        #region Instance Methods
        /// <summary>
        /// Adds the specified validation result.
        /// </summary>
        /// <param name="validationResult">The validation result.</param>
        /// <returns></returns>
        public ValidationResult Add(ValidationResult validationResult)
        {
            ValidationResults.Add(validationResult);

            // Returns the child, not this, so a caller can keep filling in the child after
            // attaching it.
            return validationResult;
        }

        /// <summary>
        /// Adds the specified validation results.
        /// </summary>
        /// <param name="validationResults">The validation results.</param>
        public void Add(IEnumerable<ValidationResult> validationResults)
        {
            // AddRange throws on a null sequence. Every appended item must be non-null, because
            // ToXElement calls ToXElement on each child.
            ValidationResults.AddRange(validationResults);
        }

        /// <summary>
        /// Sets the result.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="note">The note.</param>
        public void SetResult(ResultType resultType, string note)
        {
            // Overwrites any earlier result and note. The two-argument form leaves Description
            // unchanged.
            ResultType = resultType;
            Note = note;
        }

        /// <summary>
        /// Sets the result.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="note">The note.</param>
        /// <param name="description">The description.</param>
        public void SetResult(ResultType resultType, string note, string description)
        {
            SetResult(resultType, note);
            Description = description;
        }

        /// <summary>
        /// Converts to string.
        /// </summary>

        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // ToString leaves out Description, LineInfo, XmlValidationError and children, and
            // omits blank or whitespace fields. For example: "ValidationType:Node,
            // NameChecked:field, ResultType:Pass".
            string s = string.Format("{0}{1}{2}{3}{4}{5}{6}", 
                string.Format("ValidationType:{0}, ", ValidationType.ToString()),
                string.IsNullOrWhiteSpace(NameChecked) ? string.Empty : string.Format("NameChecked:{0}, ", NameChecked),
                string.IsNullOrWhiteSpace(SubType) ? string.Empty : string.Format("SubType:{0}, ", SubType),
                string.IsNullOrWhiteSpace(AttributeValue) ? string.Empty : string.Format("AttributeValue:{0}, ", AttributeValue),
                string.IsNullOrWhiteSpace(IdChecked) ? string.Empty : string.Format("IdChecked:{0}, ", IdChecked),
                string.Format("ResultType:{0}, ", ResultType.ToString()),
                string.IsNullOrWhiteSpace(Note) ? string.Empty : string.Format("Note:{0}, ", Note));

            // Every segment ends with ", ", so trimming removes the last separator. It also strips
            // trailing spaces or commas from the Note itself, so "a," prints as "a".
            return s.TrimEnd(' ', ',');
        }

        /// <summary>
        /// Converts to XElement.
        /// </summary>
        /// <returns></returns>
        public XElement ToXElement()
        {
            XElement validationElement;

            // A result that was set is named after its outcome. An unset container keeps the
            // validation type name, so Create(ValidationType.Nodes) yields a Nodes element.
            validationElement = (ResultType == ResultType.NotSet) ? new XElement(ValidationType.ToString()) : new XElement(ResultType.ToString());

            if (!string.IsNullOrWhiteSpace(NameChecked))
            {
                validationElement.Add(new XAttribute("Name", NameChecked));
            }

            if (!string.IsNullOrWhiteSpace(SubType))
            {
                validationElement.Add(new XAttribute("SubType", SubType));
            }

            if (!string.IsNullOrWhiteSpace(AttributeValue))
            {
                validationElement.Add(new XAttribute("AttrValue", AttributeValue));
            }

            if (!string.IsNullOrWhiteSpace(IdChecked))
            {
                validationElement.Add(new XAttribute("Id", IdChecked));
            }

            if ((LineInfo != null))
            {
                // When the reader kept no position, the value is "Unknown".
                validationElement.Add(new XAttribute("LineInfo", GetLineInfo(LineInfo)));
            }

            if (!string.IsNullOrWhiteSpace(Note))
            {
                validationElement.Add(new XAttribute("Note", Note));
            }

            if (!string.IsNullOrWhiteSpace(Description))
            {
                validationElement.Add(new XAttribute("Description", Description));
            }

            if (XmlValidationError != null)
            {
                // Xpath and Message come before any nested results in document order.
                validationElement.Add(new XElement("Xpath", XmlValidationError.XPath),
                                        new XElement("Message", XmlValidationError.Message));
            }

            // The null test guards against the public setter. The recursion depth equals the
            // nesting depth of the tree.
            if (ValidationResults != null && ValidationResults.Count > 0)
            {
                validationElement.Add(ValidationResults.Select(vr => vr.ToXElement()).ToArray());
            }
            return validationElement;
        }
        #endregion

        /// <summary>
        /// Creates the specified validation type.
        /// </summary>
        /// <param name="validationType">Type of the validation.</param>
        /// <returns></returns>
        public static ValidationResult Create(ValidationType validationType)
        {
            // ResultType stays NotSet until SetResult, so the element is named after the
            // validation type.
            return new ValidationResult
            {
                ValidationType = validationType
            };
        }

        /// <summary>
        /// Creates the specified node to check.
        /// </summary>
        /// <param name="nodeToCheck">The node to check.</param>
        /// <returns></returns>
        public static ValidationResult Create(Parameters.ItemToCheck.NodeToCheck nodeToCheck)
        {
            // A null argument throws NullReferenceException on member access.
            return new ValidationResult
            {
                ValidationType = ValidationType.Node,
                NameChecked = nodeToCheck.Name,
                SubType = nodeToCheck.TypeAttr,
                IdChecked = nodeToCheck.IdAttr,
                LineInfo = nodeToCheck.LineInfo
            };
        }

        /// <summary>
        /// Creates the specified rule node.
        /// </summary>
        /// <param name="rulesDefinedNode">The rules defined node.</param>
        /// <returns></returns>
        public static ValidationResult Create(ProtocolXmlRules.RulesDefinedNode rulesDefinedNode)
        {
            return new ValidationResult
            {
                ValidationType = ValidationType.Node,
                NameChecked = rulesDefinedNode.Name
            };
        }


        /// <summary>
        /// Creates the specified attribute to check.
        /// </summary>
        /// <param name="attributeToCheck">The attribute to check.</param>
        /// <returns></returns>
        public static ValidationResult Create(Parameters.ItemToCheck.AttributeToCheck attributeToCheck)
        {
            return new ValidationResult
            {
                ValidationType = ValidationType.Attribute,
                NameChecked = attributeToCheck.Name,
                AttributeValue = attributeToCheck.Value,
                LineInfo = attributeToCheck.LineInfo
            };
        }

        /// <summary>
        /// Creates the specified rule node.
        /// </summary>
        /// <param name="rulesAttributeNode">The rules attribute node.</param>
        /// <returns></returns>
        public static ValidationResult Create(ProtocolXmlRules.RulesAttributeNode rulesAttributeNode)
        {
            return new ValidationResult
            {
                ValidationType = ValidationType.Attribute,
                NameChecked = rulesAttributeNode.Name
            };
        }

        /// <summary>
        /// Creates the and set with xml validation error.
        /// </summary>
        /// <param name="xmlValidationError">The XML validation error.</param>
        /// <returns></returns>
        public static ValidationResult CreateAndSet(XmlValidationError xmlValidationError)
        {
            // Schema errors are always Fail and carry no Note. Their text comes out through the
            // Xpath and Message elements.
            return new ValidationResult
            {
                ValidationType = ValidationType.SchemaItem,
                ResultType = ResultType.Fail,
                XmlValidationError = xmlValidationError
            };
        }

        /// <summary>
        /// Creates the and set with check type.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="checkType">Type of the check.</param>
        /// <param name="description">The description.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">
        /// No check type description available for {0}
        /// or
        /// Unknown result type
        /// </exception>
        public static ValidationResult CreateAndSet(ResultType resultType, ProtocolXmlRules.CheckType checkType, string description)
        {
            string note;

            // Lookup must succeed before the switch, so a missing description throws whatever the
            // result type.
            ProtocolXmlRules.CheckTypeDescription checkTypeDescription = ProtocolXmlRules.CheckTypeDescription.Create(checkType);
            if (checkTypeDescription == null)
            {
                throw new System.Exception(string.Format("No check type description available for {0}", checkType.ToString()));
            }
            // NotSet and any undefined numeric value reach the default branch and throw.
            switch (resultType)
            {
                case ResultType.Pass:
                    note = checkTypeDescription.PassText;
                    break;
                case ResultType.Warning:
                    note = checkTypeDescription.WarningText;
                    break;
                case ResultType.Fail:
                    note = checkTypeDescription.FailText;
                    break;
                default:
                    throw new System.Exception("Unknown result type");
            }

            // Always recorded as an Attribute validation, whatever the check type.
            ValidationResult validationResult = Create(ValidationType.Attribute);
            validationResult.SetResult(resultType, note, description);
            return validationResult;
        }

        /// <summary>
        /// Creates the and set with check type.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="checkType">Type of the check.</param>
        /// <returns></returns>
        public static ValidationResult CreateAndSet(ResultType resultType, ProtocolXmlRules.CheckType checkType)
        {
            // A null description means ToXElement writes no Description attribute.
            return CreateAndSet(resultType, checkType, null);
        }

        /// <summary>
        /// Creates the and set.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="note">The note.</param>
        /// <returns></returns>
        public static ValidationResult CreateAndSet(ResultType resultType, string note)
        {
            // Defaults the validation type to Attribute.
            return CreateAndSet(ValidationType.Attribute, resultType, note);
        }

        /// <summary>
        /// Creates the and set.
        /// </summary>
        /// <param name="validationType">Type of the validation.</param>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="note">The note.</param>
        /// <returns></returns>
        public static ValidationResult CreateAndSet(ValidationType validationType, ResultType resultType, string note)
        {
            var validationResult = ValidationResult.Create(validationType);
            validationResult.SetResult(resultType, note);
            return validationResult;
        }

        #region Private Methods
        /// <summary>
        /// Gets the line info.
        /// </summary>
        /// <param name="lineInfo">The line info.</param>
        /// <returns></returns>
        private static string GetLineInfo(IXmlLineInfo lineInfo)
        {
            return lineInfo.HasLineInfo() ? string.Format("Line {0}, position {1}",
                                                                            lineInfo.LineNumber.ToString(),
                                                                            lineInfo.LinePosition.ToString())
                                                                            : "Unknown";
        }
        #endregion
    }
}
