/*
 * End-to-end checks against the live app from HostFixture, which xUnit creates once and shares
 * across this class. Validate posts a protocol straight to Default.aspx in ValidateProtocol mode.
 * ViewProtocolForm fetches the form page, keeps its own fields and overwrites the protocol, type,
 * version, pre-population and stylesheet fields before posting back. Ajax takes a page rendered
 * that way, adds typed values and a mode, and posts it again to get park XML, message XML or a
 * letter preview, so ViewProtocolForm must run first.
 */
using System.Collections.Specialized;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using Xunit;

namespace VeltetraTests
{
    public class WebAppTests : IClassFixture<HostFixture>
    {
        readonly HostFixture host;

        public WebAppTests(HostFixture host)
        {
            this.host = host;
        }

        string Validate(string protocolXml, string protocolType, string protocolTypeSchema)
        {
            // Callers pass protocolXml through Example, so it arrives percent-encoded on top of
            // the form encoding, as the pages post it.
            return host.Post("Default.aspx", new NameValueCollection
            {
                { "mode", "ValidateProtocol" },
                { "protocolXml", protocolXml },
                { "protocolType", protocolType },
                { "protocolTypeSchema", protocolTypeSchema },
                { "messageTypeName", "Referral" },
                { "finalMessageSchema", "1.0" },
            });
        }

        string ViewProtocolForm(string protocol, string protocolType, string protocolSchemaVersion, string prePopMethod = "No pre-population", string prePopXml = "", string previewStylesheet = "")
        {
            // Starting from the page's own fields sends its hidden fields back along with the
            // overrides.
            var values = HostFixture.FormValues(host.Get("ViewProtocolForm.aspx"));
            // An empty string stays empty, because Example would treat it as a path under examples
            // and try to read that folder.
            values["PostedProtocolXml"] = protocol == string.Empty ? string.Empty : host.Example(protocol);
            values["PostedProtocolType"] = protocolType;
            values["PostedProtocolSchemaVersion"] = protocolSchemaVersion;
            values["PostedMessageTypeName"] = "Referral";
            values["PostedMessageSchemaVersion"] = "1.0";
            values["PostedPrePopMethod"] = prePopMethod;
            values["PostedPrePopXml"] = prePopXml == string.Empty ? string.Empty : host.Example(prePopXml);
            values["PostedPreviewStylesheetXslt"] = previewStylesheet == string.Empty ? string.Empty : host.Example(previewStylesheet);
            return host.Post("ViewProtocolForm.aspx", values);
        }

        string Ajax(string page, string mode, string stateField = null, string state = null)
        {
            // The page's fields carry any pre-populated values; reason and the row 1 reading cell
            // of observations are added as if typed in.
            var values = HostFixture.FormValues(page);
            values["reason"] = "Poor glycaemic control";
            values["observations___reading_1"] = "150/95";
            values["PostedVeltetraAjaxMode"] = mode;
            if (stateField != null)
            {
                // The state string is comma-separated and ends in the field's value; e.g.
                // "visible,block,true,false,on" for diabetic comes back as Yes in the park XML.
                values[stateField + "_iaf_state"] = state;
            }
            return host.Post("ViewProtocolForm.aspx", values);
        }

        [Fact]
        public void MainPageShowsVersionAndInitialFolders()
        {
            var page = host.Get("Default.aspx");

            Assert.Contains("Version 1.0.0.0", page);
            foreach (var folder in new[] { "protocols", "parked", "gp", "pms", "stylesheets" })
            {
                Assert.Contains($"value=\"examples/{folder}\"", page);
            }
        }

        [Fact]
        public void ConfigurationListsAnswerJson()
        {
            // Each entry holds text and value, plus selected, which is the value of the default
            // entry or null.
            Assert.Equal("[{\"selected\":null,\"text\":\"Interactive Forms\",\"value\":\"InteractiveForms\"},{\"selected\":\"Original\",\"text\":\"Original\",\"value\":\"Original\"}]", host.Get("Default.aspx?mode=ProtocolTypes"));
            Assert.Equal("[{\"selected\":\"1.0\",\"text\":\"1.0\",\"value\":\"1.0\"}]", host.Get("Default.aspx?mode=ProtocolSchemaVersions&protocolType=InteractiveForms"));
            Assert.Equal("[{\"selected\":\"No pre-population\",\"text\":\"No pre-population\",\"value\":\"No pre-population\"},{\"selected\":null,\"text\":\"Parked XML\",\"value\":\"Parked XML\"},{\"selected\":null,\"text\":\"GP XML\",\"value\":\"GP XML\"},{\"selected\":null,\"text\":\"PMS XML\",\"value\":\"PMS XML\"}]", host.Get("Default.aspx?mode=PrePopulationMethods"));
        }

        [Fact]
        public void UnknownModeAnswersError()
        {
            Assert.Equal("Error: Unknown ajax request mode", host.Get("Default.aspx?mode=Unknown"));
        }

