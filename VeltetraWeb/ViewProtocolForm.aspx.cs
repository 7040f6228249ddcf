/*
 * Renders a posted protocol as an HTML form and, on later postbacks, turns the form's entries into
 * park XML, message XML or a sample letter. The posted protocol XML is URL-decoded and converted
 * to an internal format once per request. Pre-population XML, handled according to
 * PostedPrePopMethod, becomes data-entry XML and is appended under a messagexml element before
 * OnPreRender renders the page. A postback carrying an ajax mode is answered in Page_Load, which
 * ends the response, so OnPreRender does not run for it. Compiled stylesheets are kept in
 * XmlTransform's cache under their file names.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using LORVARA.Gateway.SharedLogic.DataEntryXmlCreation;
using LORVARA.Gateway.SharedLogic.MessageXmlCreation;
using LORVARA.Gateway.SharedLogic.Xml;
using ZalreRo;

namespace VeltetraWeb
{
    public class ViewProtocolForm : Page
    {
        #region Controls

        protected HtmlForm formRef;
        protected Panel ProtocolRenderPanel;
        protected Panel Footer;
        protected HtmlInputButton DisplayLetter;
        protected HiddenField PostedProtocolXml;
        protected HiddenField PostedProtocolType;
        protected HiddenField PostedProtocolSchemaVersion;
        protected HiddenField PostedMessageTypeName;
        protected HiddenField PostedMessageSchemaVersion;
        protected HiddenField PostedPrePopMethod;
        protected HiddenField PostedPrePopXml;
        protected HiddenField PostedPreviewStylesheetXslt;
        protected HiddenField PostedVeltetraAjaxMode;
        protected HtmlInputHidden resetHeight;
        protected HtmlInputHidden originalHeight;

        #endregion

        #region Private properties

        private XmlDocument llProtocolXmlInternalFormat;
        private XmlDocument ProtocolXmlInternalFormat
        {
            get
            {
                // A null result is not cached, so a blank posted value is checked again on each
                // access, while a loaded document, including nodes appended to it later, is reused
                // for the whole request.
                if (llProtocolXmlInternalFormat == null)
                {
                    llProtocolXmlInternalFormat = string.IsNullOrWhiteSpace(PostedProtocolXml.Value) ? null : XmlUtility.LoadXmlString(HttpUtility.UrlDecode(PostedProtocolXml.Value));
                    // The converter returns a string, so its output is parsed again to get an
                    // XmlDocument.
                    llProtocolXmlInternalFormat = llProtocolXmlInternalFormat == null ? llProtocolXmlInternalFormat : XmlUtility.LoadXmlString(XmlTransform.Transform(llProtocolXmlInternalFormat, GetInternalFormatConverter()));
                }
                return llProtocolXmlInternalFormat;
            }
        }


        private XmlDocument llPrePopXml;
        private XmlDocument PrePopXml
        {
            get{
                if (llPrePopXml == null)
                {
                    // The pre-population XML is URL-decoded and parsed but not converted.
                    llPrePopXml = string.IsNullOrWhiteSpace(PostedPrePopXml.Value) ? null : XmlUtility.LoadXmlString(HttpUtility.UrlDecode(PostedPrePopXml.Value));
                }
                return llPrePopXml;
            }
        }

        private XmlDocument llPreviewStylesheetXslt;
        private XmlDocument PreviewStylesheetXslt
        {
            get
            {
                if (llPreviewStylesheetXslt == null)
                {
                    // A null result here hides the DisplayLetter button in OnPreRender.
                    llPreviewStylesheetXslt = string.IsNullOrWhiteSpace(PostedPreviewStylesheetXslt.Value) ? null : XmlUtility.LoadXmlString(HttpUtility.UrlDecode(PostedPreviewStylesheetXslt.Value));
                }
                return llPreviewStylesheetXslt;
            }
        }

        private FileLocations llFileLocations;
        private FileLocations FileLocations
        {
            get
            {
                if (llFileLocations == null)
                {
                    // Built once per request from the hidden fields, so every file location in one
                    // request uses the same type, version and message names.
                    llFileLocations = new FileLocations 
                    { 
                        PhysicalApplicationPath = Request.PhysicalApplicationPath, 
                        MessageTypeName = PostedMessageTypeName.Value, 
                        MessageTypeSchemaVersion = PostedMessageSchemaVersion.Value, 
                        ProtocolSchemaVersion = PostedProtocolSchemaVersion.Value,
                        ProtocolType = PostedProtocolType.Value,
                    };
                }
                return llFileLocations;
            }
        }
        #endregion

        #region Page events

        protected void Page_Load(object sender, EventArgs e)
        {
            // Unlike the start page, this page acts only on postbacks; on a first GET request this
            // code renders nothing.
            if(IsPostBack)
            {
                if (!string.IsNullOrWhiteSpace(PostedVeltetraAjaxMode.Value))
                {
                    ProcessAjaxCall();
                }
            }
        }

        protected override void  OnPreRender(EventArgs e)
        {
 	        base.OnPreRender(e);
            if (IsPostBack)
            {
                // Data-entry XML must be appended before the two calls below read
                // ProtocolXmlInternalFormat, because both the embedded XML and the rendered HTML
                // include it.
                AddDataEntryXmlToProtocolXml();
                
                // The raw internal XML comes first, followed by the HTML produced by the protocol
                // stylesheet.
                ProtocolRenderPanel.Controls.Add(new Literal{ Text = ProtocolXmlToHtmlField() + GenerateProtocolHtml() });
                ProtocolRenderPanel.Visible = true;
                Footer.Visible = true;
                DisplayLetter.Visible = PreviewStylesheetXslt != null;
            }
        }
        #endregion

        #region Private methods

        private XslCompiledTransform GetInternalFormatConverter()
        {
            string protocolXmlToInternalFormatXsltFilename = FileLocations.ProtocolXmlToInternalFormatXslt.Filename;
            // On a cache miss, the stylesheet file is loaded and run once on a throwaway
            // '<invalid/>' document with the file name as the cache key; that output is discarded,
            // and the compiled stylesheet is then read back by the same key.
            if (XmlTransform.RetrieveCachedStylesheetTransform(protocolXmlToInternalFormatXsltFilename) == null)
            {
                var xslt = XmlUtility.LoadXmlFile(protocolXmlToInternalFormatXsltFilename);
                XmlTransform.TransformWithCache(XmlUtility.LoadXmlString("<invalid/>"), xslt, protocolXmlToInternalFormatXsltFilename);
            }
            return XmlTransform.RetrieveCachedStylesheetTransform(protocolXmlToInternalFormatXsltFilename);
        }

        private void AddDataEntryXmlToProtocolXml()
        {
            // Nothing is appended unless both the pre-population XML and the converted protocol
            // have a root element.
            if (PrePopXml != null && PrePopXml.DocumentElement != null
                && ProtocolXmlInternalFormat != null && ProtocolXmlInternalFormat.DocumentElement != null)
            {
                switch (PostedPrePopMethod.Value)
                {
                    case "No pre-population":
                    // Both values append the posted XML unchanged as the data-entry XML.
                    case "Parked XML":
                        
                        AddDataEntryXmlToProtocolXml(PrePopXml);
                        break;
                    case "GP XML":
                        // GP and PMS XML first go through a build stylesheet chosen by the source
                        // kind, then through DataEntryXmlCreator.
                        AddDataEntryXmlToProtocolXml(CreateDataEntryXmlFromPrePopXml(BuildPrePopualtionSource("ThirdParty")));
                        break;
                    case "PMS XML":
                        AddDataEntryXmlToProtocolXml(CreateDataEntryXmlFromPrePopXml(BuildPrePopualtionSource("PmsInterface")));
                        break;
                    default:
                        // Any other method value throws; this runs during OnPreRender, where
                        // nothing in this class catches it.
                        throw new Exception("Unknwon pre-pop type");
                }
            }            
        }

        private XmlDocument CreateDataEntryXmlFromPrePopXml(XmlDocument prePopulationSourceXml)
        {
            XmlDocument dataEntryXml = null;
            // A null source gives a null result, which the appending overload ignores.
            if (prePopulationSourceXml != null)
            {
                dataEntryXml = DataEntryXmlCreator.Create(
                    ProtocolXmlInternalFormat, 
                    prePopulationSourceXml, 
                    FileLocations.PrePopFromSourceXml.XmlDocument, 
                    FileLocations.FilterXslt.XmlDocument, 
                    FileLocations.FilterSortXslt.XmlDocument, 
                    null, // Not useing a prepop source Xslt applicaiton part
                    "pps", 
                    "http://www.show.scot.nhs.uk/isd/PrePopulationSource", 
                    "Veltetra");
            }
            return dataEntryXml;
        }

        private XmlDocument BuildPrePopualtionSource(string buildPrePopFilenameApplicationPart)
        {
            XmlDocument prePopulationSourceXml = null;
            // Only the two known application parts are accepted; any other string returns null.
            if ((buildPrePopFilenameApplicationPart.Equals("ThirdParty") || buildPrePopFilenameApplicationPart.Equals("PmsInterface"))
                && PrePopXml != null && PrePopXml.DocumentElement != null)
            {
                // The root's SchemaVersion attribute completes the stylesheet name: with part
                // 'ThirdParty' and version '3' it becomes PrePopFolder plus
                // '\BuildPrepopulationSourceFromThirdParty3.xslt'; a root without that attribute
                // makes the Value access throw.
                var buildPrePopulationSourceXlstFilename = string.Format(@"{0}\BuildPrepopulationSourceFrom{1}{2}.xslt", FileLocations.PrePopFolder, buildPrePopFilenameApplicationPart, PrePopXml.DocumentElement.Attributes.GetNamedItem("SchemaVersion").Value);
                prePopulationSourceXml = XmlUtility.LoadXmlString(XmlTransform.TransformWithCache(PrePopXml, buildPrePopulationSourceXlstFilename));
            }
            return prePopulationSourceXml;
        }

        private void AddDataEntryXmlToProtocolXml(XmlDocument dataEntryXml)
        {
            if (dataEntryXml != null && dataEntryXml.DocumentElement != null
                && ProtocolXmlInternalFormat != null && ProtocolXmlInternalFormat.DocumentElement != null)
            {
                // The data-entry root is deep-copied with ImportNode because a node from another
                // XmlDocument cannot be appended directly, and it is wrapped in a new messagexml
                // element at the end of the protocol root.
                XmlElement newNode = ProtocolXmlInternalFormat.CreateElement("messagexml");
                ProtocolXmlInternalFormat.DocumentElement.AppendChild(newNode);
                newNode.AppendChild(ProtocolXmlInternalFormat.ImportNode(dataEntryXml.DocumentElement, true));
            }
        }
        
        private string ProtocolXmlToHtmlField()
        {
            // Embeds the internal-format document in the page inside an element with id
            // protocolXML; the element is empty when no protocol was posted.
            return string.Format("<xml id='protocolXML'>{0}</Xml>", ProtocolXmlInternalFormat == null ? string.Empty : ProtocolXmlInternalFormat.OuterXml);
        }

        private string GenerateProtocolHtml()
        {
            var protocolHtml = ProtocolXmlInternalFormat == null ? string.Empty : XmlTransform.Transform(ProtocolXmlInternalFormat, GetProtocolXsltTransform());
            // The stylesheet output's form tags become span tags with the same id, so the rendered
            // markup adds no forms of its own when placed in the page.
            return protocolHtml
                .Replace(@"<form name=""formRef""", @"<span id=""formRef""")
                .Replace(@"<form id=""protocolInfo""", @"<span id=""protocolInfo""")
                .Replace(@"</form>", @"</span>");
        }

        private XslCompiledTransform GetProtocolXsltTransform()
        {
            var protocolformFilename = FileLocations.Protocolform.Filename;
            if (XmlTransform.RetrieveCachedStylesheetTransform(protocolformFilename) == null)
            {
                var protocolformStylesheetXml = XmlUtility.LoadXmlFile(protocolformFilename);
                var xmlNamespaceManager = XmlNamespaceManagerCreator.Create(protocolformStylesheetXml);

                // Each select value is wrapped in single quotes so XSLT reads it as a string
                // literal; for example, the calendar variable becomes the string
                // 'Shared/SharedHtml/popcjs.htm' rather than a path expression.
                ChangeStylesheetAttributeValue(protocolformStylesheetXml.SelectSingleNode("//xsl:variable[@name='calendar']", xmlNamespaceManager), "select", "'Shared/SharedHtml/popcjs.htm'");
                ChangeStylesheetAttributeValue(protocolformStylesheetXml.SelectSingleNode("//xsl:variable[@name='enablespellcheck']", xmlNamespaceManager), "select", "'true'");
                ChangeStylesheetAttributeValue(protocolformStylesheetXml.SelectSingleNode("//xsl:variable[@name='showgpquestions']", xmlNamespaceManager), "select", "'true'");
                ChangeStylesheetAttributeValue(protocolformStylesheetXml.SelectSingleNode("//xsl:variable[@name='isrequestinghcp']", xmlNamespaceManager), "select", "'true'");

                // The edited document, not the file on disk, is what gets cached, so these four
                // overrides hold for every later use of this stylesheet.
                XmlTransform.TransformWithCache(XmlUtility.LoadXmlString("<invalid/>"), protocolformStylesheetXml, protocolformFilename);
            }
            return XmlTransform.RetrieveCachedStylesheetTransform(protocolformFilename);
        }

        private void ChangeStylesheetAttributeValue(XmlNode node, string attributeName, string newValue)
        {
            // A missing variable or select attribute leaves the stylesheet unchanged, without
            // error.
            if (node != null && node.Attributes != null && node.Attributes[attributeName] != null)
            {
                node.Attributes[attributeName].Value = newValue;
            }
        }

        private void ProcessAjaxCall()
        {
            switch (PostedVeltetraAjaxMode.Value)
            {
                case "ParkXml":
                    // Park XML is built here with forFinalMessageXml false; the message XML path
                    // builds it with true.
                    OutputAjaxResult(GetParkXml(false).OuterXml);
                    break;
                case "MessageXml":
                    OutputAjaxResult(GetMessageXml().OuterXml);
                    break;
                case "PreviewLetter":
                    OutputAjaxResult(GetPreviewLetterHtml());
                    break;
                default:
                    throw new Exception("Unknown ajax call mode");
            }
        }

        private void OutputAjaxResult(string responseData)
        {
            // Clear drops the page output buffered so far, Write sends only the result, and End
            // stops the page before rendering; no content type is set.
            Response.Clear();
            Response.Write(responseData);
            Response.End();
        }

        private XmlDocument GetParkXml(bool forFinalMessageXml)
        {
            var objectsOnProtocolXsltFilename = FileLocations.ObjectsOnProtocolsXslt.Filename;
            var objectSortXsltFileName = FileLocations.ObjectSortXslt.Filename;
            var buildXml = FileLocations.BuildXml.XmlDocument;
            // Field values are read from Request.Form, the posted form fields.
            return DataEntryXmlCreator.Create(ProtocolXmlInternalFormat, Request.Form, buildXml, objectsOnProtocolXsltFilename, objectSortXsltFileName, FileLocations.MessageParkInfoHiddenFieldsXml.XmlDocument, forFinalMessageXml);
        }

        private XmlDocument GetMessageXml()
        {
            var messageXmlCreation = new MessageXmlCreator(ProtocolXmlInternalFormat, GetParkXml(true), FileLocations.BuildXml.XmlDocument, FileLocations.SchemaTypeMappersXml.XmlDocument, FileLocations.ReferenceXml.XmlDocument, FileLocations.TemplateXml.XmlDocument);
            // Protocol information attributes are added during creation and stripped from the
            // returned document.
            var messageXml = messageXmlCreation.CreateWithProtocolInformationAttributes();
            return MessageXmlCreator.RemoveProtocolInformationAttributes(messageXml);
        }

        private string GetPreviewLetterHtml()
        {
            // Needs a posted preview stylesheet, or PreviewStylesheetXslt is null and this throws;
            // stylesheets that contain script go through the Msxml2 path and others through
            // XslCompiledTransform, with message XML built only in the branch that runs.
            var letterHtml = XmlUtility.StylesheetContainsScript(PreviewStylesheetXslt.OuterXml) ?
                    XmlTransform.TransformUsingMsxml2(GetMessageXml().OuterXml, PreviewStylesheetXslt.OuterXml) :
                    XmlTransform.TransformUsingXslCompiledTransform(GetMessageXml().OuterXml, PreviewStylesheetXslt.OuterXml);
            // A heading marks the output as a sample letter before the transformed HTML.
            return string.Format("<h1>THIS IS A SAMPLE LETTER FROM THE PROTOCOL VERIFICATION TOOL</h1>{0}", letterHtml);
        }
        #endregion
    }
}
