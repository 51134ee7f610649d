// Stand-in for the mshtml interop interfaces: only the style lookup EnWebBrowser reads.
namespace mshtml
{
    public interface IHTMLStyle
    {
        string visibility { get; }
    }

    public interface IHTMLElement2
    {
        IHTMLStyle runtimeStyle { get; }
    }
}
