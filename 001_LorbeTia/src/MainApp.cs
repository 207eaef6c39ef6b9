using System.Runtime.InteropServices;

namespace LorbeTia
{
    /// <summary>
    /// Coclass interface of the server: it carries the default interface's Guid, and "new MainApp()"
    /// creates a MainAppClass through COM. Its events come from __MainApp_Event.
    /// </summary>
    [ComImport]
    [Guid("04115774-C140-4B55-BEEC-F2FA02999327")]
    [CoClass(typeof(MainAppClass))]
    public interface MainApp : _MainApp, __MainApp_Event
    {
    }
}
