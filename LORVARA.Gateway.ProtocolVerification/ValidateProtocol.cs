/*
 * Checks a protocol XML document against the build, schema type mapper and pre-population
 * documents and a schema file, and returns the results as an XML tree. The raw strings are turned
 * into a ProtocolType and a small dictionary of '#'-prefixed values, and everything is bundled
 * into UserInputParameters. Protocol runs the validation over those parameters, and its root
 * ValidationResult is serialized. The protocol type is resolved while the parameters are being
 * built, so an unknown type throws before Protocol exists.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using LORVARA.Gateway.ProtocolVerification.Commands;
using LORVARA.Gateway.ProtocolVerification.Parameters;
using LORVARA.Gateway.ProtocolVerification.ProtocolXmlRules;


namespace LORVARA.Gateway.ProtocolVerification
{
    public class ValidateProtocol
    {
        /// <summary>
        /// protocolType must not be null, because GetProtocolType calls ToString on it.
        /// interactiveFormsSchemaVersion is used twice: to choose the protocol type and as the
        /// "#schemaVersion" value.
        /// </summary>
        public static XElement Validate(  XDocument protocolXml, 
                                XDocument buildXml, 
                                XDocument schemaTypeMappersXml,
                                XDocument prePopFromSourceXml,
                                XDocument prePopFromRequestXml,
                                string schemaValidationFilename, 
                                string protocolType,
                                string expectedMessageSchemaVersion,
                                string expectedMessageTypeName,
                                string interactiveFormsSchemaVersion
                                )
        {
            var userInputParameters = new UserInputParameters( protocolXml, 
                                                            buildXml,
                                                            schemaTypeMappersXml,
                                                            prePopFromSourceXml,
                                                            prePopFromRequestXml,
                                                            schemaValidationFilename,
                                                            GetProtocolType(protocolType, interactiveFormsSchemaVersion),
                                                            AddItemsToDictionary(expectedMessageSchemaVersion, 
                                                                                expectedMessageTypeName,
                                                                                interactiveFormsSchemaVersion)
                                                                );
          

            var protocol = new Protocol(userInputParameters);

            var validationResult = protocol.Validate();

            // ToXElement names the root after the result type (Pass, Warning or Fail) when one is
            // set, and after the validation type otherwise. It nests the child results recursively
            // and adds attributes only for fields that are not blank.
            return validationResult.ToXElement();
        }

        /// <summary>
        /// Adds the items to dictionary.
        /// </summary>
        /// <param name="expectedMessageSchemaVersion">The expected message schema version.</param>
        /// <param name="expectedMessageTypeName">Name of the expected message type.</param>
        /// <param name="interactiveFormsSchemaVersion">The interactive forms schema version.</param>
        /// <returns></returns>
        private static IDictionary<string, string> AddItemsToDictionary(string expectedMessageSchemaVersion, 
                                                                                string expectedMessageTypeName, 
                                                                                string interactiveFormsSchemaVersion)
        {
            // The three keys are fixed, so no duplicates can occur. The values are stored as
            // given, including null or empty strings.
            return new Dictionary<string, string>()
                                {
                                    {"#messageSchemaVersion", expectedMessageSchemaVersion},
                                    {"#messageType", expectedMessageTypeName},
                                    {"#schemaVersion", interactiveFormsSchemaVersion}
                                };
        }



        /// <summary>
        /// Gets the type of the protocol.
        /// </summary>
        /// <param name="protocolType">Type of the protocol.</param>
        /// <param name="interactiveFormsSchemaVersion">The interactive forms schema version.</param>
        /// <returns></returns>
        /// <exception cref="System.Exception">Unknown protocol type</exception>
        private static ProtocolType GetProtocolType(string protocolType, string interactiveFormsSchemaVersion)
        {
            // Joins the type and the version, with underscores replacing only the dots. For
            // example, "InteractiveForms" with "1.0" gives "InteractiveForms_1_0", and "Original"
            // with a blank version stays "Original". "Original" with "1.0" gives "Original_1_0",
            // which matches no member.
            var useableType = string.Format("{0}{1}",
                                            protocolType.ToString(),
                                            string.IsNullOrWhiteSpace(interactiveFormsSchemaVersion)
                                                ? string.Empty
                                                : string.Format("_{0}", interactiveFormsSchemaVersion.Replace('.', '_'))
                                            );

            ProtocolType protocolTypeToUse;


            // Enum.TryParse matches case-sensitively here, so "original" fails and the method
            // throws.
            if (!ProtocolType.TryParse(useableType, out protocolTypeToUse))
            {
                throw new System.Exception("Unknown protocol type");
            }

            return protocolTypeToUse;
        }

        

        
    }
}
