/*
 * Declares the static slots that hold cached dynamic call sites from
 * System.Runtime.CompilerServices, grouped into private nested static classes inside the partial
 * DynamicCallSites class, plus two small data structs. Each field is a CallSite whose delegate
 * type fixes the call shape: the first parameter is always the site itself, the next ones are the
 * operands, and the return type is what the bound operation's result must become, or nothing for
 * the Action sites. No field has an initializer, so each starts null and must be filled with
 * CallSite<T>.Create and a binder before its Target is invoked. Once filled, the static field
 * keeps that site's rule cache for every later call made through it.
 */
namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Sequential layout keeps the field order when the struct is marshaled. CharSet.Unicode
        /// makes the string field marshal as a pointer to a null-terminated UTF-16 buffer rather
        /// than an ANSI one.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public struct NativeText
        {
            /// <summary>
            /// A default NativeText has Value null, and a null string marshals as a null pointer
            /// rather than as an empty buffer.
            /// </summary>
            public string Value;
        }

        /// <summary>
        /// Four delegate shapes occur in this class: object in and object out, object plus int in,
        /// object plus string in, and object in with bool out. Nothing checks a field's name
        /// against the binder it is given, so the delegate shape is the only thing the compiler
        /// enforces when one of these is called.
        /// </summary>
        private static class BinderSites2
        {
            /// <summary>
            /// A call through this field is written as ReadMemberSite.Target(ReadMemberSite,
            /// target). The same site must be passed as the first argument, because the target
            /// delegate uses it to find and update the rules it has cached.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMemberSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadPropertySite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadValueSite;
            /// <summary>
            /// The int is typed in the delegate, so it is passed without boxing; what the number
            /// means is decided by the binder the site is created with, not by this declaration.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexReadSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexWriteSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ConvertSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> InvokeSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexedInvokeSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> UnaryOperatorSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> NamedGetSite;
            /// <summary>
            /// With bool as the return type, the binder behind this site must produce a bool
            /// result. That suits truth tests and conversions to bool; an operation whose result
            /// cannot become bool fails at call time instead of returning false.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsTrueSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> AddSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> SubtractSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> MultiplySite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteA;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> CompareSiteA;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> CompareSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> CompareSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> DivideSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ModuloSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> BitAndSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> BitOrSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ShiftSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> NegateSite;
            /// <summary>
            /// Same shape as NamedGetSite: the target first and then a string argument, returning
            /// object, so only the binder tells the two apart.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> NamedSetSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsFalseSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> EqualSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> LessSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> GreaterSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ImplicitSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ExplicitSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteD;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> SetMemberSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> SetNamedSite;
            /// <summary>
            /// IsTrueSite, IsFalseSite, IsTrueSiteB and IsTrueSiteC share one shape but are
            /// separate static instances, so each builds its own cache from the operand types it
            /// actually sees.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsTrueSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ConstructSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ConvertSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> GetEnumeratorSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteE;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> IncrementSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> DecrementSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteD;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteE;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteF;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteF;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadFieldSiteG;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexSiteG;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsTrueSiteC;
        }

        /// <summary>
        /// Two object-returning reads sit next to CountSite, whose int return lets a caller get a
        /// typed count without unboxing the result itself.
        /// </summary>
        private static class ReadBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMemberSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadPropertySiteB;
            /// <summary>
            /// If the bound value cannot be converted to int, the call fails at run time rather
            /// than returning zero.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int>> CountSite;
        }

        /// <summary>
        /// Action sites return nothing, so they suit calls made only for their effect; any value
        /// the bound operation produces is discarded.
        /// </summary>
        private static class WriteBinderSites
        {
            /// <summary>
            /// Takes the target, two strings and an int, in that order. WriteNamedSite and
            /// WriteNamedSiteB share this exact shape, so using one in place of the other still
            /// compiles, and only the binder each holds tells them apart.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Action<System.Runtime.CompilerServices.CallSite, object, string, string, int>> WriteNamedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Action<System.Runtime.CompilerServices.CallSite, object, string, string, int>> WriteNamedSiteB;
            /// <summary>
            /// Takes only the target object, with no further arguments and no result.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Action<System.Runtime.CompilerServices.CallSite, object>> WriteValueSite;
        }

        /// <summary>
        /// InvokeFolderSite takes a target plus one more object argument. FolderSite returns
        /// Shell32.Folder, a type from the Shell32 COM interop library, so a dynamic result can be
        /// turned into a typed Folder and used afterwards without further dynamic dispatch.
        /// </summary>
        private static class FolderBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> InvokeFolderSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Shell32.Folder>> FolderSite;
        }

        /// <summary>
        /// Besides plain object reads, this group has sites taking a second object, a string or a
        /// bool argument. In ShellFlagSite the bool is typed, so a caller passes it without boxing.
        /// </summary>
        private static class ShellBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ShellReadSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> ShellInvokeSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ShellValueSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> ShellNamedSite;
            /// <summary>
            /// The bool here is an argument, not the result, unlike the IsTrue and IsFalse sites
            /// whose bool is the return type.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool, object>> ShellFlagSite;
        }

        /// <summary>
        /// Has the same two shapes as FolderBinderSites. Keeping them in a separate class gives
        /// separate site instances, so each pair keeps its own rule cache.
        /// </summary>
        private static class FolderBinderSitesB
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> InvokeFolderSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, Shell32.Folder>> FolderSiteB;
        }

        /// <summary>
        /// Items and Count are stored side by side with no check here, so Count need not equal
        /// Items.Length. A default ImportBatch has Items null and Count 0.
        /// </summary>
        public struct ImportBatch
        {
            /// <summary>
            /// Copying the struct copies this array reference, not the array, so every copy reads
            /// and writes the same elements.
            /// </summary>
            public DynamicCallSites.ImportedFile[] Items;
            /// <summary>
            /// Count is not tied to the array by this declaration; any loop bounded by it alone can
            /// run past Items.Length if the two drift apart.
            /// </summary>
            public int Count;
        }

        /// <summary>
        /// Three text-related sites covering the three argument shapes: target only, target plus
        /// int, and target plus string.
        /// </summary>
        private static class TextBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadTextSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexTextSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> NamedTextSite;
        }

        /// <summary>
        /// A single site kept in its own class, so its cache is never shared with the other
        /// object-to-object sites.
        /// </summary>
        private static class ReadOnlyBinderSite
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadOnlySite;
        }

        /// <summary>
        /// Most shapes from BinderSites2 appear again here, plus one whose argument order is
        /// reversed.
        /// </summary>
        private static class MixedBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMixedSiteB;
            /// <summary>
            /// This is the only site whose int comes before the object, so it is called as
            /// IndexMixedSite.Target(IndexMixedSite, index, target). Passing the arguments in the
            /// order used by the object-then-int sites does not compile.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, int, object, object>> IndexMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsTrueMixedSite;
            /// <summary>
            /// Despite the Write in its name, the shape is the same as the read sites: one object
            /// in, object out.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> WriteMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexMixedSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> InvokeMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> NamedMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsFalseMixedSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMixedSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> IndexMixedSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadMixedSiteD;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> NamedMixedSiteB;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsFalseMixedSiteB;
        }

        /// <summary>
        /// Holds an object-returning site and an int-returning site; the int one fails at call time
        /// if its operand cannot be converted.
        /// </summary>
        private static class CountBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadCountSite;
            /// <summary>
            /// The int return type means the binder must produce an int, so the caller receives an
            /// unboxed number.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int>> CountValueSite;
        }

        /// <summary>
        /// Same pair of shapes as CountBinderSites, kept as separate instances with caches of their
        /// own.
        /// </summary>
        private static class LengthBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadLengthSite;
            /// <summary>
            /// Like CountValueSite, a value that cannot become int raises an error at the call
            /// instead of yielding zero.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int>> LengthValueSite;
        }

        /// <summary>
        /// Mixes object reads, a two-argument invoke, a bool test, and conversions to string and to
        /// System.Collections.IEnumerable.
        /// </summary>
        private static class EnumerableBinderSites
        {
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadEnumerableSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object, object>> InvokeEnumerableSite;
            /// <summary>
            /// The bool is the return type here, so the binder must yield a bool.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> IsEmptySite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadEnumerableSiteB;
            /// <summary>
            /// Returns string, so the bound result must be convertible to string; a null result
            /// comes back as a null string.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> TextEnumerableSite;
            /// <summary>
            /// Returns System.Collections.IEnumerable, so the result can go straight into a
            /// foreach; a foreach over a null result throws NullReferenceException.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, System.Collections.IEnumerable>> EnumerableSite;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> ReadEnumerableSiteC;
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string>> TextEnumerableSiteB;
            /// <summary>
            /// Same shape as EnumerableSite, but a separate instance with its own cache.
            /// </summary>
            public static System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, System.Collections.IEnumerable>> EnumerableSiteB;
        }
    }
}
