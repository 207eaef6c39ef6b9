/*
 * Bridges COM connection-point events to .NET delegates for one source interface, exposing add and
 * remove methods for Progress, DownloadAvi, Ev2, CloseAvi and gotourl handlers. The constructor
 * only stores the connection point container, and the first add call runs Init to find the
 * connection point and create the helper list. Each add creates its own sink helper, advises it on
 * the shared connection point and records its cookie, so every handler has its own COM
 * subscription. Each remove finds the first helper holding an equal delegate, unadvises it, and
 * when it was the last helper of any kind releases the connection point and resets the state so a
 * later add starts over. Every add and remove runs while holding the monitor on this instance,
 * which serializes changes to the shared fields.
 */
namespace LorbeTia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    /// <summary>
    ///		This class provides the __MainApp_Event event provider. It declares a .NET-style
    ///		interface that the client can use for connecting and disconnecting to the connection
    ///		points supported by the COM server that implements the __MainApp source interface.
    /// </summary>
    internal sealed partial class __MainApp_EventProvider : global::LorbeTia.__MainApp_Event , IDisposable
    {
        /// <summary>
        /// Object supplied to the constructor; it is kept for the provider's lifetime so Init can
        /// look up the connection point again after a full release.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Sink helpers for all five event kinds in one list, in the order they were added; it is
        /// null before the first add and again after the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Shared connection point that every sink helper is advised on; null means no subscription
        /// exists yet, and the add methods test it to decide whether Init must run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run under the instance monitor and only while m_ConnectionPoint is null, because it
        /// replaces both the connection point and the helper list, and any helpers already in the
        /// list would be lost.
        /// </summary>
        private void Init()
        {
            IConnectionPoint pConnectionPoint = null;
            Guid tmp;
            // Interface ID of the source interface, built from its 16 raw bytes and passed by
            // reference to FindConnectionPoint.
            tmp = new Guid(new byte[] {
                0x3d,
                0x5d,
                0xe9,
                0xdd,
                0x92,
                0x85,
                0xb4,
                0x42,
                0x8f,
                0xa2,
                0xd3,
                0x86,
                0x93,
                0x6d,
                0x41,
                0x51
            });
            // The ComTypes declaration of FindConnectionPoint returns void, so a failing HRESULT
            // (for example, an interface the container does not support) surfaces as an exception,
            // and m_ConnectionPoint is then still null.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)(pConnectionPoint);
            // A fresh list is created on each Init, so the list and the connection point are
            // always recreated together.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Adding the same handler twice creates two helpers and two COM subscriptions, and each
        /// needs its own remove_Progress call; a null handler is still advised but can never be
        /// removed, because the remove methods skip helpers whose delegate is null.
        /// </summary>
        public void add_Progress(global::LorbeTia.__MainApp_ProgressEventHandler handler)
        {
            // Monitor.Enter before try with Exit in finally guarantees the lock is released even
            // if Init, Advise or Add throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy setup: the connection point is looked up on the first subscription, or on
                // the first one after the last subscription was removed.
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                global::LorbeTia.__MainApp_SinkHelper tmp;
                tmp = new global::LorbeTia.__MainApp_SinkHelper();
                int tmp2;
                tmp2 = 0;
                // Advise registers the helper as a sink on the COM server and returns the cookie
                // that Unadvise needs later; if it throws, the helper is neither given a delegate
                // nor stored.
                m_ConnectionPoint.Advise(tmp, out tmp2);
                // The cookie is stored on the helper itself so the remove method can unadvise
                // exactly this subscription.
                tmp.m_dwCookie = tmp2;
                tmp.m_ProgressDelegate = handler;
                // The helper is stored only after Advise succeeds, so every helper in the list
                // holds a live cookie.
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper whose Progress delegate equals the handler, using delegate
        /// equality (same target and method); an unknown handler or an empty provider does nothing.
        /// </summary>
        public void remove_Progress(global::LorbeTia.__MainApp_ProgressEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // Null here means nothing was ever added or everything has already been released,
                // so there is nothing to unsubscribe.
                if ((m_aEventSinkHelpers != null))
                {
                    int tmp;
                    // Count is read before any removal, so a value of 1 at a match means the list
                    // is about to become empty.
                    tmp = m_aEventSinkHelpers.Count;
                    int i;
                    i = 0;
                    if ((0 < tmp))
                    {
                        do
                        {
                            global::LorbeTia.__MainApp_SinkHelper tmp2;
                            tmp2 = ((global::LorbeTia.__MainApp_SinkHelper)(m_aEventSinkHelpers[i]));
                            // Only helpers created by add_Progress carry a Progress delegate, so
                            // helpers of the other event kinds are skipped.
                            if (((tmp2.m_ProgressDelegate != null) 
                                        && tmp2.m_ProgressDelegate.Equals(handler)))
                            {
                                // The helper is taken out of the list before Unadvise, so if
                                // Unadvise throws it is already gone from the list.
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                // Example: with handlers A and B added, removing A sees a count of
                                // 2 and stops here with B still subscribed; removing B then sees a
                                // count of 1 and falls through to the release below.
                                if ((tmp > 1))
                                {
                                    break;
                                }
                                // The last subscription of any event kind is gone, so the COM
                                // reference is released and both fields are reset to null; the
                                // next add of any kind will call Init again.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like add_Progress but stores the handler in the helper's DownloadAvi slot; it
        /// shares the same connection point, list and lock.
        /// </summary>
        public void add_DownloadAvi(global::LorbeTia.__MainApp_DownloadAviEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                global::LorbeTia.__MainApp_SinkHelper tmp;
                tmp = new global::LorbeTia.__MainApp_SinkHelper();
                int tmp2;
                tmp2 = 0;
                m_ConnectionPoint.Advise(tmp, out tmp2);
                tmp.m_dwCookie = tmp2;
                tmp.m_DownloadAviDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like remove_Progress but matches only DownloadAvi delegates; the release on the
        /// last helper still counts helpers of every event kind in the shared list.
        /// </summary>
        public void remove_DownloadAvi(global::LorbeTia.__MainApp_DownloadAviEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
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
                            if (((tmp2.m_DownloadAviDelegate != null) 
                                        && tmp2.m_DownloadAviDelegate.Equals(handler)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                if ((tmp > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like add_Progress but stores the handler in the helper's Ev2 slot.
        /// </summary>
        public void add_Ev2(global::LorbeTia.__MainApp_Ev2EventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                global::LorbeTia.__MainApp_SinkHelper tmp;
                tmp = new global::LorbeTia.__MainApp_SinkHelper();
                int tmp2;
                tmp2 = 0;
                m_ConnectionPoint.Advise(tmp, out tmp2);
                tmp.m_dwCookie = tmp2;
                tmp.m_Ev2Delegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like remove_Progress but matches only Ev2 delegates; only the first equal delegate
        /// is removed per call.
        /// </summary>
        public void remove_Ev2(global::LorbeTia.__MainApp_Ev2EventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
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
                            if (((tmp2.m_Ev2Delegate != null) 
                                        && tmp2.m_Ev2Delegate.Equals(handler)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                if ((tmp > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like add_Progress but stores the handler in the helper's CloseAvi slot.
        /// </summary>
        public void add_CloseAvi(global::LorbeTia.__MainApp_CloseAviEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                global::LorbeTia.__MainApp_SinkHelper tmp;
                tmp = new global::LorbeTia.__MainApp_SinkHelper();
                int tmp2;
                tmp2 = 0;
                m_ConnectionPoint.Advise(tmp, out tmp2);
                tmp.m_dwCookie = tmp2;
                tmp.m_CloseAviDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like remove_Progress but matches only CloseAvi delegates; if this was the only
        /// helper in the list, the connection point is released.
        /// </summary>
        public void remove_CloseAvi(global::LorbeTia.__MainApp_CloseAviEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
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
                            if (((tmp2.m_CloseAviDelegate != null) 
                                        && tmp2.m_CloseAviDelegate.Equals(handler)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                if ((tmp > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like add_Progress but stores the handler in the helper's gotourl slot.
        /// </summary>
        public void add_gotourl(global::LorbeTia.__MainApp_gotourlEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                global::LorbeTia.__MainApp_SinkHelper tmp;
                tmp = new global::LorbeTia.__MainApp_SinkHelper();
                int tmp2;
                tmp2 = 0;
                m_ConnectionPoint.Advise(tmp, out tmp2);
                tmp.m_dwCookie = tmp2;
                tmp.m_gotourlDelegate = handler;
                m_aEventSinkHelpers.Add(tmp);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Works like remove_Progress but matches only gotourl delegates.
        /// </summary>
        public void remove_gotourl(global::LorbeTia.__MainApp_gotourlEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((m_aEventSinkHelpers != null))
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
                            if (((tmp2.m_gotourlDelegate != null) 
                                        && tmp2.m_gotourlDelegate.Equals(handler)))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(tmp2.m_dwCookie);
                                if ((tmp > 1))
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < tmp));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement
        /// IConnectionPointContainer; no COM connection is made until the first add call.
        /// </summary>
        public __MainApp_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }

        public void Dispose()
        {
            // If the event provider is disposed of then we need to force the finallizer
            // to clean up the native connection points.
            Finalize();
            // Tells the runtime not to run this object's finalizer later, because Dispose has
            // already called it.
            GC.SuppressFinalize(this);
        }
    }
}
