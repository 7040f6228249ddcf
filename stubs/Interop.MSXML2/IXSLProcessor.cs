// Stand-in for Windows' MSXML2 COM library (Interop.MSXML2), which these machines lack:
// runs the compiled stylesheet on the input document and keeps the result as text.
using System.IO;
using System.Xml.Xsl;

namespace Interop.MSXML2
{
    public interface IXSLProcessor
    {
        object input { get; set; }
        object output { get; }
        bool transform();
    }

    internal class XSLProcessor : IXSLProcessor
    {
        private readonly XslCompiledTransform compiledTransform;

        internal XSLProcessor(XslCompiledTransform compiledTransform)
        {
            this.compiledTransform = compiledTransform;
        }

        public object input { get; set; }

        public object output { get; private set; }

        public bool transform()
        {
            var writer = new StringWriter();
            this.compiledTransform.Transform(((DOMDocumentClass)this.input).Document, null, writer);
            this.output = writer.ToString();
            return true;
        }
    }
}
