/*
 * Checks one item read from the shared StateHolder.Keys.Input through dynamic member access,
 * reports a score and answer string through ResultReporter.Report, and returns 1 only when that
 * report succeeds. Nested member values and two returned coordinate arrays must match fixed values
 * within tolerances for the score to become 1. CallMemberWithOutputs is a runtime-binder helper
 * for a member that hands back two values through out arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Call-site delegate shape: the site, the receiver, then two by-ref slots that the bound
        /// member fills as out arguments.
        /// </summary>
        private delegate void OutputCall(CallSite site, object target, ref object first, ref object second);

        public static int VerifyDynamicPattern(int questionId)
        {
            // These two reads run only when Input is set, so a null Input leaves them null and
            // the method returns 0.
            string firstName = StateHolder.Keys.Input != null ? (string)ReadMember((object)StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondName = StateHolder.Keys.Input != null ? (string)ReadMember((object)StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0, result = 0;
            string answer = "";
            object startPoint = null;
            object endPoint = null;
            if (StateHolder.Keys.Input != null)
            {
                // Stored in shared StateHolder.Keys.ItemValue; every later lookup in this method
                // reads from there, so it must be set first.
                StateHolder.Keys.ItemValue = ReadMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // Nested checks run only while each dynamic comparison holds; any mismatch leaves
                // score at 0 but still reports.
                if ((dynamic)ReadMember(ReadMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // Only the expected side is lowered, so the left-hand value must already be
                    // lowercase to match.
                    if ((dynamic)CallMember(ReadMember(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)CallMember(ReadMember(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279858).ToLower())
                        {
                            // Fills startPoint and endPoint; the cast below throws
                            // InvalidCastException if either is not a double[].
                            CallMemberWithOutputs(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279877), ref startPoint, ref endPoint);
                            double[] start = (Double[])startPoint, end = (Double[])endPoint;
                            // Each coordinate must lie within 0.02 of its target, e.g. start[0] =
                            // -309.55 differs by about 0.007 and passes.
                            if (Math.Abs(start[0] - -309.542954714329) < 0.02)
                            {
                                if (Math.Abs(start[1] - 276.731098060992) < 0.02)
                                {
                                    if (Math.Abs(start[2] - -500.000000000000) < 0.02 && Math.Abs(end[0] - 369.688110173976) < 0.02)
                                    {
                                        if (Math.Abs(end[1] - 865.961664040324) < 0.02 && Math.Abs(end[2] - 0) < 0.02)
                                        {
                                            // The cast truncates toward zero, so 369.688 gives
                                            // "369"; this is set once all six coordinates match,
                                            // even if the next check fails.
                                            answer = ((int)end[0]).ToString();
                                            // Tolerance is 0.002 on a value near 2.0011e8, so the
                                            // match must be essentially exact.
                                            if (Math.Abs(DynamicCallSites.ToDouble(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 2.0011185239744e+008) < 0.002)
                                            {
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Fifteen score digits interleaved with five answer copies; with no match this is
                // fifteen "0"s.
                answer = score.ToString() + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + answer.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer + answer + score.ToString() + score.ToString();
                if (ResultReporter.Report(questionId, score, answer.ToString()))
                {
                    result = 1;
                }
            }
            return result;
        }

        /// <summary>
        /// A new call site is created on every call; the receiver binds by runtime type, both
        /// outputs as out object.
        /// </summary>
        private static void CallMemberWithOutputs(object target, string name, ref object first, ref object second)
        {
            CallSite<OutputCall> site = CallSite<OutputCall>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
            // Binding happens here, so a missing or mismatched member raises a
            // RuntimeBinderException.
            site.Target(site, target, ref first, ref second);
        }
    }
}
