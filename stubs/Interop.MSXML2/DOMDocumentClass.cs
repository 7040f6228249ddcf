// Stand-in for Windows' MSXML2 COM library (Interop.MSXML2), which these machines lack:
// a DOM document that loads XML from a string, backed by System.Xml.
using System.Xml;

namespace Interop.MSXML2
{
    public class DOMDocumentClass
    {
        internal XmlDocument Document = new XmlDocument();

        public bool async { get; set; }

        public bool loadXML(string bstrXML)
        {
            try
            {
                this.Document.LoadXml(bstrXML);
                return true;
            }
            catch (XmlException)
            {
                // Unlike MSXML, which records the failure in parseError, this stub keeps no reason
                // for a failed load.
                this.Document = new XmlDocument();
                return false;
            }
        }
    }
}
