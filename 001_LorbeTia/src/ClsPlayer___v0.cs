/*
 * Describes a COM interface by its Guid, so a managed caller can reach the player's string
 * properties, volume properties and control methods on a COM object that implements it. The
 * runtime marshals each string as a BSTR in both directions. It routes each call to the member
 * matching the declaration's place in the interface and its DispId. Nothing here has a body or
 * stores state. All state lives in the COM object behind the interface.
 */
namespace LorbeTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Declaration order sets the vtable slot of each member on a ComImport interface, so moving,
    /// inserting or deleting members, the interleaved properties included, sends calls to the wrong
    /// COM method.
    /// </summary>
    [ComImport, TypeLibType((short)16), Guid("42B1CED1-5BAD-4C16-874A-FBD7B109777E")]
    public interface ClsPlayer___v0
    {
        /// <summary>
        /// Getter and setter share one DispId because COM treats them as one property, read by
        /// property-get and written by property-put on the same id.
        /// </summary>
        [DispId(0x68030004)]
        string DirectXFilter { [return: MarshalAs(UnmanagedType.BStr)][DispId(0x68030004)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; [DispId(0x68030004)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(0x68030003)]
        string AviFile { [return: MarshalAs(UnmanagedType.BStr)][DispId(0x68030003)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; [DispId(0x68030003)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        [DispId(0x68030002)]
        string Tree { [return: MarshalAs(UnmanagedType.BStr)][DispId(0x68030002)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get; [DispId(0x68030002)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set; }
        /// <summary>
        /// Carries the same DispId as ClsPlayerClass.Initialize, so late-bound calls reach the same
        /// member either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)] MainApp ma);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        void StartPlay();
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall)]
        void WritingFilesStop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        void WritingFilesSContinue();
        /// <summary>
        /// WavVolume and AviVolume are plain ints with no marshalling attribute, so the value
        /// passes unchanged and no range is enforced on this side.
        /// </summary>
        [DispId(0x68030001)]
        int WavVolume { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030001)]
            get; [DispId(0x68030001)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        [DispId(0x68030000)]
        int AviVolume { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)]
            get; [DispId(0x68030000)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set; }
        /// <summary>
        /// ClosingExternal is the last slot of the interface, so any new member must go after it to
        /// keep the earlier slots in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000A)]
        void 
ClosingExternal();
    }
}
