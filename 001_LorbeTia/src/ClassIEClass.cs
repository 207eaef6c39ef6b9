/*
 * Declares a COM class by its Guid so that managed code can create and call it. Every method is
 * extern with no managed body, so the runtime forwards each call to the COM object, whether it
 * comes through _ClassIE, ClassIE or IObjectSafety.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IObjectSafetyTLB;
using LorbeTia;

namespace LorbeTia
{
    [ClassInterface((short)0)]
    [Guid("B65A5D14-24B1-4A6A-9A1D-65EFE73CB92A")]
    [TypeLibType((short)2)]
    [ComImport]
    public class ClassIEClass : _ClassIE, ClassIE, IObjectSafety
    {
        /// <summary>
        /// test1 takes no arguments and returns nothing, so its only effect is whatever the COM
        /// object does when it is called through this DispId.
        /// </summary>
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void test1();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] int riid, [In] ref int pdwSupportedOptions, [In] ref int pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] int riid, [In] int dwOptionsSetMask, [In] int dwEnabledOptions);
    }
}
