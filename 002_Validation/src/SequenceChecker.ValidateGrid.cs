/*
 * Scores one item by reading members of a shared dynamic input through runtime-bound calls. It
 * checks that one member equals 1, that the first entry's kind matches one of two strings, and
 * that chosen coordinates lie within 0.2 of fixed targets. A final check, picked by the source
 * path, adds one point, so the score is 0 or 1. ValidateGrid stores the item value on
 * StateHolder.Keys before ReadEntries reads it. It then passes the score and a summary string to
 * ResultReporter and returns 1 only when that report succeeds.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 0 without reporting when no input is set. Otherwise it always reports, even when
        /// the score is 0.
        /// </summary>
        public static int ValidateGrid(int itemNumber)
        {
            string sourcePath = null;
            string sourceName = null;
            int score = 0;
            string label = "";
            double[] values = null;

            if (StateHolder.Keys.Input != null)
            {
                sourcePath = GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279759));
                sourceName = GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(117171));
                // This must run before ReadEntries, because ReadEntries reads from ItemValue.
                StateHolder.Keys.ItemValue = GetDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279143));

                // Checking goes on only when this member equals exactly 1. Otherwise the score
                // stays 0 and the label stays empty.
                if (GetDynamicMember(ReadEntries(), StringTable.Decode(93794)) == 1)
                {
                    // The member is invoked with no arguments and its result is compared with two
                    // lower-cased strings. A match on either one lets the coordinate checks run.
                    dynamic isExpectedKind = CallDynamicMember(GetDynamicMember(FirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower();
                    if (isExpectedKind || CallDynamicMember(GetDynamicMember(FirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284351).ToLower())
                    {
                        // The array must hold at least 360 elements, because index 359 is read.
                        values = (double[])GetDynamicMember(FirstEntry(), StringTable.Decode(283347));

                        // Every listed element must lie within 0.2 of its target. One miss skips
                        // all later checks.
                        if (Math.Abs(values[0] - 970d) < 0.2 && Math.Abs(values[1] - 1230d) < 0.2 && Math.Abs(values[2] - 0d) < 0.2
                            && Math.Abs(values[357] - (-420.174192272988)) < 0.2
                            && Math.Abs(values[358] - 1068.38455787256) < 0.2 && Math.Abs(values[359] - 114.907397527685) < 0.2
                            && Math.Abs(values[33] - 554.825102472315) < 0.2
                            && Math.Abs(values[34] - 1230d) < 0.2
                            && Math.Abs(values[35] - (-277.410997528333)) < 0.2)
                        {
                            // The cast truncates toward zero, so an element of 554.9 gives the
                            // label "554". The label is kept even if later checks fail.
                            label = ((int)values[33]).ToString();

                            if (Math.Abs(values[324] - (-524.785595766616)) < 0.2
                                && Math.Abs(values[325] - 735.214404233384) < 0.2 && Math.Abs(values[326] - (-300.2675)) < 0.2)
                            {
                                // The result of MaintenanceRunner.Mid on the lower-cased path
                                // decides which check can earn the point.
                                if (MaintenanceRunner.Mid(sourcePath.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(sourcePath.ToLower(), 1, 4) == StringTable.Decode(281292))
                                {
                                    if (DynamicCallSites.ToInt(FirstEntry()) == 256)
                                    {
                                        score++;
                                    }
                                }
                                else
                                {
                                    // Here the point needs both members to equal 16.
                                    dynamic firstSizeMatches = GetDynamicMember(FirstEntry(), StringTable.Decode(284307)) == 16;
                                    if (firstSizeMatches && GetDynamicMember(FirstEntry(), StringTable.Decode(284282)) == 16)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }

                // The first term is arithmetic and the rest is string concatenation. With a score
                // of 1 and a label of "554", the summary begins "4" + "554" + "1" + "1" + "554".
                string summary = (score + score + score + score).ToString() + label + score + score + label + label + label
                    + score + score + score + score + label + score + score + score + label + score;
                if (ResultReporter.Report(itemNumber, score, summary))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// The result is read through dynamic member access, so its shape is only checked at
        /// runtime.
        /// </summary>
        private static object ReadEntries()
        {
            return GetDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774));
        }

        /// <summary>
        /// A new call site is built on every call, so the member is bound again each time.
        /// </summary>
        private static dynamic CallDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The single argument is bound by its compile-time type, while the target is bound by its
        /// runtime type.
        /// </summary>
        private static dynamic CallDynamicMember(object target, string name, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }
    }
}
