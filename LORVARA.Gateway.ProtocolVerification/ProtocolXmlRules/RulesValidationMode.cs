/*
 * Parses one validation-mode XML element into a rule. The check kind and result type are always
 * read, defaulting to Error and Fail, and the check kind then decides which extra setting is
 * parsed. Properties unrelated to the chosen check keep their defaults, so readers should test
 * CheckType first.
 */
namespace LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using LORVARA.Gateway.ProtocolVerification.ResultStructures;
    using LORVARA.Gateway.ProtocolVerification.Utility;

    internal class RulesValidationMode
    {
        public CheckType CheckType { get; private set; }

        public ResultType ResultType { get; private set; }

        public string[] AllowedValues { get; private set; }

        public string UserInputValue { get; private set; }

        public KeyValuePair<string, string> OtherAttr { get; private set; }

        public Dictionary<string, string> SiblingCheckOnlyWhen { get; private set; }

        public RulesValidationMode(XElement validationModeNode)
        {
            this.CheckType = validationModeNode.GetValueOrDefault("check", CheckType.Error);
            this.ResultType = validationModeNode.GetValueOrDefault("resultType", ResultType.Fail);

            switch (this.CheckType)
            {
                case CheckType.IsSpecifiedValue:
                    // The setting is a semicolon-separated list, so "A;B" gives ["A","B"]; if the
                    // setting is missing, AllowedValues stays null.
                    this.AllowedValues = validationModeNode.GetValueOrDefault("allowedValues")?.Split(';');
                    break;

                case CheckType.IsUserInputValue:
                    this.UserInputValue = validationModeNode.GetValueOrDefault("userInputValue");
                    break;

                case CheckType.OtherAttributeValueRequired:
                case CheckType.OtherAttributeValueOptional:
                    // Expects key=value, so "Status=Open" yields key Status and value Open. Parts
                    // after the second are ignored, and fewer than two parts leave OtherAttr as a
                    // default pair with null key and value.
                    var otherAttrAttrs = validationModeNode.GetValueOrDefault("otherAttr")?.Split('=');
                    if (otherAttrAttrs != null && otherAttrAttrs.Count() >= 2)
                    {
                        this.OtherAttr = new KeyValuePair<string, string>(otherAttrAttrs[0], otherAttrAttrs[1]);
                        // A present but blank key, such as "=Open", is rejected as a configuration
                        // error.
                        if (string.IsNullOrWhiteSpace(this.OtherAttr.Key))
                        {
                            throw new Exception("'OtherAttr' key missing in configuration file");
                        }
                    }

                    break;

                case CheckType.IsColumnIdAllowed:
                    var siblingCheckOnlyAttrs = validationModeNode.GetValueOrDefault("siblingCheckOnlyWhen");
                    // A missing or whitespace-only setting yields null rather than an empty
                    // dictionary.
                    if (siblingCheckOnlyAttrs != null && !string.IsNullOrWhiteSpace(siblingCheckOnlyAttrs))
                    {
                        // The format is key:value pairs separated by semicolons, with empty
                        // entries skipped: "Type:A;Mode:B" maps Type to A and Mode to B. An entry
                        // without a colon throws IndexOutOfRangeException, and a repeated key
                        // makes ToDictionary throw ArgumentException.
                        this.SiblingCheckOnlyWhen = siblingCheckOnlyAttrs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                                                         .Select(i =>
                                                                         {
                                                                             return new KeyValuePair<string, string>(i.Split(':')[0], i.Split(':')[1]);
                                                                         })
                                                                         .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    }
                    else
                    {
                        this.SiblingCheckOnlyWhen = null;
                    }

                    break;

                // These checks read no settings beyond check and resultType.
                case CheckType.IsQuestionIdAllowed:
                case CheckType.IsQuestionIdUnique:
                    break;
            }
        }
    }
}
