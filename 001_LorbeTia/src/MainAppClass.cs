/*
 * Declares the application's main COM class by its Guid. Its extern methods forward to the COM
 * object, which handles running, closing, download steps, progress, status text, video, practice
 * and ELBERA playback and the IObjectSafety queries. ComSourceInterfaces names __MainApp as its
 * event source, and implementing __MainApp_Event lets managed code subscribe to those events. Many
 * methods pass arguments by ref with both In and Out, so the COM side can write a new value into
 * the caller's variable. Strings cross as BSTRs and object results as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IObjectSafetyTLB;
using LorbeTia;

namespace LorbeTia
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("LorbeTia.__MainApp\0\0")]
    [ComImport]
    [TypeLibType(2)]
    [Guid("23FCAF00-47C6-40BD-AA98-E80F9518D9D5")]
    public partial class MainAppClass : _MainApp, MainApp, __MainApp_Event, IObjectSafety
    {
        /// <summary>
        /// Run and Closing take no arguments, so any effect they have stays inside the COM object.
        /// </summary>
        [DispId(0x6003001A)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Run();

        [DispId(0x6003001B)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Closing();

        /// <summary>
        /// CanDownload is copied in and back out, so the caller reads the flag as the COM side
        /// leaves it after the step.
        /// </summary>
        [DispId(0x60030021)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NextStep([Out] [In] ref bool CanDownload);

        /// <summary>
        /// The key crosses as a BSTR and the byte count as a plain int, so a count above
        /// int.MaxValue cannot be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030022)]
        public virtual extern void DownloadOK([In] [MarshalAs(UnmanagedType.BStr)] string mKey1, [In] int myBytesDownload);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030023)]
        public virtual extern string GetStatus();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030024)]
        public virtual extern void ListFiles_Update();

        /// <summary>
        /// Both counters are filled in by the COM side, and the bool result is returned separately
        /// from them. For example, a caller passing 0 and 0 reads the totals from the same
        /// variables after the call.
        /// </summary>
        [DispId(0x60030025)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetProgressBar([Out] [In] ref int myTotal, [Out] [In] ref int myCurrent);

        /// <summary>
        /// The object result is marshaled as a VARIANT, and aKey is a ref BSTR the COM side may
        /// replace. PlayPractice and PlayELBERA follow the same pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030026)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PlayAvi([Out] [In] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030027)]
        public virtual extern void ClosePlayer();

        [DispId(0x60030028)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void WritingFilesStop();

        [DispId(0x60030029)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void WritingFilesSContinue();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003002A)]
        public virtual extern object PlayPractice([Out] [In] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002B)]
        public virtual extern object PlayELBERA([Out] [In] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        /// <summary>
        /// mySetKey returns nothing, so the only value that can come back is through the ref string
        /// a.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002C)]
        public virtual extern void mySetKey([Out] [In] [MarshalAs(UnmanagedType.BStr)] ref string a);

        /// <summary>
        /// These six bool queries take no arguments and return what the COM object reports for
        /// video, practice and ELBERA.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002D)]
        public virtual extern bool myHasVideo();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002E)]
        public virtual extern bool myHasPractice();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002F)]
        public virtual extern bool myHasELBERA();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030030)]
        public virtual extern bool myPlayAVI();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030031)]
        public virtual extern bool myPlayPractice();

        [DispId(0x60030032)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool myPlayELBERA();

        [DispId(0x60030033)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ElberaEnd();

        [DispId(0x60030034)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ELBERAResults();
        /// <summary>
        /// myDoc is passed as an IDispatch pointer in both directions, so the COM side receives the
        /// document object itself and can swap in another. The status text comes back as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030035)]
        public virtual extern string htmlShowStatusForAll([Out] [In] [MarshalAs(UnmanagedType.IDispatch)] ref object myDoc);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030036)]
        public virtual extern void myEvent_CloseAvi();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030037)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern string LANG([Out] [In] ref int id);

        [DispId(0x60030041)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FileExport([Out] [In] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004C)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string myELBERAGetQs();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004D)]
        public virtual extern void myEvent_gotourl();

        /// <summary>
        /// a crosses as a VARIANT in both directions, so the caller's object may be replaced with
        /// whatever the COM side puts there.
        /// </summary>
        [DispId(0x6003004E)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void loadColl([Out] [In] [MarshalAs(UnmanagedType.Struct)] ref object a);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004F)]
        public virtual extern void CloseAviPlayer();

        /// <summary>
        /// These two IObjectSafety members have no DispId because they are called through that
        /// interface's vtable, not by dispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] int riid, [In] ref int pdwSupportedOptions, [In] ref int pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] int riid, [In] int dwOptionsSetMask, [In] int dwEnabledOptions);
    }
}
