using System;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Validation
{
    partial class DynamicCallSites
    {
        /// <summary>
        /// Returns true only when the value read from the first open presentation equals the
        /// lowercased expected answer. Any exception along the way gives false.
        /// </summary>
        public static bool IsTrue()
        {
            object presentation = SlideColorizer.FirstPresentation;
            try
            {
                if (DynamicCallSites.CallSites2.IsTrueSite == null) {
                    // Each call site is built on first use and kept in a static field, so later
                    // calls reuse its bound rules instead of binding again. IsTrue turns the
                    // object produced by the equality test into the bool the if needs.
                    DynamicCallSites.CallSites2.IsTrueSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, bool> testTarget = DynamicCallSites.CallSites2.IsTrueSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, bool>> testSite = DynamicCallSites.CallSites2.IsTrueSite;
                if (DynamicCallSites.CallSites2.EqualSite == null) {
                    // The right operand is marked UseCompileTimeType, so the binder treats it as
                    // string whatever its runtime value. The left operand is bound by its runtime
                    // type.
                    DynamicCallSites.CallSites2.EqualSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, string, object> compareTarget = DynamicCallSites.CallSites2.EqualSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, string, object>> compareSite = DynamicCallSites.CallSites2.EqualSite;
                if (DynamicCallSites.CallSites2.OuterCallSite == null) {
                    // Both InvokeMember sites pass only the receiver, so the members they call are
                    // invoked with no arguments.
                    DynamicCallSites.CallSites2.OuterCallSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> outerCallTarget = DynamicCallSites.CallSites2.OuterCallSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> outerCallSite = DynamicCallSites.CallSites2.OuterCallSite;
                if (DynamicCallSites.CallSites2.InnerCallSite == null) {
                    DynamicCallSites.CallSites2.InnerCallSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> innerCallTarget = DynamicCallSites.CallSites2.InnerCallSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> innerCallSite = DynamicCallSites.CallSites2.InnerCallSite;
                if (DynamicCallSites.CallSites2.ThirdMemberSite == null) {
                    DynamicCallSites.CallSites2.ThirdMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(134116), typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> thirdMemberTarget = DynamicCallSites.CallSites2.ThirdMemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> thirdMemberSite = DynamicCallSites.CallSites2.ThirdMemberSite;
                if (DynamicCallSites.CallSites2.SecondMemberSite == null) {
                    DynamicCallSites.CallSites2.SecondMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(317329), typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> secondMemberTarget = DynamicCallSites.CallSites2.SecondMemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> secondMemberSite = DynamicCallSites.CallSites2.SecondMemberSite;
                if (DynamicCallSites.CallSites2.FirstMemberSite == null) {
                    DynamicCallSites.CallSites2.FirstMemberSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(20871), typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> firstMemberTarget = DynamicCallSites.CallSites2.FirstMemberSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> firstMemberSite = DynamicCallSites.CallSites2.FirstMemberSite;
                if (DynamicCallSites.CallSites2.ItemIndexSite == null) {
                    // The index is bound as a compile-time int constant. Both GetIndex sites are
                    // called with 1.
                    DynamicCallSites.CallSites2.ItemIndexSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetIndex(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, int, object> itemIndexTarget = DynamicCallSites.CallSites2.ItemIndexSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> itemIndexSite = DynamicCallSites.CallSites2.ItemIndexSite;
                if (DynamicCallSites.CallSites2.ItemsSite == null) {
                    // ResultIndexed tells the binder that this member's result is indexed straight
                    // away, which lets a COM indexed property bind. The site built below carries
                    // the same flag for the same reason.
                    DynamicCallSites.CallSites2.ItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultIndexed, StringTable.Decode(317340), typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, object> itemsTarget = DynamicCallSites.CallSites2.ItemsSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>> itemsSite = DynamicCallSites.CallSites2.ItemsSite;
                if (DynamicCallSites.CallSites2.RootIndexSite == null) {
                    DynamicCallSites.CallSites2.RootIndexSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetIndex(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null), Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null) }));
                }
                System.Func<System.Runtime.CompilerServices.CallSite, object, int, object> rootIndexTarget = DynamicCallSites.CallSites2.RootIndexSite.Target;
                System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, int, object>> rootIndexSite = DynamicCallSites.CallSites2.RootIndexSite;
                if (DynamicCallSites.CallSites2.RootItemsSite == null) {
                    DynamicCallSites.CallSites2.RootItemsSite = System.Runtime.CompilerServices.CallSite<System.Func<System.Runtime.CompilerServices.CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultIndexed, StringTable.Decode(317353), typeof(DynamicCallSites), new Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));
                }
                // The chain runs innermost first: a member of the presentation, item 1, another
                // member, item 1, three member reads, two parameterless calls, then the equality
                // test. Office collections are one-based, so 1 selects the first item in both
                // lookups. Each target receives its own site as the first argument, because the
                // site caches and updates the binding rules. The expected answer is lowercased
                // with the current culture, but the read value is not. A value containing
                // uppercase letters therefore does not match.
                if (testTarget(testSite, compareTarget(compareSite, outerCallTarget(outerCallSite, innerCallTarget(innerCallSite, thirdMemberTarget(thirdMemberSite, secondMemberTarget(secondMemberSite, firstMemberTarget(firstMemberSite, itemIndexTarget(itemIndexSite, itemsTarget(itemsSite, rootIndexTarget(rootIndexSite, DynamicCallSites.CallSites2.RootItemsSite.Target(DynamicCallSites.CallSites2.RootItemsSite, presentation), 1)), 1)))))), StringTable.Decode(317366).ToLower())))
                {
                    return true;
                }
            }
            catch
            {
            }
            // Reached on a mismatch and after any swallowed exception, such as a member that does
            // not exist, a null partway along the chain, or an index beyond the end of a
            // collection.
            return false;
        }
    }
}
