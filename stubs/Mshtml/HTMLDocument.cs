// Stand-in for the mshtml COM interop types that BIMCommonUtils' HelpWindow uses: the base
// document interface and the document's domain. A WebBrowser's Document is a COM object that
// answers these only through the real interop assembly, so with this stand-in the casts give null.
namespace mshtml
{
    public interface IHTMLDocument
    {
    }

    public interface HTMLDocument : IHTMLDocument
    {
        string domain { get; }
    }
}
