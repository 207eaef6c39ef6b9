using System.Runtime.InteropServices;

namespace LorbeTia
{
    /// <summary>
    /// .NET view of the __MainApp source interface: one event per source method. The runtime
    /// creates the event provider named here for the COM object and routes adding and removing
    /// handlers to it.
    /// </summary>
    [ComEventInterface(typeof(__MainApp), typeof(__MainApp_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface __MainApp_Event
    {
        event __MainApp_ProgressEventHandler Progress;

        event __MainApp_DownloadAviEventHandler DownloadAvi;

        event __MainApp_Ev2EventHandler Ev2;

        event __MainApp_CloseAviEventHandler CloseAvi;

        event __MainApp_gotourlEventHandler gotourl;
    }
}
