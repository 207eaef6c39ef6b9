/*
 * Grades one task by reading a dynamically typed input whose single element must match an expected
 * lowercase text, a coordinate array within 0.2 of fixed values, and two members equal to 6 and 5.
 * Passing sets score to 1, and the method returns 1 only when ResultReporter.Report accepts the
 * built string.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
# pragma warning disable 0219

namespace Validation
{
    internal static partial class SequenceChecker
    {
    public static int Validate13(int taskIndex)
    {
        // When Input is null both texts stay null, and the later null check skips all grading and
        // reporting.
        string firstText = StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279759));
        string secondText = StateHolder.Keys.Input == null ? null : (dynamic)ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(117171));
        int score = 0;
        string answer = "";
        double[] point = null;
        
        if (StateHolder.Keys.Input != null)
        {
            // The element is kept in the shared StateHolder.Keys.ItemValue, so it stays visible
            // after this call.
            StateHolder.Keys.ItemValue = ReadDynamicMember(StateHolder.Keys.Input, StringTable.Decode(279143));
            // The work item must hold exactly one element. Any other count leaves score at 0.
            if ((dynamic)ReadDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
            {
                // Only the expected side is lowercased, so this case-sensitive comparison passes
                // only when the invoked result is already that exact lowercase text.
                if ((dynamic)InvokeDynamicMember(ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284376).ToLower())
                {
                    point = (double[])(dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(283347));
                    // The tolerances are strict: 500.15 passes and 500.2 fails. Indexes up to 14
                    // need at least 15 elements, or an IndexOutOfRangeException is thrown.
                    if (Math.Abs(point[0] - 500d) < 0.2 && Math.Abs(point[1] - 380d) < 0.2 && Math.Abs(point[2] - 0d) < 0.2)
                    {
                        // The cast truncates toward zero, so 500.1 gives "500" and 499.9 gives
                        // "499"; answer keeps this value even if later checks fail.
                        answer = ((int)point[0]).ToString();
                        if (Math.Abs(point[12] - 220d) < 0.2 && Math.Abs(point[13] - 1310d) < 0.2)
                        {
                            if (Math.Abs(point[14] - 0d) < 0.2)
                            {
                                dynamic firstValueMatches = (dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284140)) == 6;
                                if (firstValueMatches && (dynamic)ReadDynamicMember(InvokeDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284167)) == 5)
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }

            // Report runs whether or not the checks passed, with score as 0 or 1. With score = 1 and answer =
            // "500", the string starts "2500500500".
            if (ResultReporter.Report(taskIndex, score, (score + score).ToString() + answer + answer + answer + score.ToString() + score.ToString() + answer + score.ToString() + answer.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer)) { return 1; }
        }
        // Reached when Input is null or Report returns false.
        return 0;
    }
    }
}
