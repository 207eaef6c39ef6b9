/*
 * Declares the COM player class by its Guid so it can be created and driven from managed code. All
 * five methods are extern, so each call goes to the COM object through _ClsPlayer or ClsPlayer.
 * None of them returns a value or takes anything except Initialize's MainApp.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LorbeTia;

namespace LorbeTia
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("98AA0184-5EEF-4B1B-9EC1-6321A124E9D1")]
    [TypeLibType(2)]
    [ComImport]
    public class ClsPlayerClass : _ClsPlayer, ClsPlayer
    {
        /// <summary>
        /// The MainApp argument crosses to the COM side as an interface pointer, so the player
        /// calls back into the same application object rather than a copy.
        /// </summary>
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Initialize([In] [MarshalAs(UnmanagedType.Interface)] MainApp ma);

        [DispId(1610809351)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartPlay();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809352)]
        public virtual extern void WritingFilesStop();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        public virtual extern void WritingFilesSContinue();

        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClosingExternal();
    }
}
