/*
 * Declares the managed view of an unmanaged COM interface, identified by its GUID, through which
 * .NET code calls the object's methods and reads or writes its properties. No attribute sets the
 * interface type, so the runtime treats it as dual: calls bind by vtable position, and each DispId
 * serves late-bound callers. Every member is InternalCall, so the runtime forwards each call to
 * the COM object and no managed body exists. Strings cross as BSTRs and object results as
 * VARIANTs. The ref parameters let the unmanaged side write values back to the caller.
 */
namespace LorbeTia {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VBA;

    /// <summary>
    /// TypeLibType 0x10 is the hidden flag from the type library, and ComImport with this GUID is
    /// what lets a cast from a COM object to this interface succeed. Because the interface is dual,
    /// reordering, inserting or removing members shifts every later vtable slot and breaks
    /// early-bound calls even when all DispIds stay correct.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10), Guid("6D6137A7-FE2B-4FAA-BF4B-9E05A5434124")]
    public interface MainApp___v0 {
        /// <summary>
        /// Run and Closing take and return nothing, so any effect they have shows up only through
        /// the properties below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001A)]
        void Run();
        [DispId(0x6003001B), MethodImpl(MethodImplOptions.InternalCall)]
        void Closing();
        /// <summary>
        /// A property's DispId is written on the property and again on each accessor; all copies
        /// must carry the same value, or get and set would resolve to different dispatch members.
        /// </summary>
        [DispId(0x68030016)]
        string UserTree { [DispId(0x68030016), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030016), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030015)]
        string UserTreeView { [DispId(0x68030015), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030015), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030014)]
        string CurrentKey { [DispId(0x68030014), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030014), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030013)]
        string ServerURL1 { [DispId(0x68030013), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030013), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030012)]
        string ServerURL2 { [DispId(0x68030012), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030012), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Int properties such as ChunkSize are 32-bit and need no MarshalAs, unlike the BSTR
        /// strings around them.
        /// </summary>
        [DispId(0x68030011)]
        int ChunkSize { [DispId(0x68030011), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030011), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x68030010)]
        int CanUpdate { [DispId(0x68030010), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030010), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x6803000F)]
        string RequiredVersionELBERA { [DispId(0x6803000F), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x6803000F), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x6803000E)]
        bool ConfigPrinter { [DispId(0x6803000E), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000E), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x6803000D)]
        bool myAdmin1 { [DispId(0x6803000D), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x6803000D), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x6803000C)]
        string UserName { [DispId(0x6803000C), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x6803000C), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x6803000B)]
        string UserPass { [DispId(0x6803000B), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x6803000B), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x6803000A)]
        string UserPass_Pure { [DispId(0x6803000A), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x6803000A), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030009)]
        string WavBackground { [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030009), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030008)]
        int WavVolume { [DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x68030007)]
        int AviVolume { [DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// UserAppData has only a getter, so managed code can read this value but cannot assign it
        /// through this interface.
        /// </summary>
        [DispId(0x68030006)]
        string UserAppData { [DispId(0x68030006), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// CanDownload is passed by reference with In and Out, so the caller's current value goes
        /// in and the callee may overwrite it before returning.
        /// </summary>
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall)]
        void NextStep([In, Out] ref bool CanDownload);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030022)]
        void DownloadOK([In, MarshalAs(UnmanagedType.BStr)] string mKey1, [In] int myBytesDownload);
        [DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStatus();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030024)]
        void ListFiles_Update();
        /// <summary>
        /// GetProgressBar fills two caller-owned ints through In/Out references and also returns a
        /// bool, so a caller must pass initialized variables and read both the return value and the
        /// updated arguments.
        /// </summary>
        [DispId(0x60030025), MethodImpl(MethodImplOptions.InternalCall)]
        bool GetProgressBar([In, Out] ref int myTotal, [In, Out] ref int myCurrent);
        /// <summary>
        /// UnmanagedType.Struct on an object return means a VARIANT, so the managed result may be a
        /// boxed value, a string, null or a COM object, depending on what the callee stores. The
        /// key is also passed by reference and may be changed.
        /// </summary>
        [DispId(0x60030026), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PlayAvi([In, MarshalAs(UnmanagedType.BStr), Out] ref string aKey);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030027)]
        void ClosePlayer();
        [DispId(0x60030028), MethodImpl(MethodImplOptions.InternalCall)]
        void WritingFilesStop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030029)]
        void WritingFilesSContinue();
        /// <summary>
        /// CanWritingFiles can be read and set, while WritingFilesStop and WritingFilesSContinue
        /// above are the method calls with related names.
        /// </summary>
        [DispId(0x68030005)]
        bool CanWritingFiles { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)] get; [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x68030004)]
        bool Cert4uIsInstall { [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030004)] [param: In] set; }
        [DispId(0x68030003)]
        string LangIntreface { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030003)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030003), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030002)]
        string LangSubscription { [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030002), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030001)]
        string ELBERA_Path { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x68030000)]
        bool ELBERA_IsEU { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)] get; [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x6003002A), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PlayPractice([In, MarshalAs(UnmanagedType.BStr), Out] ref string aKey);
        /// <summary>
        /// 1610809387 is 0x6003002B, which lies between PlayPractice (0x6003002A) and mySetKey
        /// (0x6003002C), so this member follows the same numbering even though it is written in
        /// decimal with fully qualified attribute names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809387)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object PlayELBERA([In, MarshalAs(UnmanagedType.BStr), Out] ref string aKey);

        [DispId(0x6003002C), MethodImpl(MethodImplOptions.InternalCall)]
        void mySetKey([In, MarshalAs(UnmanagedType.BStr), Out] ref string a);
        [DispId(0x6003002D), MethodImpl(MethodImplOptions.InternalCall)]
        bool myHasVideo();
        [DispId(0x6003002E), MethodImpl(MethodImplOptions.InternalCall)]
        bool myHasPractice();
        [DispId(0x6003002F), MethodImpl(MethodImplOptions.InternalCall)]
        bool myHasELBERA();
        [DispId(0x60030030), MethodImpl(MethodImplOptions.InternalCall)]
        bool myPlayAVI();
        [DispId(0x60030031), MethodImpl(MethodImplOptions.InternalCall)]
        bool myPlayPractice();
        [DispId(0x60030032), MethodImpl(MethodImplOptions.InternalCall)]
        bool myPlayELBERA();
        /// <summary>
        /// 1610809395 is 0x60030033, between myPlayELBERA (0x60030032) and ELBERAResults
        /// (0x60030034).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall), System.Runtime.InteropServices.DispId(1610809395)]
        void ElberaEnd();
        /// <summary>
        /// The return attribute comes before DispId here; attribute order does not affect the
        /// binding.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [DispId(0x60030034), MethodImpl(MethodImplOptions.InternalCall)]
        string ELBERAResults();
        /// <summary>
        /// myDoc is marshalled as an IDispatch reference in both directions, so the caller must
        /// pass a dispatch-capable COM object, and the callee may replace the reference before
        /// returning.
        /// </summary>
        [DispId(0x60030035), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string htmlShowStatusForAll([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object myDoc);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030036)]
        void myEvent_CloseAvi();
        /// <summary>
        /// id is passed by reference although LANG returns its result as a BSTR, so the int the
        /// caller supplies may come back changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030037)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LANG([In, Out] ref int id);

        /// <summary>
        /// FileExport is numbered 0x60030041, which leaves a gap after LANG (0x60030037). It does
        /// not follow the member order in this file.
        /// </summary>
        [DispId(0x60030041), MethodImpl(MethodImplOptions.InternalCall)]
        void FileExport([In, Out, MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [DispId(0x68030038)]
        int AviMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030038)] get; [DispId(0x68030038), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// DispIds 0x40030042 to 0x40030045 use a different high byte from the 0x68030042 property
        /// below, so these numbers are separate and do not clash.
        /// </summary>
        [DispId(0x40030042)]
        string gotourl_myURL { [DispId(0x40030042), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030042), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x40030043)]
        string gotourl_mymessage { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x40030043)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0x40030043), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// myLangColl moves a VBA.Collection as a COM interface pointer, so any value assigned to
        /// it must be that COM type, not a managed collection.
        /// </summary>
        [DispId(0x40030044)]
        VBA.Collection myLangColl { [DispId(0x40030044), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(0x40030044), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Charset is a short, so it maps to a 16-bit integer on the COM side, and values outside
        /// -32768 to 32767 cannot be passed.
        /// </summary>
        [DispId(0x40030045)]
        short Charset { [DispId(0x40030045), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x40030045), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(0x68030043)]
        int SxoliID { [DispId(0x68030043), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030043), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// isalive has only a getter and returns a BSTR, so callers read it as a string rather than
        /// a bool.
        /// </summary>
        [DispId(0x68030042)]
        string isalive { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030042)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x6003004C), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string myELBERAGetQs();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003004D)]
        void myEvent_gotourl();
        /// <summary>
        /// loadColl takes a VARIANT by reference, so the caller passes an object that the callee
        /// may replace with any VARIANT-compatible value.
        /// </summary>
        [DispId(0x6003004E), MethodImpl(MethodImplOptions.InternalCall)]
        void loadColl([In, Out, MarshalAs(UnmanagedType.Struct)] ref object a);

        [DispId(0x6003004F), MethodImpl(MethodImplOptions.InternalCall)]
        void CloseAviPlayer();
        /// <summary>
        /// ELBERA_IsEU_Exe is numbered 0x68030050, above the 0x68030000 used by ELBERA_IsEU, so the
        /// two bool properties are separate dispatch members.
        /// </summary>
        [DispId(0x68030050)]
        bool ELBERA_IsEU_Exe { [DispId(0x68030050), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x68030050), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
