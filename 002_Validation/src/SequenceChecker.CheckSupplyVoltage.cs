namespace Validation
{
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        public static int CheckSupplyVoltage(int taskIndex)
        {
            int score = 0;
            string answer = "";
            double[] point = null;
            if (StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = GetNamedMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // Every later check reads entry 0 of this collection, so the count must be exactly
                // 1. A count of 0 skips the whole chain and leaves score at 0.
                if ((dynamic)GetNamedMember(GetNamedMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    if ((dynamic)InvokeNamedMember(GetNamedMember(GetFirstItemEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)InvokeNamedMember(GetNamedMember(GetFirstItemEntry(), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(284422).ToLower())
                        {
                            point = (double[])(dynamic)GetNamedMember(GetFirstItemEntry(), StringTable.Decode(284032));
                            // Each value must be within 0.2 of its target. For example, 229.85
                            // passes and 229.7 fails.
                            if (Math.Abs(point[0] - 230.0) < 0.2)
                            {
                                if (Math.Abs(point[1] - 460.0) < 0.2)
                                {
                                    if (Math.Abs(point[2] - 0.0) < 0.2)
                                    {
                                        // The cast truncates, so 230.15 becomes "230". answer stays
                                        // empty unless all three values pass.
                                        answer = ((int)point[0]).ToString();
                                        if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(283276), 1) > 0)
                                        {
                                            // The result of ComputeValue must lie within 0.2 of
                                            // this constant.
                                            if (Math.Abs(DynamicCallSites.ToDouble(GetFirstItemEntry()) - 766436668.410562) < 0.2)
                                            {
                                                if ((dynamic)GetNamedMember(GetNamedMember(GetFirstItemEntry(), StringTable.Decode(283586)), StringTable.Decode(283565)) == 3)
                                                {
                                                    // The checks are nested, so score ends as either 0 or 1.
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
                // The report runs even when a check fails, so a zero score is still recorded. Its
                // string interleaves score, its tripled value and answer. For example, a full pass with
                // point[0] = 230.1 gives answer = "230" and score = 1, starting "32301111230".
                if (ResultReporter.Report(taskIndex, score, string.Concat(new string[]
                {
                    (score + score + score).ToString(), answer, score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), answer.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString()
                }).ToString()))
                {
                    return 1;
                }
            }
            // A null Input skips grading and reporting entirely.
            return 0;
        }

        private static object GetFirstItemEntry()
        {
            return InvokeNamedMember(GetNamedMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
        }
    }
}