        [Fact]
        public void MessageTypesAndSchemasListTheSharedFolder()
        {
            Assert.Equal("[{\"selected\":\"Referral\",\"text\":\"Referral\",\"value\":\"Referral\"}]", host.Get("Default.aspx?mode=MessageTypes"));
            Assert.Equal("[{\"selected\":\"1.0\",\"text\":\"1.0\",\"value\":\"1.0\"}]", host.Get("Default.aspx?mode=FinalMessageSchemas&messageTypeName=Referral"));
            // A message type name holding an encoded backslash path is refused before any folder
            // is listed.
            Assert.Equal("Error: Invalid folder name", host.Get("Default.aspx?mode=FinalMessageSchemas&messageTypeName=..%5CSharedMessageTypes%5CReferral"));
        }

        [Fact]
        public void ValidateProtocolAnswersTheResultTree()
        {
            var original = XElement.Parse(Validate(host.Example("protocols/referral-original.xml"), "Original", string.Empty));
            // Removing the percent-encoded caption attribute from the example provokes one schema
            // error while the rest stays valid.
            var interactiveForms = XElement.Parse(Validate(host.Example("protocols/referral-interactiveforms.xml").Replace("caption%3D%22Clinical%20details%22", string.Empty), "InteractiveForms", "1.0"));

            Assert.NotEmpty(original.XPathSelectElements("//Node[@Id='medications']//Pass[@Note='The column id allowed']"));
            // The original example must pass without a single Fail or Warning.
            Assert.Empty(original.XPathSelectElements("//Fail|//Warning"));
            Assert.Equal("The required attribute 'caption' is missing.", (string)interactiveForms.XPathSelectElement("Schema/Fail/Message"));
            Assert.NotEmpty(interactiveForms.XPathSelectElements("//Node[@Id='surname']//Pass[@Note='The question id is allowed']"));
        }

        [Theory]
        [InlineData("protocols/referral-original.xml", "Original", "")]
        [InlineData("protocols/referral-interactiveforms.xml", "InteractiveForms", "1.0")]
        public void ViewProtocolFormRendersTheProtocol(string protocol, string protocolType, string protocolSchemaVersion)
        {
            var page = ViewProtocolForm(protocol, protocolType, protocolSchemaVersion);

            Assert.Contains("<h2>Diabetes referral</h2>", page);
            Assert.Contains("<input type=\"text\" name=\"surname\" value=\"\">", page);
            Assert.Contains("<select name=\"sex\">", page);
            Assert.Contains("<input type=\"checkbox\" name=\"diabetic\">", page);
            // A table question starts with one row, recorded in its hidden row count field.
            Assert.Contains("<input type=\"hidden\" name=\"medications_rowCount\" value=\"1\">", page);
        }

        [Fact]
        public void ViewProtocolFormRendersAnEmptyProtocolAndKeepsTextOutsideFormTags()
        {
            var protocol = File.ReadAllText(Path.Combine(host.RepositoryRoot, "examples", "protocols", "referral-original.xml")).Replace("text=\"Surname\"", "text=\"Surname (see www.nhs.uk/forms)\"");

            // Label text with dots and slashes stays unchanged, and an empty protocol still
            // renders an empty XML island.
            Assert.Contains("<label>Surname (see www.nhs.uk/forms)</label>", ViewProtocolForm(protocol, "Original", string.Empty));
            Assert.Contains("<xml id='protocolXML'></Xml>", ViewProtocolForm(string.Empty, "Original", string.Empty));
        }

        [Theory]
        [InlineData("No pre-population", "", "surname", "")]
        [InlineData("Parked XML", "parked/referral-parked.xml", "reason", "Poor glycaemic control")]
        [InlineData("GP XML", "gp/gp-record.xml", "medications___drug_1", "Gliclazide 80mg tablets")]
        [InlineData("PMS XML", "pms/pms-patient.xml", "dateofbirth", "20-Nov-1955")]
        public void PrePopulationFillsTheInputs(string prePopMethod, string prePopXml, string field, string value)
        {
            var values = HostFixture.FormValues(ViewProtocolForm("protocols/referral-original.xml", "Original", string.Empty, prePopMethod, prePopXml));

            // Without pre-population the diabetic box is unchecked and absent from the values, and
            // each pre-population source checks it.
            Assert.Equal(value, values[field]);
            Assert.Equal(prePopXml == string.Empty ? null : "on", values["diabetic"]);
        }

