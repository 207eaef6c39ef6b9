using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
# pragma warning disable 0219

namespace Validation
{
    internal static partial class SequenceChecker
    {
    /// <summary>
    /// Scores task taskIndex. Returns 1 only when ResultReporter.Report accepts the result. Returns
    /// 0 when the input is null or the report is not accepted.
    /// </summary>
    public static int Validate13(int taskIndex)
    {
        string firstText = StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279759));
        string secondText = StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(117171));
        int d = 0;
        string e = "";
        double[] k = null;
        
        if (StateHolder.Keys.Input != null)
        {
            StateHolder.Keys.ItemValue = ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279143));
            // The work item must hold exactly one element. Any other count leaves d at 0.
            if ((dynamic)ReadDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
            {
                // Only the expected side is lower-cased, so the member's result must already be
                // lower case to match.
                if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284376).ToLower())
                {
                    // Indices up to 14 are read below, so the array needs at least 15 entries.
                    k = (double[])(dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(283347));
                    // Each check allows a strict 0.2 either way. For example, 500.15 passes and
                    // 500.2 fails.
                    if (Math.Abs(k[0] - 500d) < 0.2 && Math.Abs(k[1] - 380d) < 0.2 && Math.Abs(k[2] - 0d) < 0.2)
                    {
                        // Truncates toward zero, so 500.1 gives "500". It is set before the later
                        // checks, so it goes into the report even when they fail.
                        e = ((int)k[0]).ToString();
                        if (Math.Abs(k[12] - 220d) < 0.2 && Math.Abs(k[13] - 1310d) < 0.2)
                        {
                            if (Math.Abs(k[14] - 0d) < 0.2)
                            {
                                dynamic s = (dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284140)) == 6;
                                if (s && (dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284167)) == 5)
                                {
                                    d++;
                                }
                            }
                        }
                    }
                }
            }

            // Report runs whether or not the checks passed, with d as 0 or 1. With d = 1 and e =
            // "500", the string starts "2500500500".
            if (ResultReporter.Report(taskIndex, d, (d + d).ToString() + e + e + e + d.ToString() + d.ToString() + e + d.ToString() + e.ToString() + d.ToString() + d.ToString() + e + d.ToString() + e + d.ToString() + d.ToString() + d.ToString() + d.ToString() + e)) { return 1; }
        }
        // A null input skips reporting entirely.
        return 0;
    }
    }
}
