/*
 * Checks one input against fixed targets and reports the outcome through ResultReporter. Every
 * member name is a StringTable key that is decoded at run time and resolved through the private
 * dynamic helpers at the end of the file. The input and its item value are read through
 * StateHolder.Keys, and the item value is stored there before anything else reads it. The sole
 * item must pass a name check, then a corner-bounds check, and then a check on its computed value;
 * only then does score become 1. The method returns 1 only when the reporter accepts the report.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using System.Xml.XPath;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateSequence2(int sequenceId)
        {
            // Both lookups are guarded, so a null Input gives null here instead of a failed
            // runtime binding on a null receiver.
            string documentName = StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, 279759) : null;
            string documentTitle = StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, 117171) : null;

            int score = 0;
            String answer = "";
            object lowerCorner = null;
            object upperCorner = null;

            // When Input is null the whole block is skipped, nothing is reported, and the method
            // falls through to return 0.
            dynamic input = StateHolder.Keys.Input;
            if (input != null)
            {
                // The item value is written to the shared StateHolder.Keys slot, and every later
                // lookup reads it back from there.
                StateHolder.Keys.ItemValue = GetMember(StateHolder.Keys.Input, 279143);
                // Grading needs exactly one item; zero or several leave score at 0, but a result is
                // still reported.
                if (GetMember(GetMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
                {
                    // The index 0 reaches the binder through the three-argument InvokeMember
                    // overload.
                    dynamic firstItem = InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, 0);
                    // The member's result is compared against a lowercased decoded string, so a
                    // mismatch skips every remaining check and score stays 0.
                    if (InvokeMember(GetMember(firstItem, 279795), 192349) == StringTable.Decode(279816).ToLower())
                    {
                        // The same item is fetched again, and the two out values from this call
                        // land in lowerCorner and upperCorner.
                        InvokeWithOutputs(InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279877, ref lowerCorner, ref upperCorner);
                        // The casts throw if the call stored anything other than double arrays,
                        // and each array needs at least three elements for the indexing below.
                        double[] lower = (double[])lowerCorner;
                        double[] upper = (double[])upperCorner;

                        // Target upper corner, taken in x, y, z order to match upper[0..2].
                        double upperX = 463.592590535386d;
                        double upperY = 107.047018575534d;
                        double upperZ = 231.677102125607d;

                        // Target lower corner, matched against lower[0..2].
                        double lowerX = 242.438748798767d;
                        double lowerY = -110.1353688922d;
                        double lowerZ = 0.0d;

                        // Each coordinate must lie within 0.02 of its target, and any single miss
                        // leaves score at 0.
                        if (Math.Abs(lowerX - lower[0]) < 0.02)
                        {
                            if (Math.Abs(lowerY - (lower[1])) < 0.02)
                            {
                                if (Math.Abs(lowerZ - (lower[2])) < 0.02)
                                {
                                    if (Math.Abs(upperX - upper[0]) < 0.02)
                                    {
                                        if (Math.Abs(upperY - (upper[1])) < 0.02)
                                        {
                                            if (Math.Abs(upperZ - (upper[2])) < 0.02)
                                            {
                                                // answer gets the truncated first coordinate of the
                                                // upper corner, so 463.59 becomes "463".
                                                answer = ((int)upper[0]).ToString();
                                                // The item itself, rather than either corner, is
                                                // converted to a double and checked against this
                                                // value.
                                                double expectedValue = 2000647.74862387d;
                                                // The computed value needs a tighter tolerance of
                                                // 0.002, and only passing it raises score to 1.
                                                if (Math.Abs(DynamicCallSites.ToDouble((object)InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, 0)) - expectedValue) < 0.002)
                                                {
                                                    // This is the only increment, so score is either 0
                                                    // or 1.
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

                // The report text is built from score and answer, so changing either changes what
                // the reporter receives.
                if (ResultReporter.Report(sequenceId, score, (("" + score.ToString()) + answer) + (score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + score.ToString() + answer.ToString() + score.ToString() + answer + score.ToString() + score.ToString() + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer)))
                {
                    // A report is sent whether score is 0 or 1, and 1 is returned only when Report
                    // returns true.
                    return 1;
                }
            }
            // This is reached when Input is null or when Report returns false.
            return 0;
        }

        /// <summary>
        /// A new call site is built on every call, so nothing is cached between lookups, and a
        /// member the target lacks fails when site.Target runs.
        /// </summary>
        private static dynamic GetMember(object target, int nameKey)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// This is the zero-argument form, with the receiver as the only argument info.
        /// </summary>
        private static dynamic InvokeMember(object target, int nameKey)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// UseCompileTimeType makes the binder use the site's declared parameter type for argument
        /// rather than its runtime type.
        /// </summary>
        private static dynamic InvokeMember(object target, int nameKey, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        /// <summary>
        /// ResultDiscarded drops any return value, and the two IsOut infos together with the
        /// ref-based ValueUpdater delegate write the invoked member's outputs back into first and
        /// second.
        /// </summary>
        private static void InvokeWithOutputs(object target, int nameKey, ref object first, ref object second)
        {
            CallSite<ValueUpdater<CallSite, object, object, object>> site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
