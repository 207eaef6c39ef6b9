/*
 * Grades one layout task by reading members of a shared input object through late-bound C# dynamic
 * calls. EvaluateSheetLayout stores one member in StateHolder.Keys.ItemValue, then checks a chain
 * of conditions on the first item under it. Only if every check passes does the score become 1. It
 * then sends the score and a code string built from it to ResultReporter.Report, and the helper
 * methods below resolve each member name at run time through StringTable.Decode.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Grades one layout task and returns 1 only when the input is present and the score is
        /// accepted by ResultReporter.Submit; otherwise 0. The score is 0 or 1.
        /// </summary>
        public static int EvaluateSheetLayout(int questionIndex)
        {
            string firstText = StateHolder.Keys.Input != null ? GetDynamicMember(StateHolder.Keys.Input, 279759) : null;
            string secondText = StateHolder.Keys.Input != null ? GetDynamicMember(StateHolder.Keys.Input, 117171) : null;
            int score = 0;
            string answer = "";
            double[] point = null;
            if (StateHolder.Keys.Input != null)
            {
                // This writes to shared state, so other code reading StateHolder.Keys.ItemValue
                // sees this value; every later lookup in this method also goes through it.
                StateHolder.Keys.ItemValue = GetDynamicMember(StateHolder.Keys.Input, 279143);
                if (GetDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
                {
                    // Only the right-hand side is lower-cased, so the invoked result must already
                    // be in lower case to match.
                    if (InvokeDynamicMember(GetDynamicMember(InvokeDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(284376).ToLower())
                    {
                        point = (double[])GetDynamicMember(InvokeDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 283347);
                        // Each coordinate must lie strictly within 0.2 of its target: 500.15
                        // passes, 500.2 fails.
                        if ((Math.Abs(point[0] - 500) < 0.2) && (Math.Abs(point[1] - 380) < 0.2))
                        {
                            if (Math.Abs(point[2] - 0) < 0.2)
                            {
                                // answer is set only once the first three values match, so it stays
                                // empty when grading stops earlier; here it becomes "380".
                                answer = ((int)point[1]).ToString();
                                // The array needs at least 18 elements for these reads; a shorter
                                // one throws IndexOutOfRangeException instead of scoring 0.
                                // Indices 15 to 17 must be about (1460, 380, 770).
                                if ((Math.Abs(point[15] - 1460) < 0.2) && (Math.Abs(point[16] - 380) < 0.2))
                                {
                                    if (Math.Abs(point[17] - 770) < 0.2)
                                    {
                                        // Both members are compared with dynamic equality, so they
                                        // must equal 12 and 8 after run-time binding.
                                        if (GetDynamicMember(InvokeDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 284140) == 12
                                            && GetDynamicMember(InvokeDynamicMember(GetDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 284167) == 8)
                                        {
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The code string is built from score and answer, so with score = 1 and answer = "380" it starts
                // "33801113801".
                if (ResultReporter.Report(questionIndex, score, (score + score + score).ToString() + answer + score.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + answer.ToString() + score.ToString() + score.ToString() + answer + answer + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString()))
                {
                    // 1 is returned only when Report accepts the submission; a rejected report
                    // falls through to 0.
                    return 1;
                }
            }
            // This is also reached when StateHolder.Keys.Input is null, in which case nothing is
            // reported.
            return 0;
        }

        /// <summary>
        /// Reads a property or field whose name is decoded at run time, using SequenceChecker as
        /// the access context. A missing member makes the binder throw RuntimeBinderException. A
        /// new call site is built on every call.
        /// </summary>
        private static dynamic GetDynamicMember(object target, int nameId)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Calls a parameterless method by its decoded name on the target, resolved at run time.
        /// </summary>
        private static dynamic InvokeDynamicMember(object target, int nameId)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The argument is flagged UseCompileTimeType, so overload resolution uses its declared
        /// type, object, and not its run-time type; a boxed 0 binds as object.
        /// </summary>
        private static dynamic InvokeDynamicMember(object target, int nameId, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }
    }
}
