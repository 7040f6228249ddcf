/*
 * Names each rule check and attaches its result texts through CheckTypeDescription attributes.
 * ValidationResult.CreateAndSet reads a member's description with CheckTypeDescription.Create and
 * takes PassText, WarningText or FailText from it to match the result type. The chosen text
 * becomes the result's note. If no description is found, CreateAndSet throws. Rule XML names these
 * members through AttrUtility, which parses them case-sensitively. Renaming a member therefore
 * breaks any rule file that uses the old name, and a rule that names a missing member throws.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{

    internal enum CheckType
    {
        /// <summary>
        /// Error is the zero member, so it is the default value. Its attribute gives only one text,
        /// and CheckTypeDescription decides which of the pass, warning and fail texts that text
        /// fills.
        /// </summary>
        [CheckTypeDescription("Undefined error")]
        Error,

        /// <summary>
        /// Some members give one, two or three texts. Which result type each text serves depends on
        /// CheckTypeDescription, not on the order written here.
        /// </summary>
        [CheckTypeDescription("The attribute is not used", "The attribute is not used", "The attribute is not allowed")]
        AttributeNotDefined,

        [CheckTypeDescription("The item is not deprecated", "The item is deprecated")]
        Deprecated,

        [CheckTypeDescription("The attribute is not recommended")]
        NotRecommended,

        [CheckTypeDescription("The item has a value", "The value should have a value", "The item does not have a value")]
        HasValue,

        [CheckTypeDescription("The value is a true or false", "The value should be true or false",
            "The value is not true or false")]
        IsBoolean,

        [CheckTypeDescription("The value is numeric", "The value should be numeric", "The value is not numeric")]
        IsNumeric,

        [CheckTypeDescription("The item has an expected value", "The item does not have an expected value", "The item needs to have an expected value")]
        IsSpecifiedValue,

        [CheckTypeDescription("The item has the expected value", "The item does not have the expected value", "The item needs to have the expected value")]
        IsUserInputValue,

        [CheckTypeDescription("The question id is allowed", "The question id is not advised- will not be included in the sent message", "The question id is not allowed")]
        IsQuestionIdAllowed,

        [CheckTypeDescription("The question id is unique", "The question id should be unique", "The question id is not unique")]
        IsQuestionIdUnique,
    
        [CheckTypeDescription("The other attribute has the expected value", "The other attribute needs to have the expected value", "The other attribute does not have the expected value")]
        OtherAttributeValueRequired,

        [CheckTypeDescription("The other optional attribute has the expected value", "The other optional attribute should have the expected value", "The other optional attribute does not have the expected value")]
        OtherAttributeValueOptional,

        /// <summary>
        /// The four pre-population members carry the same texts, so their notes cannot be told
        /// apart. Only the check type that selected them, and any description passed to
        /// CreateAndSet, differ.
        /// </summary>
        [CheckTypeDescription("The pre population value is allowed", "The pre population value should not be used", "The pre population value is not allowed")]
        PrePopObjectField,

        [CheckTypeDescription("The pre population value is allowed", "The pre population value should not be used", "The pre population value is not allowed")]
        PrePopPropertyField,

        [CheckTypeDescription("The pre population value is allowed", "The pre population value should not be used", "The pre population value is not allowed")]
        PrePopObjectTable,

        [CheckTypeDescription("The pre population value is allowed", "The pre population value should not be used", "The pre population value is not allowed")]
        PrePopPropertyTable,

        [CheckTypeDescription("The column id allowed", "The column id is not advised- will not be included in the sent message", "The column id is not allowed")]
        IsColumnIdAllowed,

        [CheckTypeDescription("The column id is unique", "The column id should be unique", "The column id is not unique")]
        IsColumnIdUnique
    }
}
