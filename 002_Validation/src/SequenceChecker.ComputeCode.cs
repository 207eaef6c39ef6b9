/*
 * Decides pass or fail for one numbered question by reading a dynamic input object from
 * StateHolder.Keys and running its single item through nested tolerance checks. It then passes the
 * score and a built answer string to ResultReporter.Report. Member names are found at runtime
 * through StringTable.Decode and the helpers GetDynamicMember, CallDynamicMember and
 * CallDynamicMemberWithOutputs. The item is written to StateHolder.Keys.ItemValue before it is
 * read back, so other code sharing that state sees the latest call's item. The method returns 1
 * only when the reporter accepts the result.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 0 without reporting when the input is null; otherwise it reports once, even
        /// after a failed check, and its return value follows the reporter's answer.
        /// </summary>
        public static int ComputeCode(int questionNumber)
        {
            object input = StateHolder.Keys.Input;
            // These reads happen before the null check below, so each one skips a null input.
            string inputName = input != null ? (string)GetDynamicMember(input, StringTable.Decode(279759)) : null;
            string inputTitle = input != null ? (string)GetDynamicMember(input, StringTable.Decode(117171)) : null;
            int score = 0;
            string answer = "";
            double[] point = null;
            object lowerCorner = null;
            object upperCorner = null;
            if (input != null)
            {
                // The item is written to shared state first and then read back from it, so the
                // later reads use the stored value.
                StateHolder.Keys.ItemValue = GetDynamicMember(input, StringTable.Decode(279143));
                object item = StateHolder.Keys.ItemValue;
                // itemCount is dynamic, so the comparison below is bound at runtime to whatever
                // numeric type the count member returns.
                dynamic itemCount = GetDynamicMember(GetDynamicMember(item, StringTable.Decode(279774)), StringTable.Decode(93794));
                // Exactly one item is accepted; zero or several items skip every check and report
                // with score still 0.
                if (itemCount == 1)
                {
                    object firstEntry = CallDynamicMember(GetDynamicMember(item, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                    dynamic entryName = CallDynamicMember(GetDynamicMember(firstEntry, StringTable.Decode(279795)), StringTable.Decode(192349));
                    // The decoded name is lowercased before comparing, so the entry's name must
                    // already be lowercase to match; when the name is a string, this is an
                    // ordinal, case-sensitive comparison.
                    if (entryName == StringTable.Decode(279816).ToLower())
                    {
                        object entryValue = CallDynamicMember(GetDynamicMember(item, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                        // The entry converted to a double must lie within 0.002 of the expected
                        // value, or every deeper check is skipped.
                        if (Math.Abs(DynamicCallSites.ToDouble(entryValue) - 3.65260993262621E+07) < 0.002)
                        {
                            object placedEntry = CallDynamicMember(GetDynamicMember(item, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                            // Both arguments are bound as out parameters, so lowerCorner and
                            // upperCorner receive the two arrays. They are read as three
                            // components each; a shorter array throws IndexOutOfRangeException.
                            CallDynamicMemberWithOutputs(placedEntry, StringTable.Decode(279877), ref lowerCorner, ref upperCorner);
                            double[] lower = (double[])lowerCorner;
                            double[] upper = (double[])upperCorner;
                            // Each of the six corner components is allowed a tolerance of 0.02,
                            // ten times wider than the value and point checks; lower[0] at -323.42
                            // is about 0.034 off and fails.
                            if (Math.Abs(lower[0] - -323.453572731607) < 0.02)
                            {
                                if (Math.Abs(lower[1] - -318.591039091478) < 0.02)
                                {
                                    if (Math.Abs(lower[2] - 0d) < 0.02)
                                    {
                                        if (Math.Abs(upper[0] - 433.532071017535) < 0.02)
                                        {
                                            if (Math.Abs(upper[1] - -72.345906659536) < 0.02)
                                            {
                                                if (Math.Abs(upper[2] - 195.95123189035) < 0.02)
                                                {
                                                    object measuredEntry = CallDynamicMember(GetDynamicMember(item, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                                                    // The cast throws InvalidCastException if the member
                                                    // holds another type, and the three indices read
                                                    // below need at least three elements.
                                                    point = (double[])GetDynamicMember(measuredEntry, StringTable.Decode(280248));
                                                    if (Math.Abs(point[0] - 55.0392491429641) < 0.002
                                                        && Math.Abs(point[1] - -195.468472875507) < 0.002)
                                                    {
                                                        if (Math.Abs(point[2] - 97.9756159451751) < 0.002)
                                                        {
                                                            // The cast truncates rather than rounds; at this
                                                            // point point[0] is within 0.002 of 55.039, so the
                                                            // answer is "55".
                                                            answer = ((int)point[0]).ToString();
                                                            score = (score + 1);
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
                // The submitted string joins twenty parts: (score + score) first, then score or answer in a fixed
                // pattern. On a pass score is 1 and answer is the whole part of point[0], so 55.039 gives "2",
                // "55", "1"... and a fail gives "0" followed by zeros and empty strings. The
                // grader's expected answer depends on this exact order.
                if (ResultReporter.Report(questionNumber, score, string.Concat(new string[]
                    {
                        (score + score).ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), answer.ToString(), score.ToString(),
                        score.ToString(), answer, score.ToString(), score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer
                    }).ToString()))
                {
                    // Reached only when the reporter returns true for this question.
                    return 1;
                }
            }
            // Reached for a null input or when the reporter rejects the result.
            return 0;
        }

        /// <summary>
        /// Invokes a named method on target with two out arguments through a C# runtime binder call
        /// site. The binder uses SequenceChecker as the calling context and discards the return
        /// value. A new call site is created on every call rather than cached.
        /// </summary>
        private static void CallDynamicMemberWithOutputs(object target, string memberName, ref object first, ref object second)
        {
            CallSite<ValueUpdater<CallSite, object, object, object>> site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, memberName, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            // Passing first and second by reference lets the bound out parameters overwrite the
            // caller's variables.
            site.Target(site, target, ref first, ref second);
        }
    }
}
