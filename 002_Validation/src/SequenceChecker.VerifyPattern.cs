/*
 * Grades one question by inspecting a dynamically typed input object held in StateHolder.Keys and
 * reporting a score through ResultReporter. VerifyPattern stores a member of the input in
 * StateHolder.Keys.ItemValue. It then reads a count from that value: if the count is 2 it checks
 * the item fetched with argument 1, and if it is 1 it checks the item fetched with argument 0.
 * Each check covers two lowercase text matches, start and end coordinate triples returned through
 * out arguments, a numeric value, a further text member and a label from GetLabel. The two private
 * helpers build late-bound call sites, so members can be invoked by names known only at run time.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when the input is non-null and ResultReporter.Report returns true; a null
        /// input or a false report gives 0. The score reaches 1 only when every nested test in the
        /// matching block passes; a count that is neither 1 nor 2 leaves it at 0, which is still
        /// reported.
        /// </summary>
        public static int VerifyPattern(int questionId)
        {
            string firstText = (dynamic)StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279759));
            string secondText = (dynamic)StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(117171));
            int score = 0;
            string marker = "";
            object startValues = null;
            object endValues = null;
            // The text reads above are skipped for a null input, so a null input reaches this
            // test and returns 0.
            if ((dynamic)StateHolder.Keys.Input != null) {
                // ItemValue is shared state in StateHolder.Keys, and every later read in this
                // method goes through it, so it is overwritten here on each call before use.
                StateHolder.Keys.ItemValue = ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // This block handles a count of 2 and examines the item fetched with argument 1;
                // the block for a count of 1 repeats the same tests on the item fetched with
                // argument 0.
                if ((dynamic)ReadDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 2) {
                    if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)1), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower()) {
                        if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)1), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower()) {
                            // The start and end arrays arrive as out arguments; both must be
                            // double arrays with at least three elements, or the casts or the
                            // indexing below throw.
                            InvokeDynamicMemberWithOutputs(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)1), StringTable.Decode(279877), ref startValues, ref endValues);
                            double[] start = (double[])startValues;
                            double[] end = (double[])endValues;
                            // Each coordinate must lie within 0.02 of its expected value: a
                            // start[0] of 6.59 differs by about 0.007 and passes, while 6.61
                            // differs by about 0.027 and fails.
                            if (Math.Abs(start[0] - 6.58294585985754) < 0.02 && Math.Abs(start[1] - -1.0839694205039) < 0.02 && Math.Abs(start[2] - 0d) < 0.02) {
                                if (Math.Abs(end[0] - 6.68294585985754) < 0.02) {
                                    if (Math.Abs(end[1] - -0.983969420503898) < 0.02) {
                                        if (Math.Abs(end[2] - 0.656662912099228) < 0.02) {
                                            // The cast truncates toward zero, so any end[0]
                                            // accepted above (roughly 6.663 to 6.703) gives marker
                                            // "6". Because marker is set before the remaining
                                            // tests, it can be "6" even when score stays 0.
                                            marker = ((int)end[0]).ToString();
                                            if (Math.Abs(DynamicCallSites.ToDouble(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)1)) - 0.00656662912099203) < 0.002) {
                                                if ((dynamic)InvokeDynamicMember(InvokeDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279917), StringTable.Decode(279940)), StringTable.Decode(182977)) == StringTable.Decode(38012)) {
                                                    // GetLabel(1) must give a positive InStr result for
                                                    // the decoded text before the point is awarded.
                                                    if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(279963), 1) > 0) {
                                                        score++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // As long as the count does not change between reads, only one of the two blocks
                // can run, so score ends at 0 or 1.
                if ((dynamic)ReadDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                    if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower()) {
                        if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower()) {
                            InvokeDynamicMemberWithOutputs(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279877), ref startValues, ref endValues);
                            double[] start = (double[])startValues;
                            double[] end = (double[])endValues;
                            // These are the same tolerances as in the block above, written here as
                            // separate nested tests.
                            if (Math.Abs(start[0] - 6.58294585985754) < 0.02) {
                                if (Math.Abs(start[1] - -1.0839694205039) < 0.02) {
                                    if (Math.Abs(start[2] - 0d) < 0.02) {
                                        if (Math.Abs(end[0] - 6.68294585985754) < 0.02 && Math.Abs(end[1] - -0.983969420503898) < 0.02) {
                                            if (Math.Abs(end[2] - 0.656662912099228) < 0.02) {
                                                marker = ((int)end[0]).ToString();
                                                if (Math.Abs(DynamicCallSites.ToDouble(InvokeDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0)) - 0.00656662912099203) < 0.002) {
                                                    if ((dynamic)InvokeDynamicMember(InvokeDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279917), StringTable.Decode(279940)), StringTable.Decode(182977)) == StringTable.Decode(38012)) {
                                                        if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(279963), 1) > 0) {
                                                            score++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The detail string joins 18 pieces: three times the score first, then a fixed
                // pattern of score and marker values. With score 1 and marker "6" it is
                // "361116161161611111"; with score 0 and an empty marker it is thirteen zeros.
                if (ResultReporter.Report(questionId, score, string.Concat(new string[]{(score + score + score).ToString(), marker, score.ToString(), score.ToString(), score.ToString(), marker, score.ToString(), marker.ToString(), score.ToString(), score.ToString(), marker, score.ToString(), marker, score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString()}).ToString())) {
                    return 1;
                }
            }
            return 0;
        }

        private static object InvokeDynamicMember<T>(object target, string name, T argument)
        {
            // A new call site is created on every call. The receiver is bound by its run-time
            // type, while the argument is bound by its compile-time type T, so (object)1 is seen
            // as object rather than int. typeof(SequenceChecker) sets the accessibility context
            // for binding.
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }

        private static void InvokeDynamicMemberWithOutputs(object target, string name, ref object first, ref object second)
        {
            // ResultDiscarded ignores the member's return value. The two IsOut flags make the
            // binder pass first and second as out arguments, so the values the member writes come
            // back to the caller through the ref parameters.
            CallSite<ValueUpdater<CallSite, object, object, object>> site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
