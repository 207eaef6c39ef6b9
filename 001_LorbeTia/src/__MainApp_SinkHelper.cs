/*
 * Receives the COM object's __MainApp event callbacks and relays each one to a matching managed
 * delegate. The five delegate fields start as null. A callback whose field is still null does
 * nothing. The fields and m_dwCookie are public, so whoever creates the helper sets them and this
 * class only reads the delegates.
 */
using System;
using System.Runtime.InteropServices;
using LorbeTia;

namespace LorbeTia
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class __MainApp_SinkHelper : __MainApp
    {
        /// <summary>
        /// Each field holds at most one delegate. Assigning a new value replaces the earlier
        /// handler, and assigning null silences that event.
        /// </summary>
        public __MainApp_ProgressEventHandler m_ProgressDelegate;

        public __MainApp_DownloadAviEventHandler m_DownloadAviDelegate;

        public __MainApp_Ev2EventHandler m_Ev2Delegate;

        public __MainApp_CloseAviEventHandler m_CloseAviDelegate;

        public __MainApp_gotourlEventHandler m_gotourlDelegate;

        /// <summary>
        /// Stays 0 here because nothing in this class assigns it. It is public so its owner can
        /// store a value in it.
        /// </summary>
        public int m_dwCookie;

        public void Progress()
        {
            // Copying the field into a local first means that if another thread sets it to null
            // after the check, the call still uses the delegate already read. This avoids a
            // NullReferenceException.
            var progressDelegate = m_ProgressDelegate;
            if (progressDelegate != null)
            {
                progressDelegate();
            }
        }

        /// <summary>
        /// a is forwarded by ref, so a handler that assigns it changes the string the COM caller
        /// gets back.
        /// </summary>
        public void DownloadAvi(ref string a)
        {
            var downloadAviDelegate = m_DownloadAviDelegate;
            if (downloadAviDelegate != null)
            {
                downloadAviDelegate(ref a);
            }
        }

        public void Ev2()
        {
            var ev2Delegate = m_Ev2Delegate;
            if (ev2Delegate != null)
            {
                ev2Delegate();
            }
        }

        public void CloseAvi()
        {
            var closeAviDelegate = m_CloseAviDelegate;
            if (closeAviDelegate != null)
            {
                closeAviDelegate();
            }
        }

        /// <summary>
        /// Both strings go by ref, so the handler can rewrite either of them for the COM caller.
        /// </summary>
        public void gotourl(ref string a, ref string b)
        {
            var gotourlDelegate = m_gotourlDelegate;
            if (gotourlDelegate != null)
            {
                gotourlDelegate(ref a, ref b);
            }
        }

        /// <summary>
        /// Being internal, the helper can only be made inside this assembly, and it starts with no
        /// handlers and a zero cookie.
        /// </summary>
        internal __MainApp_SinkHelper()
        {
            m_dwCookie = 0;
            m_ProgressDelegate = null;
            m_DownloadAviDelegate = null;
            m_Ev2Delegate = null;
            m_CloseAviDelegate = null;
            m_gotourlDelegate = null;
        }
    }
}
