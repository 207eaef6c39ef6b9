/*
 * Declares for the .NET runtime a COM interface, identified by the GUID on the declaration, whose
 * members are carried out by an unmanaged COM object rather than by any managed class. A caller
 * gets an instance by casting a COM object to MainApp___v1, and each call then crosses into that
 * object. On the way, strings are marshaled as BSTRs, objects as VARIANTs or interface pointers,
 * and ref parameters are copied in and back out. The interface keeps no state of its own: every
 * property value lives in the COM object. Members are reached both by vtable slot and by DispId,
 * so their order and ids must match the COM side exactly.
 */
namespace LorbeTia;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

/// <summary>
/// ComImport tells the runtime not to expect a managed implementation. The Guid is the interface ID
/// sent to QueryInterface when a COM object is cast to this type, so it must equal the COM side's
/// ID, or the cast throws InvalidCastException. FHidden only marks the interface as hidden in
/// type-library browsers. With no InterfaceType attribute the interface is treated as dual, so the
/// order in which members are declared below fixes their vtable slots.
/// </summary>
[ComImport()]
[TypeLibType(TypeLibTypeFlags.FHidden)]
[Guid("9813E808-4ED0-4EAB-BA15-868A81534168")]
public interface MainApp___v1 {
   /// <summary>
   /// InternalCall means the runtime forwards the call to the COM object. A failing HRESULT from
   /// that object comes back to the caller as a managed exception, not as a return value.
   /// </summary>
   [DispId(1610809370)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void Run();

   [DispId(1610809371)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void Closing();

   /// <summary>
   /// Each accessor repeats its property's DispId. Late-bound callers going through IDispatch
   /// select the member by that id, so the accessor ids must stay equal to the property's for both
   /// paths to reach the same member.
   /// </summary>
   [DispId(1745027094)]
   string UserTree{
         // The getter receives a BSTR, which the marshaler copies into a new managed string and
         // then frees, so the caller never owns unmanaged memory.
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027094)]
         get;
         // The setter passes the value In only: the COM side gets its own BSTR copy, and a null
         // string crosses as a null BSTR.
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027094)]
         set;
      }

   [DispId(1745027093)]
   string UserTreeView{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027093)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027093)]
         set;
      }

   [DispId(1745027092)]
   string CurrentKey{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027092)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027092)]
         set;
      }

   [DispId(1745027091)]
   string ServerURL1{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027091)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027091)]
         set;
      }

   [DispId(1745027090)]
   string ServerURL2{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027090)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027090)]
         set;
      }

   /// <summary>
   /// ChunkSize and the other int properties are plain 32-bit values passed by value, so they need
   /// no MarshalAs attribute.
   /// </summary>
   [DispId(1745027089)]
   int ChunkSize{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027089)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027089)]
         set;
      }

   /// <summary>
   /// CanUpdate is an int, not a bool, so callers compare it against numbers rather than treating
   /// it as a flag.
   /// </summary>
   [DispId(1745027088)]
   int CanUpdate{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027088)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027088)]
         set;
      }

   [DispId(1745027087)]
   string RequiredVersionELBERA{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027087)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027087)]
         set;
      }

   /// <summary>
   /// Bool properties such as ConfigPrinter have no MarshalAs, so on this COM interface they use
   /// the default VARIANT_BOOL form, in which true crosses as -1 and false as 0. The marshaler
   /// converts in both directions.
   /// </summary>
   [DispId(1745027086)]
   bool ConfigPrinter{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027086)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027086)]
         set;
      }

   [DispId(1745027085)]
   bool myAdmin1{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027085)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027085)]
         set;
      }

   [DispId(1745027084)]
   string UserName{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027084)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027084)]
         set;
      }

   [DispId(1745027083)]
   string UserPass{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027083)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027083)]
         set;
      }

   [DispId(1745027082)]
   string UserPass_Pure{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027082)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027082)]
         set;
      }

   [DispId(1745027081)]
   string WavBackground{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027081)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027081)]
         set;
      }

   [DispId(1745027080)]
   int WavVolume{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027080)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027080)]
         set;
      }

   [DispId(1745027079)]
   int AviVolume{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027079)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027079)]
         set;
      }

   /// <summary>
   /// UserAppData declares only a getter, so assigning to it does not compile; only the COM object
   /// can change its value.
   /// </summary>
   [DispId(1745027078)]
   string UserAppData{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027078)]
         get;
      }

   /// <summary>
   /// CanDownload goes both ways: the caller's current value is passed in, and whatever the COM
   /// object leaves there is copied back after the call. Callers must therefore read the variable
   /// again afterwards.
   /// </summary>
   [DispId(1610809377)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void NextStep([In, Out] ref bool CanDownload);

   /// <summary>
   /// Both arguments are In only, so nothing comes back except a possible exception from a failing
   /// HRESULT.
   /// </summary>
   [DispId(1610809378)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void DownloadOK([In][MarshalAs(UnmanagedType.BStr)]string mKey1, [In]int myBytesDownload);

   [DispId(1610809379)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string GetStatus();

   [DispId(1610809380)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void ListFiles_Update();

   /// <summary>
   /// Besides its bool result, GetProgressBar writes two counts back through myTotal and myCurrent.
   /// For example, a caller passing 0 and 0 must read both variables after the call to see whatever
   /// values the COM object left in them.
   /// </summary>
   [DispId(1610809381)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool GetProgressBar([In][Out]ref int myTotal, [In][Out]ref int myCurrent);

   /// <summary>
   /// An object return marshaled as Struct is a VARIANT. The runtime turns it into the matching
   /// boxed value, string or COM wrapper, and an empty VARIANT becomes null. Because aKey is ref,
   /// the caller's string variable may hold a different string after the call.
   /// </summary>
   [DispId(1610809382)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.Struct)]
   object PlayAvi([In][Out][MarshalAs(UnmanagedType.BStr)]ref string aKey);

   [DispId(1610809383)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void ClosePlayer();

   [DispId(1610809384)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void WritingFilesStop();

   [DispId(1610809385)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void WritingFilesSContinue();

   [DispId(1745027077)]
   bool CanWritingFiles{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027077)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027077)]
         set;
      }

   [DispId(1745027076)]
   bool Cert4uIsInstall{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027076)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027076)]
         set;
      }

   [DispId(1745027075)]
   string LangIntreface{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027075)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027075)]
         set;
      }

   [DispId(1745027074)]
   string LangSubscription{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027074)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027074)]
         set;
      }

   [DispId(1745027073)]
   string ELBERA_Path{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027073)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027073)]
         set;
      }

   [DispId(1745027072)]
   bool ELBERA_IsEU{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027072)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027072)]
         set;
      }

   [DispId(1610809386)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.Struct)]
   object PlayPractice([In][Out][MarshalAs(UnmanagedType.BStr)]ref string aKey);

   [DispId(1610809387)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.Struct)]
   object PlayELBERA([In][Out][MarshalAs(UnmanagedType.BStr)]ref string aKey);

   /// <summary>
   /// The string is passed by reference in both directions, so the caller's variable holds whatever
   /// BSTR the COM object left there.
   /// </summary>
   [DispId(1610809388)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void mySetKey([In][Out][MarshalAs(UnmanagedType.BStr)]ref string a);

   [DispId(1610809389)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myHasVideo();

   [DispId(1610809390)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myHasPractice();

   [DispId(1610809391)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myHasELBERA();

   [DispId(1610809392)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myPlayAVI();

   [DispId(1610809393)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myPlayPractice();

   [DispId(1610809394)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   bool myPlayELBERA();

   [DispId(1610809395)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void ElberaEnd();

   [DispId(1610809396)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string ELBERAResults();

   /// <summary>
   /// myDoc crosses as an IDispatch pointer, so the object passed in must expose IDispatch or
   /// marshaling fails. Being ref, myDoc may refer to a different object after the call.
   /// </summary>
   [DispId(1610809397)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string htmlShowStatusForAll([In][Out][MarshalAs(UnmanagedType.IDispatch)]ref object myDoc);

   [DispId(1610809398)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void myEvent_CloseAvi();

   /// <summary>
   /// Because id is by reference, the caller must pass an int variable rather than a literal, and
   /// its value may change during the call.
   /// </summary>
   [DispId(1610809399)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string LANG([In][Out]ref int id);

   [DispId(1610809409)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void FileExport([In][Out][MarshalAs(UnmanagedType.BStr)]ref string aKey);

   [DispId(1745027128)]
   int AviMode{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027128)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027128)]
         set;
      }

   [DispId(1073938498)]
   string gotourl_myURL{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1073938498)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1073938498)]
         set;
      }

   [DispId(1073938499)]
   string gotourl_mymessage{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1073938499)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.BStr)]
         [DispId(1073938499)]
         set;
      }

   /// <summary>
   /// myLangColl is marshaled as an interface pointer. Getting it yields a runtime wrapper, and
   /// calls on that wrapper go to the COM collection it wraps.
   /// </summary>
   [DispId(1073938500)]
   VBA.Collection myLangColl{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.Interface)]
         [DispId(1073938500)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [param: MarshalAs(UnmanagedType.Interface)]
         [DispId(1073938500)]
         set;
      }

   /// <summary>
   /// Charset is a 16-bit short, so values outside -32768 to 32767 can only be assigned through an
   /// explicit cast, which wraps them.
   /// </summary>
   [DispId(1073938501)]
   short Charset{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1073938501)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1073938501)]
         set;
      }

   [DispId(1745027139)]
   int SxoliID{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027139)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027139)]
         set;
      }

   /// <summary>
   /// Like UserAppData, isalive is read-only, and it returns its answer as a BSTR string rather
   /// than a bool.
   /// </summary>
   [DispId(1745027138)]
   string isalive{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [return: MarshalAs(UnmanagedType.BStr)]
         [DispId(1745027138)]
         get;
      }

   [DispId(1610809420)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   [return: MarshalAs(UnmanagedType.BStr)]
   string myELBERAGetQs();

   [DispId(1610809421)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void myEvent_gotourl();

   /// <summary>
   /// The argument travels as a VARIANT both ways. A managed value is packed into it on the way in,
   /// and on return whatever the COM object left there is unpacked into a possibly different
   /// managed object.
   /// </summary>
   [DispId(1610809422)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void loadColl([In][Out][MarshalAs(UnmanagedType.Struct)]ref object a);

   [DispId(1610809423)]
   [MethodImpl(MethodImplOptions.InternalCall)]
   void CloseAviPlayer();

   /// <summary>
   /// As the last declared member, ELBERA_IsEU_Exe takes the final vtable slot. Any member added
   /// later has to sit where the COM side defines it, not simply at the end.
   /// </summary>
   [DispId(1745027152)]
   bool ELBERA_IsEU_Exe{
         [MethodImpl(MethodImplOptions.InternalCall)]
         [DispId(1745027152)]
         get;
         [MethodImpl(MethodImplOptions.InternalCall)]
         [param: In]
         [DispId(1745027152)]
         set;
      }
}
