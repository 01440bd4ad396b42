// Compile-only stand-in for the MSHTML interop types that AnimationWindow.GetWebImage names
// (WpfTemplate.csproj always references this stand-in, as assembly Microsoft.mshtml).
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
