/*
 * Declares a COM interface that managed code uses to drive an object implemented outside .NET.
 * Callers read and write that object's settings through properties, two of which are read-only.
 * They also call methods that take keys and by-reference arguments and return strings, bools or
 * variants. No member has a managed body: each call is forwarded by the runtime to the COM object
 * the caller cast to this type. Any state the members share, and any order of calls that object
 * needs, lives in that object rather than here.
 */
namespace LorbeTia
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The GUID is the interface id the runtime asks for through QueryInterface when a COM object
	/// is cast to this type, so it must match the id the COM server exposes. With no InterfaceType
	/// attribute, the interface is treated as dual, so members are reached by vtable slot here and
	/// by DispId for late-bound clients.
	/// </summary>
	[Guid("0794CD8D-D3D5-4B4D-BA78-8D93467573FE")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface MainApp___v2
	{
		/// <summary>
		/// InternalCall with MethodCodeType.Runtime means the runtime generates the marshalling
		/// stub. Because calls bind by vtable slot, declaration order must match the COM layout.
		/// Each method takes one slot and each property accessor takes its own, get before set.
		/// Inserting, removing or reordering any member shifts every later slot and routes calls to
		/// the wrong routine.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809370)]
		void Run();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809371)]
		void Closing();

		/// <summary>
		/// The property and both accessors share one DispId, so late-bound callers see a single
		/// property with get and put forms. Strings cross as BSTRs that the marshaller allocates
		/// and frees per call, so each read yields a new managed string.
		/// </summary>
		[DispId(1745027094)]
		string UserTree
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027094)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027094)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027093)]
		string UserTreeView
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027093)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027093)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027092)]
		string CurrentKey
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027092)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027092)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027091)]
		string ServerURL1
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027091)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027091)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027090)]
		string ServerURL2
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027090)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027090)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// An int maps directly to a 32-bit COM integer. Nothing in this declaration limits its
		/// range, so zero or negative values pass through unchanged.
		/// </summary>
		[DispId(1745027089)]
		int ChunkSize
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027089)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027089)]
			[param: In]
			set;
		}

		/// <summary>
		/// The type is int rather than bool, so the caller receives whatever integer the COM object
		/// stores. Test it against the values that object uses instead of assuming only 0 and 1.
		/// </summary>
		[DispId(1745027088)]
		int CanUpdate
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027088)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027088)]
			[param: In]
			set;
		}

		[DispId(1745027087)]
		string RequiredVersionELBERA
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027087)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027087)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// A bool in a COM interface marshals as VARIANT_BOOL by default, where false is 0 and true
		/// is -1. Any nonzero value read back becomes true.
		/// </summary>
		[DispId(1745027086)]
		bool ConfigPrinter
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027086)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027086)]
			[param: In]
			set;
		}

		[DispId(1745027085)]
		bool myAdmin1
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027085)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027085)]
			[param: In]
			set;
		}

		[DispId(1745027084)]
		string UserName
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027084)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027084)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027083)]
		string UserPass
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027083)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027083)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027082)]
		string UserPass_Pure
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027082)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027082)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027081)]
		string WavBackground
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027081)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027081)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027080)]
		int WavVolume
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027080)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027080)]
			[param: In]
			set;
		}

		[DispId(1745027079)]
		int AviVolume
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027079)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027079)]
			[param: In]
			set;
		}

		/// <summary>
		/// Only a getter is declared, so assigning this property in C# fails at compile time,
		/// whatever the COM object itself supports.
		/// </summary>
		[DispId(1745027078)]
		string UserAppData
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027078)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The bool is In and Out by reference. The caller's value goes to the COM object, and
		/// whatever the object leaves there is copied back. For example, a local holding false
		/// before the call may hold true afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809377)]
		void NextStep([In][Out] ref bool CanDownload);

		/// <summary>
		/// Both arguments are in-only. The string is copied into a temporary BSTR and the int is
		/// passed by value, so nothing the COM object does to them reaches the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809378)]
		void DownloadOK([In][MarshalAs(UnmanagedType.BStr)] string mKey1, [In] int myBytesDownload);

		/// <summary>
		/// The returned BSTR is converted to a managed string and freed by the marshaller, so the
		/// caller holds only the managed copy. A null BSTR arrives as null.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809379)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetStatus();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809380)]
		void ListFiles_Update();

		/// <summary>
		/// Besides the bool result, both ints are copied in and back out, so pass variables, not
		/// constants. For example, two locals set to 0 hold the object's values once the call
		/// returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809381)]
		bool GetProgressBar([In][Out] ref int myTotal, [In][Out] ref int myCurrent);

		/// <summary>
		/// The result is marshalled as a VARIANT. It arrives as null for VT_EMPTY, DBNull for
		/// VT_NULL, a boxed value, or a COM object wrapper, so check its type before casting. The
		/// in/out key lets the object replace the caller's string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809382)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object PlayAvi([In][Out][MarshalAs(UnmanagedType.BStr)] ref string aKey);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809383)]
		void ClosePlayer();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809384)]
		void WritingFilesStop();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809385)]
		void WritingFilesSContinue();

		[DispId(1745027077)]
		bool CanWritingFiles
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027077)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027077)]
			[param: In]
			set;
		}

		[DispId(1745027076)]
		bool Cert4uIsInstall
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027076)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027076)]
			[param: In]
			set;
		}

		[DispId(1745027075)]
		string LangIntreface
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027075)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027075)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027074)]
		string LangSubscription
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027074)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027074)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027073)]
		string ELBERA_Path
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027073)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027073)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1745027072)]
		bool ELBERA_IsEU
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027072)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027072)]
			[param: In]
			set;
		}

		/// <summary>
		/// Marshalled the same way as PlayAvi: a VARIANT result and an in/out BSTR key that may
		/// come back changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809386)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object PlayPractice([In][Out][MarshalAs(UnmanagedType.BStr)] ref string aKey);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809387)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object PlayELBERA([In][Out][MarshalAs(UnmanagedType.BStr)] ref string aKey);

		/// <summary>
		/// The string is by reference in both directions, so after the call the caller's variable
		/// may refer to a different string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809388)]
		void mySetKey([In][Out][MarshalAs(UnmanagedType.BStr)] ref string a);

		/// <summary>
		/// These parameterless methods return a VARIANT_BOOL converted to bool. Their result
		/// depends only on state held inside the COM object, not on anything passed here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809389)]
		bool myHasVideo();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809390)]
		bool myHasPractice();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809391)]
		bool myHasELBERA();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809392)]
		bool myPlayAVI();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809393)]
		bool myPlayPractice();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809394)]
		bool myPlayELBERA();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809395)]
		void ElberaEnd();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809396)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ELBERAResults();

		/// <summary>
		/// The argument is marshalled as an IDispatch pointer, so it should be a COM object or a
		/// COM-visible managed object. Being by reference, the caller's variable may come back
		/// pointing at a different object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809397)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string htmlShowStatusForAll([In][Out][MarshalAs(UnmanagedType.IDispatch)] ref object myDoc);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809398)]
		void myEvent_CloseAvi();

		/// <summary>
		/// Even the integer id goes by reference, so pass a variable. The COM object may change it
		/// before the string result returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809399)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string LANG([In][Out] ref int id);

		/// <summary>
		/// Same in/out BSTR handling as the other key arguments. Only the possibly replaced key
		/// comes back, since the method returns nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809409)]
		void FileExport([In][Out][MarshalAs(UnmanagedType.BStr)] ref string aKey);

		[DispId(1745027128)]
		int AviMode
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027128)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027128)]
			[param: In]
			set;
		}

		[DispId(1073938498)]
		string gotourl_myURL
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938498)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938498)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1073938499)]
		string gotourl_mymessage
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938499)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938499)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// The collection crosses as an interface pointer of the VBA Collection type, so the
		/// project needs interop types for that library. Reads give a runtime-callable wrapper, and
		/// setting it hands the COM object the same collection object rather than a snapshot.
		/// </summary>
		[DispId(1073938500)]
		VBA.Collection myLangColl
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938500)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938500)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
		}

		/// <summary>
		/// A short is a 16-bit integer, so values must fit in -32768 to 32767. Casting an int in an
		/// unchecked context wraps instead of failing: for example, (short)40000 is 40000 - 65536 =
		/// -25536.
		/// </summary>
		[DispId(1073938501)]
		short Charset
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938501)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1073938501)]
			[param: In]
			set;
		}

		[DispId(1745027139)]
		int SxoliID
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027139)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027139)]
			[param: In]
			set;
		}

		/// <summary>
		/// Read-only like UserAppData. The string is converted from a BSTR on each read.
		/// </summary>
		[DispId(1745027138)]
		string isalive
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027138)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809420)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string myELBERAGetQs();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809421)]
		void myEvent_gotourl();

		/// <summary>
		/// The argument is a VARIANT passed both ways. The caller's object is converted on entry
		/// and the possibly changed VARIANT is converted back into the same variable on return. A
		/// null reference goes in as VT_EMPTY.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809422)]
		void loadColl([In][Out][MarshalAs(UnmanagedType.Struct)] ref object a);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1610809423)]
		void CloseAviPlayer();

		/// <summary>
		/// Marshalled as VARIANT_BOOL like the other bool properties. Because it is declared last,
		/// appending new members after it is the only change that leaves every existing vtable slot
		/// where it was.
		/// </summary>
		[DispId(1745027152)]
		bool ELBERA_IsEU_Exe
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027152)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1745027152)]
			[param: In]
			set;
		}
	}
}
