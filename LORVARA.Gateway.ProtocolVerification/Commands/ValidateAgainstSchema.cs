/*
 * Validates the protocol XML against a schema file for the InteractiveForms_1_0 protocol type
 * only, recording the outcome as entries under a Schema result.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;
using LORVARA.Gateway.ProtocolVerification.ResultStructures;
using LORVARA.Gateway.SharedLogic.Xml;

namespace LORVARA.Gateway.ProtocolVerification.Commands
{
    internal class ValidateAgainstSchema : CommandBase
    {
        /// <param name="parent"></param>
        public ValidateAgainstSchema(CommandBase parent) : base(parent)
        {
            this.ValidationResult = this.Parent.ValidationResult.Add(ValidationResult.Create(ValidationType.Schema));
        }

        protected override void MyValidation()
        {
            // Other protocol types leave the Schema result with no entries.
            if (this.UserInputParameters.Rules.RulesForProtocolType.ProtocolType == ProtocolType.InteractiveForms_1_0)
            {
                ValidateInteractiveForms();
            }
        }

        private void ValidateInteractiveForms()
        {
            try
            {
                // The document is serialized without formatting and reloaded, then checked against
                // the schema file named in the input parameters.
                var validationErrors = XmlValidation.ValidateEntireDocument(XmlUtility.LoadXmlString(this.UserInputParameters.ProtocolXml.ToString(SaveOptions.DisableFormatting)), this.UserInputParameters.SchemaValidationFilename, "http://www.w3.org/2001/XMLSchema");

                // No errors gives exactly one Pass entry with an empty message. Otherwise there is
                // one entry per error; for example, three errors give three entries.
                if (validationErrors.Count == 0)
                {
                    this.ValidationResult.ValidationResults.Add(ValidationResult.CreateAndSet(ResultType.Pass, string.Empty));
                }
                else
                {
                    this.ValidationResult.ValidationResults.AddRange(validationErrors.Select(error => ValidationResult.CreateAndSet(error)).ToList());
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading or validating becomes a single Fail entry carrying
                // its message, so the rest of the tree still validates.
                this.ValidationResult.ValidationResults.Add(ValidationResult.CreateAndSet(ResultType.Fail, ex.Message));
            }
        }
    }
}
