/*
 * Holds a rule catalogue for checking protocol XML, stored as one XML document that is parsed
 * once, when the class is first used. The catalogue has two rule sets, Original and
 * InteractiveForms_1_0. Each set is a flat list of DefinedNode entries, keyed by element name and,
 * where one name needs several rule shapes, also by subType or entityFilter. An entry lists its
 * attributes, each with an optional RequiredAttribute and ordered ValidationMode checks marked
 * Warning or Fail, plus RequiredNodes and OptionalNodes that name the child entries it may hold.
 * The parsed document is one shared instance, so any change made to it is seen by every later
 * reader.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    using System.Xml.Linq;


    internal static partial class RulesXml
    {
        /// <summary>
        /// The literal is a verbatim string, so every quote inside the XML is written doubled, and
        /// edits must keep that doubling and keep the markup well formed. XDocument.Parse throws on
        /// bad XML, and a throw in a static initializer surfaces as a TypeInitializationException
        /// when the class is first used. Entries refer to each other by name. For example, the
        /// select question lists option under RequiredNodes with Fail, and option has its own
        /// DefinedNode. Renaming an entry therefore means renaming every reference to it, including
        /// entityFilter values such as question_table on column.
        /// </summary>
        public static XDocument Rules = XDocument.Parse(@"
<ProtocolXmlRules>
  <Original>
    <DefinedNode name=""protocol"" entityRoot=""true"" descendantCheck=""AllowedDescendants"" >
      <Attribute name=""messageSchemaVersion"">
        <RequiredAttribute resultType=""Warning"" />
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
		<ValidationMode resultType=""Fail"" check=""IsUserInputValue"" userInputValue=""#messageSchemaVersion"" />
      </Attribute>
      <Attribute name=""name"">
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""region"">
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""version"">
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""category"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""question"" />
        <DefinedNode name=""question"" subType=""text"" />
        <DefinedNode name=""question"" subType=""textArea"" />
        <DefinedNode name=""question"" subType=""select"" />
        <DefinedNode name=""question"" subType=""date"" />
        <DefinedNode name=""question"" subType=""check"" />
        <DefinedNode name=""question"" subType=""radio"" />
        <DefinedNode name=""question"" subType=""table"" />
        <DefinedNode name=""question"" subType=""dynaTable"" />
        <DefinedNode name=""question"" subType=""giDynaTable"" />
        <DefinedNode name=""question"" subType=""hidden"" />
        <DefinedNode name=""control"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""category"" entityRoot=""true"" >
      <Attribute name=""level"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""question"" entityRoot=""true"" >
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
    </DefinedNode>
	<DefinedNode name=""question"" subType=""text"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""maxlength"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <Attribute name=""no_chi"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
        <ValidationMode resultType=""Fail"" check=""OtherAttributeValueRequired"" otherAttr=""id=chi""/>
      </Attribute>
      <Attribute name=""onkeydown"">
        <ValidationMode resultType=""Warning"" check=""NotRecommended"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""spellCheck"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""readonly=false""/>
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <Attribute name=""validate_type"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""width"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""textArea"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""onkeydown"">
        <ValidationMode resultType=""Warning"" check=""NotRecommended"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""spellCheck"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""readonly=false""/>
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <Attribute name=""validate_type"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""rows"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""select"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""option"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""date"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <Attribute name=""validate_type"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""check"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""checkedValue"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <Attribute name=""validate_type"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""radio"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""hint"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""userName"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""OtherAttributeValueOptional"" otherAttr=""mandatory=true""/>
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""option"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""table"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectTable"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""row"" />
        <DefinedNode name=""column"" entityFilter=""question_table"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""dynaTable"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectTable"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""column"" entityFilter=""question_dynaTable"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""giDynaTable"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectTable"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""column"" entityFilter=""question_giDynaTable"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
        <DefinedNode name=""help"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""question"" subType=""hidden"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""object"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""objectOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""propertyOld"">
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""readonly"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""text"">
		<ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
	</DefinedNode>
	<DefinedNode name=""control"" entityRoot=""true"" >
      <Attribute name=""name"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsSpecifiedValue"" allowedValues=""referrer;registrar"" />
      </Attribute>
	</DefinedNode>
	<DefinedNode name=""option"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""isDefault"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""source"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""value"">
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""filters"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""type"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""count"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filter"" />
        <DefinedNode name=""filtergroup"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""row"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""filter"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" />
      </OptionalNodes>
	</DefinedNode>
	<DefinedNode name=""column"" entityFilter=""question_table;question_dynaTable"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyTable"" />
      </Attribute>
      <Attribute name=""propertyOld"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""type"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""maxlength"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <Attribute name=""spellCheck"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""userName"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""letterlabel"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
	</DefinedNode>
	<DefinedNode name=""column"" entityFilter=""question_giDynaTable"" >
      <Attribute name=""hidden"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""text"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""property"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyTable"" />
      </Attribute>
      <Attribute name=""propertyOld"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Warning"" check=""Deprecated"" />
      </Attribute>
      <Attribute name=""type"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""mandatory"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""maxlength"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsNumeric"" />
      </Attribute>
      <Attribute name=""spellCheck"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <Attribute name=""userName"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""letterlabel"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
	</DefinedNode>
	<DefinedNode name=""help"" >
    </DefinedNode>
	<DefinedNode name=""filter"" >
      <Attribute name=""property"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""comparison"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsSpecifiedValue"" allowedValues=""equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""type"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
	</DefinedNode>
	<DefinedNode name=""filtergroup"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""scheme"">
        <RequiredAttribute resultType=""Fail"" />
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""system"">
		<ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filter"" />
      </OptionalNodes>
	</DefinedNode>
  </Original>
  <InteractiveForms_1_0>
    <DefinedNode name=""lorvaraGatewayProtocol"" undefinedAttributeAction=""Warning"" entityRoot=""true"" descendantCheck=""AllowedDescendants"" >
      <Attribute name=""schemaVersion"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsUserInputValue"" userInputValue=""#schemaVersion"" />
      </Attribute>
      <Attribute name=""messageType"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsUserInputValue"" userInputValue=""#messageType"" />
      </Attribute>
      <Attribute name=""name"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""protocolVersion"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""messageSchemaVersion"">
        <RequiredAttribute resultType=""Warning"" />
        <ValidationMode resultType=""Warning"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsUserInputValue"" userInputValue=""#messageSchemaVersion"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""tab"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""layoutPanel"" />
        <DefinedNode name=""layoutTable"" />
        <DefinedNode name=""textInput"" />
        <DefinedNode name=""dateInput"" />
        <DefinedNode name=""textAreaInput"" />
        <DefinedNode name=""dropDownInput"" />
        <DefinedNode name=""radioButtonInput"" />
        <DefinedNode name=""checkBoxInput"" />
        <DefinedNode name=""dataTableInput"" />
        <DefinedNode name=""referrerControl"" />
        <DefinedNode name=""registeredGpControl"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""tab"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""layoutPanel"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"" />
    </DefinedNode>
    <DefinedNode name=""layoutTable"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""row"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""row"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""column"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""column"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"" />
      <Attribute name=""colspan"" />
    </DefinedNode>
    <DefinedNode name=""textInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""maxLength"" />
      <Attribute name=""spellCheck"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
        <DefinedNode name=""validationRule"" />
        <DefinedNode name=""interActivityRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""dateInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
        <DefinedNode name=""validationRule"" />
        <DefinedNode name=""interActivityRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""textAreaInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""maxLength"" />
      <Attribute name=""spellCheck"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
        <DefinedNode name=""validationRule"" />
        <DefinedNode name=""interActivityRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""dropDownInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
        <DefinedNode name=""option"" entityFilter=""requiredValue"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""radioButtonInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectField"" />
      </Attribute>
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyField"" />
      </Attribute>
      <Attribute name=""alignment"">
        <ValidationMode resultType=""Fail"" check=""IsSpecifiedValue"" allowedValues=""horizontal;vertical"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
        <DefinedNode name=""option"" entityFilter=""requiredValue"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""option"" entityFilter=""requiredValue"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"" />
      <Attribute name=""isDefault"">
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
      <OptionalNodes>
        <DefinedNode name=""filters"" entityFilter=""withoutCount""/>
        <DefinedNode name=""interActivityActions"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""checkBoxInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""enabled"" />
      <Attribute name=""visible"" />
      <Attribute name=""display"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
        <DefinedNode name=""checkedActions"" />
        <DefinedNode name=""clearedActions"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""dataTableInput"" entityRoot=""true"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdAllowed"" />
        <ValidationMode resultType=""Fail"" check=""IsQuestionIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""prePopObject"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopObjectTable"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""caption"" />
      </RequiredNodes>
      <OptionalNodes>
        <DefinedNode name=""helpText"" />
        <DefinedNode name=""textColumn"" />
        <DefinedNode name=""textAreaColumn"" />
        <DefinedNode name=""dateColumn"" />
        <DefinedNode name=""dropDownColumn"" />
        <DefinedNode name=""radioButtonColumn"" />
        <DefinedNode name=""filters"" entityFilter=""withCount""/>
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""textColumn"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyTable"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""display"" />
      <Attribute name=""spellCheck"" />
      <OptionalNodes>
        <DefinedNode name=""validationRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""textAreaColumn"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyTable"" />
      </Attribute>
      <Attribute name=""width"" />
      <Attribute name=""height"" />
      <Attribute name=""display"" />
      <Attribute name=""spellCheck"" />
      <OptionalNodes>
        <DefinedNode name=""validationRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""dateColumn"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""prePopProperty"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""PrePopPropertyTable"" />
      </Attribute>
      <Attribute name=""display"" />
      <OptionalNodes>
        <DefinedNode name=""validationRule"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""dropDownColumn"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""display"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""option"" entityFilter=""noRequiredValue"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""radioButtonColumn"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""id"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdAllowed"" siblingCheckOnlyWhen=""enddate:startdate;completiondate:startdate"" />
        <ValidationMode resultType=""Fail"" check=""IsColumnIdUnique"" />
      </Attribute>
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""required"" />
      <Attribute name=""display"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""option"" entityFilter=""noRequiredValue"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""option"" entityFilter=""noRequiredValue"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""caption"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""isDefault"">
        <ValidationMode resultType=""Fail"" check=""IsBoolean"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""referrerControl"" entityRoot=""true"" >
      <Attribute name=""autoSelect"" />
    </DefinedNode>
    <DefinedNode name=""registeredGpControl"" entityRoot=""true"" >
      <Attribute name=""autoSelect"" />
    </DefinedNode>
    <DefinedNode name=""filters"" entityFilter=""withoutCount"" descendantCheck=""AllowedChildren"" >
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""filterGroup"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""filterGroup"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""scheme"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""system"">
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""filter"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""filter"" >
      <Attribute name=""property"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
      <Attribute name=""comparison"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
        <ValidationMode resultType=""Fail"" check=""IsSpecifiedValue"" allowedValues=""equals;notequals;lessthan;atleast;morethan;atmost;days;pattern;notpattern"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""filters"" entityFilter=""withCount"" descendantCheck=""AllowedChildren"" >
      <Attribute name=""count"" />
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""filterGroup"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""caption"" >
      <Attribute name=""location"">
        <ValidationMode resultType=""Fail"" check=""IsSpecifiedValue"" allowedValues=""left;above"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""helpText"" >
    </DefinedNode>
    <DefinedNode name=""validationRule"" >
      <Attribute name=""comparison"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""message"">
        <RequiredAttribute resultType=""Fail"" />
        <ValidationMode resultType=""Fail"" check=""HasValue"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""interActivityRule"" descendantCheck=""AllowedChildren"" >
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""interActivityTests"" />
        <DefinedNode name=""interActivityActions"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""interActivityTests"" descendantCheck=""AllowedChildren"" >
      <RequiredNodes resultType=""Fail"" >
        <DefinedNode name=""test"" />
      </RequiredNodes>
    </DefinedNode>
    <DefinedNode name=""test"" >
      <Attribute name=""comparison"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""interActivityActions"" descendantCheck=""AllowedChildren"" >
      <OptionalNodes>
        <DefinedNode name=""actionSetRequired"" />
        <DefinedNode name=""actionSetEnabled"" />
        <DefinedNode name=""actionSetVisible"" />
        <DefinedNode name=""actionSetDisplay"" />
        <DefinedNode name=""actionSetValue"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""actionSetRequired"" >
      <Attribute name=""targetID"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""actionSetEnabled"" >
      <Attribute name=""targetID"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""actionSetVisible"" >
      <Attribute name=""targetID"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""actionSetDisplay"" >
      <Attribute name=""targetID"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""actionSetValue"" >
      <Attribute name=""targetID"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
      <Attribute name=""value"">
        <RequiredAttribute resultType=""Fail"" />
      </Attribute>
    </DefinedNode>
    <DefinedNode name=""checkedActions"" descendantCheck=""AllowedChildren"" >
      <OptionalNodes>
        <DefinedNode name=""interActivityActions"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""clearedActions"" descendantCheck=""AllowedChildren"" >
      <OptionalNodes>
        <DefinedNode name=""interActivityActions"" />
      </OptionalNodes>
    </DefinedNode>
    <DefinedNode name=""helpText"" >
    </DefinedNode>
  </InteractiveForms_1_0>
</ProtocolXmlRules>
");
    }
}
