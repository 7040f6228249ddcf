/*
 * Exercises ValidateProtocol.Validate, which returns a tree rooted at Protocol with a Node per
 * protocol element holding Pass, Warning and Fail entries, each with a Note and sometimes a
 * Description, plus a Schema element for schema results. The Validate helper parses the protocol
 * with line info and supplies fixed build, schema type mapper and pre-population documents, with
 * message schema version 1.0 and message type Referral. Results flattens selected entries into
 * "Name: Note" strings so one assertion checks outcome and note together, and Original wraps
 * questions in a minimal protocol and category.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using LORVARA.Gateway.ProtocolVerification;
using Xunit;

namespace VeltetraTests
{
    public class ValidateProtocolTests
    {
        /// <summary>
        /// Only surname and meds are message items, so any other question id fails as not allowed;
        /// the meds dynatable points through its action to schema type med.
        /// </summary>
        const string BuildXml = "<message><messageitem id='surname' /><messageitem id='meds' type='dynatable'><action id='med' /></messageitem></message>";
        /// <summary>
        /// Schema type med lists only drug, so a meds column with id drug is allowed and strength
        /// is not.
        /// </summary>
        const string SchemaTypeMappersXml = "<SchemaTypeMapperDocument><schematypes><schematype id='med'><value id='drug' /></schematype></schematypes></SchemaTypeMapperDocument>";
        /// <summary>
        /// Patient offers only Surname and Medication only the column property Drug, so
        /// Patient/Shoe fails on the property and an object Car fails on the object.
        /// </summary>
        const string PrePopFromSourceXml = "<questions><question type='field' object='Patient' property='Surname' /><question type='table' object='Medication'><column property='Drug' /></question></questions>";

        /// <summary>
        /// A tab needs id and caption attributes; a textInput is optional but needs an id attribute
        /// and a caption child element.
        /// </summary>
        const string Xsd = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' elementFormDefault='qualified'>
  <xs:element name='lorvaraGatewayProtocol'>
    <xs:complexType>
      <xs:sequence>
        <xs:element name='tab' maxOccurs='unbounded'>
          <xs:complexType>
            <xs:sequence>
              <xs:element name='textInput' minOccurs='0'>
                <xs:complexType>
                  <xs:sequence><xs:element name='caption' type='xs:string' /></xs:sequence>
                  <xs:attribute name='id' type='xs:string' use='required' />
                </xs:complexType>
              </xs:element>
            </xs:sequence>
            <xs:attribute name='id' type='xs:string' use='required' />
            <xs:attribute name='caption' type='xs:string' use='required' />
          </xs:complexType>
        </xs:element>
      </xs:sequence>
      <xs:attribute name='schemaVersion' type='xs:string' use='required' />
      <xs:attribute name='messageType' type='xs:string' use='required' />
      <xs:attribute name='name' type='xs:string' use='required' />
      <xs:attribute name='protocolVersion' type='xs:string' use='required' />
      <xs:attribute name='messageSchemaVersion' type='xs:string' use='required' />
    </xs:complexType>
  </xs:element>
</xs:schema>";

        /// <summary>
        /// Protocol type defaults to Original with no schema file and no interactive forms schema
        /// version.
        /// </summary>
        static XElement Validate(string protocolXml, string protocolType = "Original", string schemaFilename = null, string interactiveFormsSchemaVersion = null)
        {
            return ValidateProtocol.Validate(
                XDocument.Parse(protocolXml, LoadOptions.SetLineInfo),
                XDocument.Parse(BuildXml),
                XDocument.Parse(SchemaTypeMappersXml),
                XDocument.Parse(PrePopFromSourceXml),
                null,
                schemaFilename,
                protocolType,
                "1.0",
                "Referral",
                interactiveFormsSchemaVersion);
        }

        static string[] Results(XElement tree, string xpath)
        {
            // An entry without a Note attribute yields "Name: " with nothing after the colon,
            // because the null string adds no text.
            return tree.XPathSelectElements(xpath).Select(e => e.Name.LocalName + ": " + (string)e.Attribute("Note")).ToArray();
        }

        static string Original(string questions)
        {
            // messageSchemaVersion 1.0 matches the version Validate passes, so the protocol
            // element itself passes that check.
            return "<protocol messageSchemaVersion='1.0' name='P'><category text='C'>" + questions + "</category></protocol>";
        }

        [Fact]
        public void OriginalProtocolGivesPassWarningAndFailEntries()
        {
            var tree = Validate("<protocol messageSchemaVersion='1.0' name='P'>\n<category text='Patient' level='1'>\n<question type='text' id='surname' text='Surname' />\n<question type='text' id='postcode' text='Postcode' />\n</category>\n</protocol>");

            Assert.Equal("Protocol", tree.Name.LocalName);
            // The attribute gets two entries, one for having a value and one for matching the
            // expected 1.0.
            Assert.Equal(new[] { "Pass: The item has a value", "Pass: The item has the expected value" }, Results(tree, "//Node[@Name='protocol']/Attributes/Existing/Attribute[@Name='messageSchemaVersion']/*"));
            Assert.Equal(new[] { "Warning: The item is deprecated" }, Results(tree, "//Node[@Name='category']//Attribute[@Name='level']/*"));
            // postcode is not a message item in BuildXml, so its id fails as not allowed.
            Assert.Contains("Fail: The question id is not allowed", Results(tree, "//Node[@Id='postcode']//Attribute[@Name='id']/*"));
            Assert.Equal("Line 4, position 2", (string)tree.XPathSelectElement("//Node[@Id='postcode']").Attribute("LineInfo"));
            // With no schema file the Schema element is present but empty.
            Assert.Empty(tree.XPathSelectElements("Schema/*"));
        }

        [Fact]
        public void InteractiveFormsProtocolIsCheckedAgainstTheSchema()
        {
            var xsd = Path.GetTempFileName();
            File.WriteAllText(xsd, Xsd);
            try
            {
                const string root = "<lorvaraGatewayProtocol schemaVersion='1.0' messageType='Referral' name='P' protocolVersion='1' messageSchemaVersion='1.0'>";
                // The invalid protocol drops the tab's caption attribute and the textInput's
                // caption child, which produces exactly two schema errors.
                var valid = Validate(root + "<tab id='t' caption='T'><textInput id='surname'><caption>Surname</caption></textInput></tab></lorvaraGatewayProtocol>", "InteractiveForms", xsd, "1.0");
                var invalid = Validate(root + "<tab id='t'><textInput id='surname' /></tab></lorvaraGatewayProtocol>", "InteractiveForms", xsd, "1.0");

                // A document that meets the schema gets one Pass with no Note.
                Assert.Equal(new[] { "Pass: " }, Results(valid, "Schema/*"));
                Assert.Equal(new[] { "Pass: The question id is allowed" }, Results(valid, "//Node[@Name='textInput']//Attribute[@Name='id']/*[contains(@Note, 'allowed')]"));
                var errors = invalid.XPathSelectElements("Schema/Fail").ToList();
                Assert.Equal(2, errors.Count);
                // The missing tab caption is reported with the root's path, and the textInput's
                // missing caption child with the tab's path, so each error carries the path of the
                // parent of the element at fault.
                Assert.Equal("lorvaraGatewayProtocol", (string)errors[0].Element("Xpath"));
                Assert.Equal("The required attribute 'caption' is missing.", (string)errors[0].Element("Message"));
                Assert.Equal("lorvaraGatewayProtocol/tab", (string)errors[1].Element("Xpath"));
                // The missing caption child also fails the rule-based check, apart from the schema
                // result.
                Assert.Contains("Fail: Node not found", Results(invalid, "//Node[@Name='textInput']/Nodes/Required/*"));
            }
            finally
            {
                File.Delete(xsd);
            }
        }

        [Fact]
        public void MissingRequiredAttributeAndUndefinedAttributeAreReported()
        {
            // The question has no id, so the required id check fails, and colour, which no rule
            // defines, only warns.
            var tree = Validate(Original("<question type='text' text='No id' colour='red' />"));

            Assert.Contains("Fail: Attribute not found", Results(tree, "//Node[@Name='question']/Attributes/Required/*[@Name='id']"));
            Assert.Equal(new[] { "Warning: The attribute is not used" }, Results(tree, "//Node[@Name='question']//Attribute[@Name='colour']/*"));
        }

        [Fact]
        public void NodeWithoutRuleDefinitionIsNotAllowed()
        {
            var tree = Validate("<questionnaire><category text='C' /></questionnaire>");

            // A root with no rule gets a single Fail naming it.
            Assert.Equal(new[] { "Fail: No suitable validation definition found: questionnaire" }, Results(tree, "Node[@Name='questionnaire']/*"));
        }

        [Fact]
        public void MissingRequiredChildNodeFails()
        {
            // The question sits straight under protocol, so the required category is missing, and
            // a select question without option children fails too.
            var tree = Validate("<protocol messageSchemaVersion='1.0' name='P'><question type='select' id='surname' text='S' /></protocol>");

            Assert.Equal(new[] { "Fail: Node not found" }, Results(tree, "Node[@Name='protocol']/Nodes/Required/*[@Name='category']"));
            Assert.Equal(new[] { "Fail: Node not found" }, Results(tree, "//Node[@Id='surname']/Nodes/Required/*[@Name='option']"));
        }

        [Fact]
        public void SpecifiedAndUserInputValuesAreCompared()
        {
            // A version of 2.0 against the expected 1.0 fails with the expected value in
            // Description; control names are checked against a list, where referrer is accepted
            // and someone is not.
            var tree = Validate("<protocol messageSchemaVersion='2.0' name='P'><category text='C' /><control name='referrer' /><control name='someone' /></protocol>");

            var expected = tree.XPathSelectElement("//Attribute[@Name='messageSchemaVersion']/Fail");
            Assert.Equal("The item needs to have the expected value", (string)expected.Attribute("Note"));
            Assert.Equal("Expected: 1.0", (string)expected.Attribute("Description"));
            // "an expected value" marks a check against a list of values, while "the expected
            // value" marks a single value.
            Assert.Equal(new[] { "Pass: The item has a value", "Pass: The item has an expected value" }, Results(tree, "//Attribute[@AttrValue='referrer']/*"));
            Assert.Equal(new[] { "Pass: The item has a value", "Fail: The item needs to have an expected value" }, Results(tree, "//Attribute[@AttrValue='someone']/*"));
        }

        [Fact]
        public void OtherAttributeRulesCompareTheOtherAttribute()
        {
            // Both spellCheck rules look at readonly: absent passes as the third entry, and
            // readonly true gives a Warning; no_chi needs id to be chi, so the postcode question
            // fails.
            var tree = Validate(Original("<question type='text' id='surname' text='S' spellCheck='true' /><question type='text' id='forename' text='F' spellCheck='true' readonly='true' /><question type='text' id='postcode' text='P' no_chi='true' />"));

            var missing = tree.XPathSelectElement("//Node[@Id='surname']//Attribute[@Name='spellCheck']/*[3]");
            Assert.Equal("Pass", missing.Name.LocalName);
            Assert.Equal("readonly is OK to be missing", (string)missing.Attribute("Description"));
            Assert.Equal("readonly must equal false", (string)tree.XPathSelectElement("//Node[@Id='forename']//Attribute[@Name='spellCheck']/Warning").Attribute("Description"));
            Assert.Equal("id must equal chi", (string)tree.XPathSelectElement("//Node[@Id='postcode']//Attribute[@Name='no_chi']/Fail").Attribute("Description"));
        }

        [Fact]
        public void InputOptionsMayCarryFiltersAndActionsWithoutAValue()
        {
            // Passing InteractiveForms with no schema file runs the rule checks alone; an option
            // may lack a value, as None does, and may carry filters or actions.
            var tree = Validate("<lorvaraGatewayProtocol schemaVersion='1.0' messageType='Referral' name='P' protocolVersion='1' messageSchemaVersion='1.0'><tab id='t' caption='T'>"
                + "<dropDownInput id='drug'><caption>Drug</caption><option caption='None' /><option caption='Metformin' value='M'><filters><filterGroup scheme='BNF'><filter property='Code' comparison='pattern' value='^6' /></filterGroup></filters></option></dropDownInput>"
                + "<radioButtonInput id='smoker'><caption>Smoker</caption><option caption='Yes' value='Y'><interActivityActions><actionSetVisible targetID='drug' /></interActivityActions></option></radioButtonInput>"
                + "</tab></lorvaraGatewayProtocol>", "InteractiveForms", null, "1.0");

            Assert.Empty(tree.XPathSelectElements("//Node[@Name='option']/Attributes//Fail"));
            // Within the option, a filter needs a value and has one, while actionSetVisible is
            // also checked for a value and fails without it.
            Assert.Equal(new[] { "Pass: Attribute exists" }, Results(tree, "//Node[@Name='filter']/Attributes/Required/*[@Name='value']"));
            Assert.Equal(new[] { "Fail: Attribute not found" }, Results(tree, "//Node[@Name='actionSetVisible']/Attributes/Required/*[@Name='value']"));
        }

        [Fact]
        public void QuestionIdsMustBeInTheBuildFileAndUnique()
        {
            // Both surname questions fail the uniqueness check; meds is allowed and unique, and
            // its columns are judged against schema type med, so drug passes and strength fails.
            var tree = Validate(Original("<question type='text' id='surname' text='A' /><question type='text' id='surname' text='B' /><question type='dynaTable' id='meds' text='M'><column id='drug' text='Drug' /><column id='strength' text='Strength' /></question>"));

            Assert.Equal(new[] { "Fail: The question id is not unique", "Fail: The question id is not unique" }, Results(tree, "//Node[@Id='surname']//Attribute[@Name='id']/*[contains(@Note, 'unique')]"));
            Assert.Equal(new[] { "Pass: The question id is allowed", "Pass: The question id is unique" }, Results(tree, "//Node[@Id='meds']/Attributes//Attribute[@Name='id']/*[contains(@Note, 'question id')]"));
            Assert.Equal(new[] { "Pass: The column id allowed" }, Results(tree, "//Node[@Id='drug']//Attribute[@Name='id']/*[contains(@Note, 'allowed')]"));
            Assert.Equal(new[] { "Fail: The column id is not allowed" }, Results(tree, "//Node[@Id='strength']//Attribute[@Name='id']/*[contains(@Note, 'allowed')]"));
        }

        [Fact]
        public void PrePopulationObjectAndPropertyMustBeInThePrePopulationFile()
        {
            // surname passes; forename has a known object but an unknown property; other fails on
            // the object, and its property then fails because the object was not allowed.
            var tree = Validate(Original("<question type='text' id='surname' text='S' object='Patient' property='Surname' /><question type='text' id='forename' text='F' object='Patient' property='Shoe' /><question type='text' id='other' text='O' object='Car' property='Make' />"));

            Assert.Equal("'Surname' is allowed with object 'Patient'", (string)tree.XPathSelectElement("//Node[@Id='surname']//Attribute[@Name='property']/Pass[2]").Attribute("Description"));
            Assert.Equal(new[] { "Pass: The item has a value", "Pass: The pre population value is allowed" }, Results(tree, "//Node[@Id='forename']//Attribute[@Name='object']/*"));
            Assert.Equal("'Shoe' is not allowed with object 'Patient'", (string)tree.XPathSelectElement("//Node[@Id='forename']//Attribute[@Name='property']/Fail").Attribute("Description"));
            Assert.Equal(new[] { "Pass: The item has a value", "Fail: The pre population value is not allowed" }, Results(tree, "//Node[@Id='other']//Attribute[@Name='object']/*"));
            Assert.Equal("PrePopulation object value not allowed", (string)tree.XPathSelectElement("//Node[@Id='other']//Attribute[@Name='property']/Fail").Attribute("Description"));
        }

        [Fact]
        public void UnknownProtocolTypeThrows()
        {
            // Assert.Throws matches the exact type, so the call must throw a plain Exception;
            // InteractiveForms paired with schema version 2.0 is rejected this way.
            var exception = Assert.Throws<Exception>(() => Validate(Original(string.Empty), "InteractiveForms", null, "2.0"));

            Assert.Equal("Unknown protocol type", exception.Message);
        }
    }
}
