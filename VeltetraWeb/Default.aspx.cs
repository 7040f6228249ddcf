/*
 * Serves the tool's start page and, on the same URL, answers script requests chosen by the 'mode'
 * request value. A plain first request fills the folder text boxes from appSettings. A request
 * with a mode is routed by ProcessAjaxCall either to ConfigurationData for dropdown lists, written
 * as JSON, or to ValidateProtocol for the posted protocol, written as XML. Each output method ends
 * the response, and any other exception is written back as a text message. FileLocations is built
 * once per request from the posted names and versions.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

using VeltetraWeb.BusinessLogic;
using VeltetraWeb.DataContract;
using ZalreRo;

using LORVARA.Gateway.ProtocolVerification;

namespace VeltetraWeb
{
    public class Default : Page
    {
        #region Controls

        protected HtmlForm form1;
        protected Literal Version;
        protected TextBox ProtocolFolder;
        protected TextBox ParkedXmlFolder;
        protected TextBox GpXmlFolder;
        protected TextBox PmsXmlFolder;
        protected TextBox PreviewStylesheetFolder;

        #endregion

        #region Page events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The assembly version is set on every request, including postbacks.
            Version.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // Script requests are handled only when the request is not a postback; a postback runs
            // neither branch.
            if (!IsPostBack)
            {
                if (string.IsNullOrWhiteSpace(AjaxCallMode))
                {
                    ProtocolFolder.Text = ConfigurationManager.AppSettings["InitialProtocolFolder"];
                    ParkedXmlFolder.Text = ConfigurationManager.AppSettings["InitialParkedXmlFolder"];
                    GpXmlFolder.Text = ConfigurationManager.AppSettings["InitialGpXmlFolder"];
                    PmsXmlFolder.Text = ConfigurationManager.AppSettings["InitialPmsXmlFolder"];
                    PreviewStylesheetFolder.Text = ConfigurationManager.AppSettings["InitialStylesheetsFolder"];
                }
                else
                {
                    try
                    {
                        ProcessAjaxCall();
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Response.End stops the request by throwing ThreadAbortException;
                        // rethrowing it keeps that normal end from being reported as an error by
                        // the catch below.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // The client receives 'Error: ' plus the message as plain text, for
                        // example 'Error: Unknown ajax request mode' for an unrecognised mode.
                        OutputExceptionResult(ex);
                    }
                }
            }
        }

        #endregion

        #region Private properties

        private string AjaxCallMode
        {
            get { return Request["mode"]; }
        }

        private XDocument PostedProtocolXml
        {
            get
            {
                // An empty or blank protocolXml gives null; otherwise the value is URL-decoded and
                // parsed with line information kept on each node, and badly formed XML makes Parse
                // throw.
                return 
                    string.IsNullOrWhiteSpace(Request["protocolXml"])
                    ? null
                    : XDocument.Parse(HttpUtility.UrlDecode(Request["protocolXml"]), LoadOptions.SetLineInfo);
            }
        }

        private string PostedExpectedMessageTypeName
        {
            get{ return Request["messageTypeName"]; }
        }

        private string PostedExpectedSchemaVersion
        {
            get { return Request["finalMessageSchema"]; }
        }

        private string PostedProtocolType
        {
            get { return Request["protocolType"]; }
        }

        private string PostedProtocolSchemaVersion
        {
            get { return Request["protocolTypeSchema"]; }
        }

        private FileLocations llFileLocations;
        private FileLocations FileLocations
        {
            get
            {
                // Built on first use and reused for the rest of the request, so every use in one
                // request sees the same posted values.
                if (llFileLocations == null)
                {
                    llFileLocations = new FileLocations
                    {
                        PhysicalApplicationPath = Request.PhysicalApplicationPath, 
                        MessageTypeName = PostedExpectedMessageTypeName,
                        MessageTypeSchemaVersion = PostedExpectedSchemaVersion, 
                        ProtocolSchemaVersion = PostedProtocolSchemaVersion,
                        ProtocolType = PostedProtocolType,
                    };
                }
                return llFileLocations;
            }
        }

        #endregion

        #region Private methods

        private void ProcessAjaxCall()
        {
            switch (AjaxCallMode)
            {
                case "ProtocolTypes":
                    // Options are sorted by display text, so an item with a description attribute
                    // sorts by that description rather than by its value.
                    OutputJsonResult(ConfigurationData.LoadProtocolTypes().Select(v => new HtmlSelectOptionElementResult(v)).OrderBy(v => v.text));
                    break;
                case "ProtocolSchemaVersions":
                    OutputJsonResult(ConfigurationData.LoadProtocolSchemaVersions(PostedProtocolType).Select(v => new HtmlSelectOptionElementResult(v)).OrderBy(v => v.text));
                    break;
                case "MessageTypes":
                    // Each folder name is checked against the Defaults entries to decide whether
                    // it starts selected.
                    OutputJsonResult(ConfigurationData.LoadMessageTypes(FileLocations.MessageTypesFolder).Select(v => new HtmlSelectOptionElementResult(v, ConfigurationData.IsDefaultMessageType(v))).OrderBy(v => v.text));
                    break;
                case "FinalMessageSchemas":
                    // A schema starts selected when Configuration.xml names it as the default for
                    // the posted message type.
                    OutputJsonResult(ConfigurationData.LoadMessageTypeSchemaVersions(FileLocations.MessageTypeFolder).Select(v => new HtmlSelectOptionElementResult(v, ConfigurationData.IsDefaultSchema(FileLocations.MessageTypeName, v))).OrderBy(v => v.text));
                    break;
                case "PrePopulationMethods":
                    // Pre-population methods keep their order from the XML file instead of being
                    // sorted.
                    OutputJsonResult(ConfigurationData.LoadPrePopulationMethods().Select(v => new HtmlSelectOptionElementResult(v)));
                    break;
                case "ValidateProtocol":
                    // Without a posted protocol schema version, the XSD file name passed on is
                    // null.
                    string schemaValidationFilename = string.IsNullOrWhiteSpace(PostedProtocolSchemaVersion)
                        ? null
                        : FileLocations.ProtocolSchemaXsd.Filename;
                    OutputXmlResult(ValidateProtocol.Validate(PostedProtocolXml, FileLocations.BuildXml.XDocument, FileLocations.SchemaTypeMappersXml.XDocument, FileLocations.PrePopFromSourceXml.XDocument, FileLocations.PrePopFromRequestXml.XDocument, schemaValidationFilename, PostedProtocolType, PostedExpectedSchemaVersion, PostedExpectedMessageTypeName, PostedProtocolSchemaVersion));
                    break;
                default:
                    // Caught in Page_Load and returned to the client as error text.
                    throw new Exception("Unknown ajax request mode");
            }
        }

        private void OutputJsonResult(IEnumerable<HtmlSelectOptionElementResult> elements)
        {
            Response.Clear();
            Response.ContentType = "application/json";
            // ToList runs the lazy query, including its file and XML reads, before serialising,
            // and the list is written as a JSON array.
            var ser = new DataContractJsonSerializer(typeof(IEnumerable<HtmlSelectOptionElementResult>));
            ser.WriteObject(Response.OutputStream, elements.ToList());
            Response.End();
        }

        private void OutputXmlResult(XElement xElement)
        {
            Response.Clear();
            Response.ContentType = "application/xml";
            // DisableFormatting writes the validation result without added indentation or line
            // breaks.
            Response.Write(xElement.ToString(SaveOptions.DisableFormatting));
            Response.End();
        }

        private void OutputExceptionResult(Exception e)
        {
            Response.Write(string.Format("Error: {0}", e.Message));
            Response.End();
        }

        #endregion
    }
}