        [Fact]
        public void GpXmlFieldTakesTheMostRecentRecord()
        {
            // The inserted lastdrug question filters GP medication by BNF codes starting with 6,
            // which every item matches; the dated item with the latest date wins, and the undated
            // one is never picked.
            var protocol = File.ReadAllText(Path.Combine(host.RepositoryRoot, "examples", "protocols", "referral-original.xml")).Replace("<question type=\"textArea\"",
                "<question type=\"text\" id=\"lastdrug\" text=\"Last drug\" object=\"Medication\" property=\"Drug\"><filters type=\"Generic\"><filtergroup scheme=\"BNF\"><filter property=\"Code\" comparison=\"pattern\" value=\"^6\" /></filtergroup></filters></question><question type=\"textArea\"");
            const string gpXml = "<GpRecord SchemaVersion=\"1.0\"><Medication><Item code=\"6.1.2.2\" scheme=\"BNF\" date=\"25-Jan-2024\" drug=\"Metformin\" />"
                + "<Item code=\"6.1.2.1\" scheme=\"BNF\" date=\"15-Mar-2024\" drug=\"Gliclazide\" /><Item code=\"6.1.2.3\" scheme=\"BNF\" date=\"10-Feb-2024\" drug=\"Acarbose\" />"
                + "<Item code=\"6.1.2.4\" scheme=\"BNF\" drug=\"Pioglitazone\" /></Medication></GpRecord>";

            var values = HostFixture.FormValues(ViewProtocolForm(protocol, "Original", string.Empty, "GP XML", gpXml));

            Assert.Equal("Gliclazide", values["lastdrug"]);
        }

        [Fact]
        public void ParkXmlHoldsTheTypedValues()
        {
            // GP pre-population fills surname, while reason and the reading come from the Ajax
            // values and the diabetic value from its state string.
            var park = XDocument.Parse(Ajax(ViewProtocolForm("protocols/referral-original.xml", "Original", string.Empty, "GP XML", "gp/gp-record.xml"), "ParkXml", "diabetic", "visible,block,true,false,on"));

            Assert.Equal("Poor glycaemic control", (string)park.XPathSelectElement("/prtobjcts/prtobjct[@id='reason']").Attribute("value"));
            Assert.Equal("Smith", (string)park.XPathSelectElement("/prtobjcts/prtobjct[@id='surname']").Attribute("value"));
            Assert.Equal("150/95", (string)park.XPathSelectElement("/prtobjcts/prtobjct[@id='observations']/row[@id='1']/column[@id='reading']").Attribute("value"));
            Assert.Equal("Original", (string)park.XPathSelectElement("/prtobjcts/hdnflds/hdnfld[@id='protocoltype']").Attribute("value"));
            Assert.Equal("Yes", (string)park.XPathSelectElement("/prtobjcts/prtobjct[@id='diabetic']").Attribute("value"));
        }

        [Fact]
        public void MessageXmlPutsTheValuesWhereTheBuildFileMapsThem()
        {
            // The CRLF typed into reason must come back as a single newline in the message, and
            // the PMS date of birth in year-month-day form.
            var message = XDocument.Parse(Ajax(ViewProtocolForm("protocols/referral-interactiveforms.xml", "InteractiveForms", "1.0", "PMS XML", "pms/pms-patient.xml"), "MessageXml", "reason", "visible,block,true,false,Poor glycaemic control\r\nsince June"));
            XNamespace referral = "urn:veltetra:referral";

            Assert.Equal("Diabetes referral", (string)message.Root.Element(referral + "Header").Element(referral + "ProtocolName"));
            Assert.Equal("1.0", (string)message.Root.Element(referral + "Header").Element(referral + "SchemaVersion"));
            Assert.Equal("1955-11-20", (string)message.Root.Element(referral + "Patient").Element(referral + "DateOfBirth"));
            Assert.Equal("Poor glycaemic control\nsince June", (string)message.Root.Element(referral + "Clinical").Element(referral + "Reason"));
            Assert.Equal("Insulin glargine", (string)message.Root.Element(referral + "Medications").Element(referral + "Medication").Element(referral + "DrugName"));
            // A question that the build file does not map leaves no element in the message.
            Assert.Null(message.Root.Element(referral + "Clinical").Element(referral + "Diabetic"));
        }

        [Theory]
        [InlineData("stylesheets/letter.xslt", "I would be grateful if you would see Ann")]
        [InlineData("stylesheets/letter-script.xslt", "Re: SMITH, Ann")]
        public void PreviewLetterAppliesTheStylesheet(string stylesheet, string letter)
        {
            var page = ViewProtocolForm("protocols/referral-original.xml", "Original", string.Empty, "GP XML", "gp/gp-record.xml", stylesheet);

            // Each stylesheet must yield its own expected sentence, after the sample letter banner
            // and above the protocol heading.
            var answer = Ajax(page, "PreviewLetter");

            Assert.StartsWith("<h1>THIS IS A SAMPLE LETTER FROM THE PROTOCOL VERIFICATION TOOL</h1>", answer);
            Assert.Contains(letter, answer);
            Assert.Contains("<h2>Diabetes referral (Lothian, v1)</h2>", answer);
        }
    }
}
