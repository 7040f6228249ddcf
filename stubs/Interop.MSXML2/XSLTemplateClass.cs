// Stand-in for Windows' MSXML2 COM library (Interop.MSXML2), which these machines lack:
// compiles the stylesheet with System.Xml.Xsl, scripts enabled (Mono runs msxsl:script written in C#).
using System.Xml.Xsl;

namespace Interop.MSXML2
{
    public class XSLTemplateClass
    {
        public FreeThreadedDOMDocumentClass stylesheet { get; set; }

        public IXSLProcessor createProcessor()
        {
            var transform = new XslCompiledTransform();
            transform.Load(this.stylesheet.Document, new XsltSettings(true, true), null);
            return new XSLProcessor(transform);
        }
    }
}
