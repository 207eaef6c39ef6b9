// Stands in for the MSHTML interop library (Microsoft.mshtml, the browser's document object model):
// only the types the program names. Nothing calls a member of them.
namespace mshtml
{
    /// <summary>The event object a browser document hands to its event handlers.</summary>
    public interface IHTMLEventObj
    {
    }
}
