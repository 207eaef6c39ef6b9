using System.Runtime.InteropServices;

namespace LorbeTia
{
    /// <summary>
    /// Coclass interface of the download window; "new ThreadedWindow()" creates a
    /// ThreadedWindowClass through COM.
    /// </summary>
    [ComImport]
    [Guid("92604E4B-A642-467F-AF23-0F57BE88CDAE")]
    [CoClass(typeof(ThreadedWindowClass))]
    public interface ThreadedWindow : _ThreadedWindow
    {
    }
}
