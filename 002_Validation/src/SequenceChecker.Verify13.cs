/*
 * Verify13 reads the dynamic input held in StateHolder.Keys, resolves members at run time by names
 * from StringTable, stores one of them in StateHolder.Keys.ItemValue, and checks that a collection
 * there holds exactly one element with a given kind, value and start and end coordinates. A full
 * match sets the count to 1. The count and a label are passed to ResultReporter.Report, whose
 * result decides the return value. InvokeWithOutArgs makes the one call that needs two out
 * arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        /// <summary>
        /// Call-site signature for a dynamic member call with a target and two by-reference
        /// arguments, matching the binder arguments built in InvokeWithOutArgs.
        /// </summary>
        internal delegate void OutArgsCall(CallSite site, object target, ref object first, ref object second);

        /// <summary>
        /// Returns 1 only when the input exists and Report returns true, and 0 otherwise, even when
        /// every check passed.
        /// </summary>
        public static int Verify13(int taskId) {
            dynamic firstValue = (dynamic)StateHolder.Keys.Input == null ? null : GetMember(StateHolder.Keys.Input, StringTable.Decode(279759));
            string firstText = firstValue;
            dynamic secondValue = (dynamic)StateHolder.Keys.Input == null ? null : GetMember(StateHolder.Keys.Input, StringTable.Decode(117171));
            string secondText = secondValue;
            int matches = 0;
            string label = "";
            object first = null;
            object second = null;
            if ((dynamic)StateHolder.Keys.Input != null) {
                // Later checks read ItemValue back from the shared holder, so this assignment must
                // come before them.
                StateHolder.Keys.ItemValue = GetMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                if ((dynamic)GetMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                    // Each check fetches element 0 afresh through the same member call.
                    object element = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                    if ((dynamic)InvokeMember(GetMember(element, StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(280265).ToLower()) {
                        object position = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                        // The element's value must lie within 2e-05 of the constant.
                        if (Math.Abs(DynamicCallSites.ToDouble(position) - 295615.342221996) < 2e-05) {
                            object shape = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                            InvokeWithOutArgs(shape, StringTable.Decode(279877), ref first, ref second);
                            double[] start = (double[])first;
                            double[] end = (double[])second;
                            // Coordinate checks use a tolerance of 0.02 per axis.
                            if (Math.Abs(start[0] - -2073.66926682597) < 0.02 && Math.Abs(start[1] - 433.979200881108) < 0.02) {
                                if (Math.Abs(start[2] - 0d) < 0.02) {
                                    // The label is set once the start point matches, even if the
                                    // end point later fails. For a start Y of 433.979, the cast
                                    // truncates it to "433".
                                    label = ((int)start[1]).ToString();
                                    if (Math.Abs(end[0] - -1247.4006234223) < 0.02) {
                                        if (Math.Abs(end[1] - 1123.67494595415) < 0.02) {
                                            if (Math.Abs(end[2] - 0d) < 0.02) {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // With one match, the first piece is "2" (matches + matches), followed by label
                // and count pieces.
                if (ResultReporter.Report(taskId, matches, string.Concat(new string[] { (matches + matches).ToString(), label, matches.ToString(), label, matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), label.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), matches.ToString(), label, matches.ToString() }))) {
                    return 1;
                }
            }
            return 0;
        }

        private static void InvokeWithOutArgs(object target, string name, ref object first, ref object second) {
            // Marks both trailing arguments as out, so the callee's values are written back into
            // first and second.
            CallSite<OutArgsCall> site = CallSite<OutArgsCall>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                    new[] {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
