// Compile-only stand-in for the MSHTML interop types that AnimationWindow.GetWebImage names
// (the Windows build uses the real Microsoft.mshtml interop assembly instead).
namespace mshtml
{
    public interface HTMLDocument
    {
        object body { get; }
    }

    public interface HTMLBody
    {
        object createControlRange();
    }

    public interface IHTMLControlElement
    {
    }

    public interface IHTMLControlRange
    {
        void add(IHTMLControlElement item);
        bool execCommand(string cmdID, bool showUI, object value);
    }
}
