// Stands in for the connection point the LorbeTia COM server gives out for its __MainApp source
// interface: it keeps the advised sinks by cookie, and the server stand-in calls them to raise events.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace LorbeTia
{
    internal sealed class MainAppConnectionPoint : IConnectionPoint
    {
        // HRESULTs a COM connection point answers with.
        internal const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        private const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

        private readonly IConnectionPointContainer container;
        private readonly Dictionary<int, __MainApp> sinks = new Dictionary<int, __MainApp>();
        private int lastCookie;

        internal MainAppConnectionPoint(IConnectionPointContainer container)
        {
            this.container = container;
        }

        /// <summary>The sinks advised now, in the order they were advised.</summary>
        internal List<__MainApp> Sinks()
        {
            lock (sinks)
            {
                return new List<__MainApp>(sinks.Values);
            }
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(__MainApp).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = container;
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            __MainApp sink = pUnkSink as __MainApp;
            if (sink == null)
            {
                throw new COMException("The sink does not implement __MainApp.", CONNECT_E_CANNOTCONNECT);
            }
            lock (sinks)
            {
                pdwCookie = ++lastCookie;
                sinks.Add(pdwCookie, sink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks)
            {
                if (!sinks.Remove(dwCookie))
                {
                    throw new COMException("No sink is advised with this cookie.", CONNECT_E_NOCONNECTION);
                }
            }
        }

        // Enumerating the connections is not offered (E_NOTIMPL).
        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }
    }
}
