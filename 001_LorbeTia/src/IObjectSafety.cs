using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IObjectSafetyTLB
{
    /// <summary>
    /// IObjectSafety from the type library the server was built with: an IUnknown-based interface,
    /// so its two members are reached through the vtable only, in this order. riid is the address
    /// of the interface id, passed as a 32-bit value.
    /// </summary>
    [ComImport]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetInterfaceSafetyOptions([In] int riid, [In] ref int pdwSupportedOptions, [In] ref int pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetInterfaceSafetyOptions([In] int riid, [In] int dwOptionsSetMask, [In] int dwEnabledOptions);
    }
}
