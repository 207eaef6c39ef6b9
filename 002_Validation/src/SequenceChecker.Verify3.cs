/*
 * Checks one step of a sequence by reading members of a shared input object through late-bound C#
 * dynamic call sites and reporting a pass count. Verify3 copies a member of StateHolder.Keys.Input
 * into StateHolder.Keys.ItemValue. It then runs nested checks on a count and on the item that
 * ReadFirstItem fetches: two text members, a numeric value and two three-element bound arrays.
 * Verify3Binder builds every call site from a member name returned by StringTable.Decode, and
 * ReadFirstItem depends on ItemValue having been set first. The step, the match count and a string
 * built from them go to ResultReporter.Report, whose answer decides between 1 and 0.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    static partial class SequenceChecker {
        /// <summary>
        /// Returns 1 only when the input object exists and ResultReporter.Report accepts the step;
        /// a missing input or a rejected report gives 0, whether or not the checks below matched.
        /// </summary>
        public static int Verify3(
            int step
        ) {
            // Both reads run before the null check below, so each one checks for the input object
            // itself and yields null when it is missing.
            string name = StateHolder.Keys.Input != null ? (dynamic)Verify3Binder.GetMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string caption = StateHolder.Keys.Input != null ? (dynamic)Verify3Binder.GetMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matches = 0;
            string valueText = "";
            object first = null;
            object second = null;
            if (StateHolder.Keys.Input != null)
            {
                // Must run before any ReadFirstItem call, since that helper reads ItemValue from
                // shared state instead of taking it as a parameter.
                StateHolder.Keys.ItemValue = Verify3Binder.GetMember(StateHolder.Keys.Input, StringTable.Decode(279143));

                dynamic count = Verify3Binder.GetMember(Verify3Binder.GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794));
                // Each later check is nested inside this one, so matches can only reach 1, and
                // only when every check passes.
                if (count == 2)
                {
                    dynamic firstText = Verify3Binder.InvokeMember(Verify3Binder.GetMember(Verify3Binder.ReadFirstItem(), StringTable.Decode(279795)), StringTable.Decode(192349));
                    // The dynamic == here is ordinary string equality, so only the expected side
                    // is lowered and a read value that differs in case fails.
                    if (firstText == StringTable.Decode(279816).ToLower())
                    {
                        dynamic secondText = Verify3Binder.InvokeMember(Verify3Binder.GetMember(Verify3Binder.ReadFirstItem(), StringTable.Decode(279839)), StringTable.Decode(192349));
                        if (secondText == StringTable.Decode(280237).ToLower())
                        {
                            // The fetched item itself is converted to double and must lie within
                            // 0.002 of the constant.
                            if (Math.Abs(DynamicCallSites.ToDouble(Verify3Binder.ReadFirstItem()) - 1.65449156211293E+07) < 0.002)
                            {
                                // Both outputs come back as object; the casts below throw
                                // InvalidCastException if they are not double arrays, and indexing
                                // throws if either holds fewer than three elements.
                                Verify3Binder.InvokeMemberWithOutputs(Verify3Binder.ReadFirstItem(), StringTable.Decode(279877), ref first, ref second);
                                double[] lower = (double[])first;
                                double[] upper = (double[])second;
                                // Every coordinate gets a tolerance of 0.02, ten times looser than
                                // the scalar check above.
                                if (Math.Abs(lower[0] - 256.427698663887) < 0.02
                                    && Math.Abs(lower[1] - -507.476327083052) < 0.02
                                    && Math.Abs(lower[2] - 323.972335586829) < 0.02
                                    && Math.Abs(upper[0] - 558.577142074017) < 0.02
                                    && Math.Abs(upper[1] - 218.141555615813) < 0.02
                                    && Math.Abs(upper[2] - 474.898583838295) < 0.02)
                                {
                                    // The int cast truncates toward zero, so an upper[0] of
                                    // 558.577 gives "558".
                                    valueText = ((int) upper[0]).ToString();
                                    matches++;
                                }
                            }
                        }
                    }
                }
                // The leading int + string turns the expression into string concatenation with 16
                // copies of matches and 5 of valueText; with no match it is sixteen zeros, and
                // with matches 1 and valueText "558" it begins "1558111558".
                if (
ResultReporter.Report(
step, 
matches, 
(
matches + 
valueText + 
matches + 
matches + 
matches + 
valueText + 
matches + 
matches + 
matches + 
valueText + 
matches + 
matches + 
valueText + 
matches + 
matches + 
matches + 
matches + 
valueText + 
matches + 
matches + 
matches)
.ToString()
))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Wraps the C# runtime binder so Verify3 can read properties and call methods by names
        /// known only at run time; each method builds a new call site and invokes its Target once.
        /// </summary>
        private static class Verify3Binder
        {
            public static object GetMember(object target, string name)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static object InvokeMember(object target, string name)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static object InvokeMember(object target, string name, object argument)
            {
                // UseCompileTimeType binds the argument by its delegate type, object, rather than
                // by its runtime type.
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                        }));
                return site.Target(site, target, argument);
            }

            public static void InvokeMemberWithOutputs(object target, string name, ref object first, ref object second)
            {
                // ResultDiscarded marks the return value as unused, and the IsOut flags with the
                // ref delegate parameters let the target method write both outputs back to the
                // caller's variables.
                CallSite<ValueUpdater<CallSite, object, object, object>> site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                        }));
                site.Target(site, target, ref first, ref second);
            }

            public static object ReadFirstItem()
            {
                // Reads the same member of ItemValue that Verify3 uses for the count and invokes a
                // decoded method on it with the integer 1; every call repeats both lookups.
                return InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 1);
            }
        }
    }
}
