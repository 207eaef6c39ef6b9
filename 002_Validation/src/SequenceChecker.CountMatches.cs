/*
 * Checks a dynamically typed input object held in shared state for one expected result and reports
 * the outcome. CountMatches walks members of StateHolder.Keys.Input through dynamic reads and
 * calls. It compares two text values and three numbers against fixed targets within small
 * tolerances, then passes the resulting count to ResultReporter.Report. InvokeDynamicPair handles
 * the one call whose two results come back as out arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace Validation {
    internal static partial class SequenceChecker {
        /// <summary>
        /// Shape of the call-site target for a member call with two out arguments, which the binder
        /// hands over as ref parameters after the site and the receiver.
        /// </summary>
        private delegate void PairInvoker(CallSite site, object target, ref object first, ref object second);

        /// <summary>
        /// Returns 1 only when the input exists and Report accepts the result; matches ends as 0 or
        /// 1, since only the innermost branch increments it.
        /// </summary>
        public static int CountMatches(int taskNumber) {
            string documentName = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string documentTitle = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matches = 0;
            string firstValueText = "";
            object firstValues = null;
            object secondValues = null;
            // With no input, nothing is reported and 0 is returned; the reads above skip the
            // input when it is null.
            if (StateHolder.Keys.Input != null) {
                // Stored in shared state; every later read in this method starts from this value
                // rather than from the input itself.
                StateHolder.Keys.ItemValue = ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                if ((dynamic)ReadDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                    if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower()) {
                        if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower()) {
                            InvokeDynamicPair(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279877), out firstValues, out secondValues);
                            // The casts throw unless both out values are double arrays, and the
                            // index reads below need at least two and three elements.
                            double[] first = (double[])firstValues;
                            double[] second = (double[])secondValues;
                            if (Math.Abs(first[1] - 830d) < 0.02) {
                                // The cast truncates toward zero: 830.01 gives "830", but 829.99
                                // also passes the tolerance and gives "829".
                                firstValueText = ((int)first[1]).ToString();
                                if (Math.Abs(second[2] - 100d) < 0.02) {
                                    // Passes only within 0.2 of 4463495.40849362; for example
                                    // 4463495.3 passes and 4463495.1 does not.
                                    if (Math.Abs(DynamicCallSites.ToDouble(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 4.46349540849362e+06) < 0.2) {
                                        matches++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The text interleaves the doubled count, the count and firstValueText; with one
                // match and "830" it begins "283011830830", and with no match it is a run of "0"s.
                if (ResultReporter.Report(taskNumber, matches, Convert.ToString(matches+matches) + firstValueText + Convert.ToString(matches) + Convert.ToString(matches) + firstValueText + firstValueText + Convert.ToString(matches) + Convert.ToString(matches) + Convert.ToString(firstValueText) + Convert.ToString(matches) + Convert.ToString(matches) + Convert.ToString(matches) + Convert.ToString(matches) + firstValueText + Convert.ToString(matches) + firstValueText + Convert.ToString(matches) + firstValueText + Convert.ToString(matches)) == true) {
                    return 1;
                }
            }
            return 0;
        }

        private static void InvokeDynamicPair(object target, string name, out object first, out object second) {
            // A new call site is built on each call; ResultDiscarded binds the member as a call
            // whose return value is not used.
            CallSite<PairInvoker> site = CallSite<PairInvoker>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                    new[] {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            // The delegate takes these by ref, so they must be assigned before the call; the
            // invoked member then overwrites them through the out binding.
            first = null;
            second = null;
            site.Target(site, target, ref first, ref second);
        }
    }
}
