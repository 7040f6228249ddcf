// Stand-in for Windows' MSXML2 COM library (Interop.MSXML2), which these machines lack:
// the free-threaded DOM document that holds a stylesheet.
namespace Interop.MSXML2
{
    public class FreeThreadedDOMDocumentClass : DOMDocumentClass
    {
    }
}
