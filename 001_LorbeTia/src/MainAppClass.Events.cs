namespace LorbeTia
{
    /// <summary>
    /// The events of the __MainApp source interface. The runtime supplies their accessors and
    /// routes them to the event provider named on __MainApp_Event.
    /// </summary>
    public partial class MainAppClass
    {
        public virtual extern event __MainApp_ProgressEventHandler Progress;

        public virtual extern event __MainApp_DownloadAviEventHandler DownloadAvi;

        public virtual extern event __MainApp_Ev2EventHandler Ev2;

        public virtual extern event __MainApp_CloseAviEventHandler CloseAvi;

        public virtual extern event __MainApp_gotourlEventHandler gotourl;
    }
}
