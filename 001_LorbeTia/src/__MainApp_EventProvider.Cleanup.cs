namespace LorbeTia
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed partial class __MainApp_EventProvider
    {
        // The interface's events go to the add_ and remove_ methods, which open the connection
        // point on first use.
        event __MainApp_ProgressEventHandler __MainApp_Event.Progress
        {
            add { add_Progress(value); }
            remove { remove_Progress(value); }
        }

        event __MainApp_DownloadAviEventHandler __MainApp_Event.DownloadAvi
        {
            add { add_DownloadAvi(value); }
            remove { remove_DownloadAvi(value); }
        }

        event __MainApp_Ev2EventHandler __MainApp_Event.Ev2
        {
            add { add_Ev2(value); }
            remove { remove_Ev2(value); }
        }

        event __MainApp_CloseAviEventHandler __MainApp_Event.CloseAvi
        {
            add { add_CloseAvi(value); }
            remove { remove_CloseAvi(value); }
        }

        event __MainApp_gotourlEventHandler __MainApp_Event.gotourl
        {
            add { add_gotourl(value); }
            remove { remove_gotourl(value); }
        }

        /// <summary>
        /// Unadvises every sink still registered and releases the connection point. Failures are
        /// swallowed: the component may already be gone when this runs. Dispose calls it by this
        /// name, so it is a method and not a destructor.
        /// </summary>
#pragma warning disable CS0465
        public void Finalize()
#pragma warning restore CS0465
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                try
                {
                    if ((m_ConnectionPoint != null))
                    {
                        int tmp;
                        tmp = m_aEventSinkHelpers.Count;
                        int i;
                        i = 0;
                        if ((0 < tmp))
                        {
                            do
                            {
                                global::LorbeTia.__MainApp_SinkHelper tmp2;
                                tmp2 = ((global::LorbeTia.__MainApp_SinkHelper)(m_aEventSinkHelpers[i]));
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                i = (i + 1);
                            }
                            while ((i < tmp));
                        }
                        Marshal.ReleaseComObject(m_ConnectionPoint);
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
