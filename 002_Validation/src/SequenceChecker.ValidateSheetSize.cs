/*
 * Reads a nested late-bound object from StateHolder.Keys.Input and counts a match when its element
 * collection holds exactly one element that passes a chain of checks: a label, three numeric
 * values and a name-dependent condition. The count, which can only be 0 or 1, goes with a summary
 * string to ResultReporter.Report. Every member read goes through ReadDynamicMember, so a missing
 * member fails at run time rather than at compile time.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when Input is non-null and ResultReporter.Report returns true; otherwise
        /// it returns 0.
        /// </summary>
        public static int ValidateSheetSize(int taskId)
        {
            int matchCount = 0;
            // Stays empty unless the three values pass the tolerance check, so the summary then
            // carries counts only.
            string text = "";
            double[] values = null;
            if (StateHolder.Keys.Input != null)
            {
                object input = StateHolder.Keys.Input;
                string inputName = (dynamic)ReadDynamicMember(input, StringTable.Decode(279759));
                // Written to shared StateHolder state before any check runs, so it is stored even
                // when no match follows.
                StateHolder.Keys.ItemValue = ReadDynamicMember(input, StringTable.Decode(279143));
                object item = StateHolder.Keys.ItemValue;
                object elements = ReadDynamicMember(item, StringTable.Decode(279774));
                // Only a collection whose count member equals exactly 1 is examined; zero or
                // several elements leave matchCount at 0.
                if ((dynamic)ReadDynamicMember(elements, StringTable.Decode(93794)) == 1)
                {
                    object first = InvokeDynamicMember(elements, StringTable.Decode(228717), 0);
                    object label = InvokeDynamicMember(ReadDynamicMember(first, StringTable.Decode(279795)), StringTable.Decode(192349));
                    if ((dynamic)label == StringTable.Decode(284209).ToLower() || (dynamic)label == StringTable.Decode(284351).ToLower())
                    {
                        // The member must hold a double[] with at least three entries for the
                        // indexing below.
                        values = (double[])(dynamic)ReadDynamicMember(first, StringTable.Decode(283347));
                        // Each value must lie strictly within 0.2 of its target: 299.9 passes for
                        // 300, while 299.7 fails.
                        if (Math.Abs(values[0] - 300d) < 0.2 && Math.Abs(values[1] - 550d) < 0.2 && Math.Abs(values[2] - 800d) < 0.2)
                        {
                            // The cast truncates toward zero: 300.1 gives "300" and 299.9 gives
                            // "299".
                            text = ((int)values[0]).ToString();
                            if (MaintenanceRunner.Mid(inputName.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(inputName.ToLower(), 1, 4) == StringTable.Decode(281292))
                            {
                                if (DynamicCallSites.ToInt(first) == 242)
                                {
                                    if ((dynamic)ReadDynamicMember(ReadDynamicMember(first, StringTable.Decode(283586)), StringTable.Decode(283565)) == 1)
                                    {
                                        matchCount++;
                                    }
                                }
                            }
                            else
                            {
                                if ((dynamic)ReadDynamicMember(first, StringTable.Decode(284307)) == 16 && (dynamic)ReadDynamicMember(first, StringTable.Decode(284282)) == 17)
                                {
                                    if ((dynamic)ReadDynamicMember(ReadDynamicMember(first, StringTable.Decode(283586)), StringTable.Decode(283565)) == 1)
                                    {
                                        matchCount++;
                                    }
                                }
                            }
                        }
                    }
                }

                string count = matchCount.ToString();
                // With matchCount 1 and text "300", the string begins "4300130011300".
                string summary = string.Concat(new string[]
                {
                    (matchCount + matchCount + matchCount + matchCount).ToString(), text, count, text,
                    count, count, text,
                    count, count, count, count, count, count, text,
                    count, count, count
                });
                if (ResultReporter.Report(taskId, matchCount, summary))
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Binds a member read by name at run time through a fresh C# binder call site on each
        /// call.
        /// </summary>
        private static object ReadDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
