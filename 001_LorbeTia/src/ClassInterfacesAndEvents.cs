#pragma warning disable CS1591

namespace LorbeTia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    
    
    /// <summary>
    /// FCanCreate together with ComImport lets `new ThreadedWindowClass()` create the COM object
    /// registered under this Guid, and ClassInterfaceType.None means no class interface is
    /// generated, so callers reach the object only through the interfaces it lists. Each extern
    /// virtual member has no managed body; the runtime routes it to the COM object, and each DispId
    /// equals that of the same-named member of _ThreadedWindow.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("DF4497AE-15EC-40EF-A6B2-F147595744CE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class ThreadedWindowClass : _ThreadedWindow, ThreadedWindow
    {
        
        [DispId(1610809346)]
        public virtual extern  void Initialize([In()] [MarshalAs(UnmanagedType.Interface)] MainApp ma);

        [DispId(1610809347)]
        public virtual extern  void ShowForm([In(), Out()] ref bool a);

        [DispId(1610809348)]
        public virtual extern  void Closing();

        /// <summary>
        /// Every argument is [In, Out] by reference, so the COM side may rewrite the key, URL,
        /// positions, length, file number and remaining-byte count, and the caller sees the new
        /// values after the call; strings travel as BSTRs and myLocalPos1 as a VARIANT.
        /// </summary>
        [DispId(1610809349)]
        public virtual extern  bool myDownloadData([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myKey1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myURL_File1, [In(), Out()] ref int myStartPos1, [In(), Out()] ref int myLen1, [In(), Out()] ref int myFileNum1, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809350)]
        public virtual extern  bool myDownloadStart();

        /// <summary>
        /// Only ChunkSize1, mFile1 and myBytesRemain1 are copied back to the caller; txtUrl,
        /// StartPos1 and myLocalPos1 are input only. myLocalPos1 is a plain int here but a VARIANT
        /// in myDownloadData, and the result arrives as a VARIANT unboxed into object.
        /// </summary>
        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern  object StartNewDownload([In()] [MarshalAs(UnmanagedType.BStr)] string txtUrl, [In()] int StartPos1, [In(), Out()] ref int ChunkSize1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string mFile1, [In()] int myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern  object myEvent([In(), Out()] ref int BytesDownloaded);

        [DispId(1610809353)]
        public virtual extern  bool myAbord();

        [DispId(1610809354)]
        public virtual extern  void ClosingEnd();
    }
    
    /// <summary>
    /// Carries the same methods and DispIds as _ThreadedWindow plus the IsBusy and CanWritingFiles
    /// properties. With no InterfaceType attribute it is treated as dual, so declaration order sets
    /// the vtable slots; IsBusy sits between Closing and myDownloadData, which shifts every later
    /// slot and makes this interface not interchangeable with _ThreadedWindow.
    /// </summary>
    [Guid("867268F4-9815-45DE-A17F-B5A2BAF27A12")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComImport()]    
    public interface ThreadedWindow___v0
    {
        
        [DispId(1610809346)]
        void Initialize([In()] [MarshalAs(UnmanagedType.Interface)] MainApp ma);

        [DispId(1610809347)]
        void ShowForm([In(), Out()] ref bool a);

        [DispId(1610809348)]
        void Closing();

        [DispId(1745027073)]
        bool IsBusy {
            [DispId(1745027073)]
            get;
        }

        [DispId(1610809349)]
        bool myDownloadData([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myKey1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myURL_File1, [In(), Out()] ref int myStartPos1, [In(), Out()] ref int myLen1, [In(), Out()] ref int myFileNum1, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809350)]
        bool myDownloadStart();

        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StartNewDownload([In()] [MarshalAs(UnmanagedType.BStr)] string txtUrl, [In()] int StartPos1, [In(), Out()] ref int ChunkSize1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string mFile1, [In()] int myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object myEvent([In(), Out()] ref int BytesDownloaded);

        [DispId(1610809353)]
        bool myAbord();

        /// <summary>
        /// Getter and setter share one DispId; through IDispatch they are told apart by the
        /// property-get or property-put invoke flag, not by separate ids.
        /// </summary>
        [DispId(1745027072)]
        bool CanWritingFiles {
            [DispId(1745027072)]
            get;
            [DispId(1745027072)]
            [param: In()]
            set;
        }

        [DispId(1610809354)]
        void ClosingEnd();
    }
    
    /// <summary>
    /// 4304 is the TypeLibTypeFlags combination FDispatchable, FNonExtensible, FDual and FHidden.
    /// Since no InterfaceType is given, these interfaces are used as dual, so the order of members
    /// sets their vtable slots and must not be changed.
    /// </summary>
    [Guid("64938BEE-74B4-4734-BD2E-1C78072361F2")]
    [TypeLibType(4304)]    
    [ComImport()]
    public interface _ClassIE
    {
        
        [DispId(1610809350)]
        void test1();
    }
    
    [Guid("CF09BA15-2C3D-4B2E-A0AD-9A2648968E51")]
    [TypeLibType(4304)]    
    [ComImport()]
    public interface _ClsPlayer
    {
        
        [DispId(1610809349)]
        void Initialize([In()] [MarshalAs(UnmanagedType.Interface)] MainApp ma);

        [DispId(1610809351)]
        void StartPlay();

        [DispId(1610809352)]
        void WritingFilesStop();

        [DispId(1610809353)]
        void WritingFilesSContinue();

        [DispId(1610809354)]
        void ClosingExternal();
    }
    
    /// <summary>
    /// DispIds here have gaps, for example between 1610809371 and 1610809377, so a new member
    /// cannot get its id by counting from its neighbours; each id must match the type library.
    /// </summary>
    [Guid("04115774-C140-4B55-BEEC-F2FA02999327")]
    [TypeLibType(4304)]    
    [ComImport()]
    public interface _MainApp
    {
        
        [DispId(1610809370)]
        void Run();

        [DispId(1610809371)]
        void Closing();

        [DispId(1610809377)]
        void NextStep([In(), Out()] ref bool CanDownload);

        [DispId(1610809378)]
        void DownloadOK([In()] [MarshalAs(UnmanagedType.BStr)] string mKey1, [In()] int myBytesDownload);

        [DispId(1610809379)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetStatus();

        [DispId(1610809380)]
        void ListFiles_Update();

        [DispId(1610809381)]
        bool GetProgressBar([In(), Out()] ref int myTotal, [In(), Out()] ref int myCurrent);

        [DispId(1610809382)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PlayAvi([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [DispId(1610809383)]
        void ClosePlayer();

        [DispId(1610809384)]
        void WritingFilesStop();

        [DispId(1610809385)]
        void WritingFilesSContinue();

        [DispId(1610809386)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PlayPractice([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [DispId(1610809387)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PlayELBERA([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [DispId(1610809388)]
        void mySetKey([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string a);

        [DispId(1610809389)]
        bool myHasVideo();

        [DispId(1610809390)]
        bool myHasPractice();

        [DispId(1610809391)]
        bool myHasELBERA();

        [DispId(1610809392)]
        bool myPlayAVI();

        [DispId(1610809393)]
        bool myPlayPractice();

        [DispId(1610809394)]
        bool myPlayELBERA();

        [DispId(1610809395)]
        void ElberaEnd();

        [DispId(1610809396)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ELBERAResults();

        /// <summary>
        /// myDoc is passed by reference as an IDispatch pointer, so any automation object can be
        /// supplied and the callee may replace it with another.
        /// </summary>
        [DispId(1610809397)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string htmlShowStatusForAll([In(), Out()] [MarshalAs(UnmanagedType.IDispatch)] ref object myDoc);

        [DispId(1610809398)]
        void myEvent_CloseAvi();

        [DispId(1610809399)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LANG([In(), Out()] ref int id);

        [DispId(1610809409)]
        void FileExport([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string aKey);

        [DispId(1610809420)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string myELBERAGetQs();

        [DispId(1610809421)]
        void myEvent_gotourl();

        /// <summary>
        /// The argument is a VARIANT passed by reference, so the callee may replace the boxed value
        /// the caller handed in.
        /// </summary>
        [DispId(1610809422)]
        void loadColl([In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object a);

        [DispId(1610809423)]
        void CloseAviPlayer();
    }
    
    [Guid("92604E4B-A642-467F-AF23-0F57BE88CDAE")]
    [TypeLibType(4304)]    
    [ComImport()]
    public interface _ThreadedWindow
    {
        
        [DispId(1610809346)]
        void Initialize([In()] [MarshalAs(UnmanagedType.Interface)] MainApp ma);

        [DispId(1610809347)]
        void ShowForm([In(), Out()] ref bool a);

        [DispId(1610809348)]
        void Closing();

        [DispId(1610809349)]
        bool myDownloadData([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myKey1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myURL_File1, [In(), Out()] ref int myStartPos1, [In(), Out()] ref int myLen1, [In(), Out()] ref int myFileNum1, [In(), Out()] [MarshalAs(UnmanagedType.Struct)] ref object myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809350)]
        bool myDownloadStart();

        [DispId(1610809351)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object StartNewDownload([In()] [MarshalAs(UnmanagedType.BStr)] string txtUrl, [In()] int StartPos1, [In(), Out()] ref int ChunkSize1, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string mFile1, [In()] int myLocalPos1, [In(), Out()] ref int myBytesRemain1);

        [DispId(1610809352)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object myEvent([In(), Out()] ref int BytesDownloaded);

        [DispId(1610809353)]
        bool myAbord();

        [DispId(1610809354)]
        void ClosingEnd();
    }
    
    /// <summary>
    /// Declared IDispatch-only, so calls reach it through Invoke with DispIds 1 to 5 rather than by
    /// vtable slot, and member order does not matter here. 4240 is FDispatchable, FNonExtensible
    /// and FHidden without FDual.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("DDE95D3D-8592-42B4-8FA2-D386936D4151")]
    [TypeLibType(4240)]    
    [ComImport()]
    public interface __MainApp
    {
        
        [DispId(1)]
        [PreserveSig()]
        void Progress();

        [DispId(2)]
        [PreserveSig()]
        void DownloadAvi([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string a);

        [DispId(3)]
        [PreserveSig()]
        void Ev2();

        [DispId(4)]
        [PreserveSig()]
        void CloseAvi();

        /// <summary>
        /// Both strings are BSTRs passed by reference, so a receiver can write new URL and message
        /// text back to the sender.
        /// </summary>
        [DispId(5)]
        [PreserveSig()]
        void gotourl([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myURL, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string mymessage);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of what is exposed to COM. Each has the same
    /// parameters as one __MainApp member, so a handler matches the signature of exactly one event.
    /// </summary>
    [ComVisible(false)]
    public delegate void __MainApp_CloseAviEventHandler();
    
    [ComVisible(false)]
    public delegate void __MainApp_DownloadAviEventHandler([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string a);
    
    [ComVisible(false)]
    public delegate void __MainApp_Ev2EventHandler();
    
    [ComVisible(false)]
    public delegate void __MainApp_ProgressEventHandler();
    
    /// <summary>
    /// The ref BSTR parameters mirror gotourl, so a handler can change myURL and mymessage in
    /// place.
    /// </summary>
    [ComVisible(false)]
    public delegate void __MainApp_gotourlEventHandler([In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string myURL, [In(), Out()] [MarshalAs(UnmanagedType.BStr)] ref string mymessage);
}
#pragma warning restore CS1591
