/*
 * Reads members of a shared input object by name at runtime, walks a chain of nested checks on an
 * entry, and reports the task with a pass score. The input is taken from StateHolder.Keys; its
 * item is stored back there so that ReadItemMember can read it later. The entry must pass a count
 * check, two lowercase name matches, a bounding box match and a value check, in that order.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when the report call succeeds; score is 1 only when every nested check
        /// passes, else 0.
        /// </summary>
        public static int Validate3(int taskIndex)
        {
            var keys = StateHolder.Keys;

            string firstLabel = (object)keys.Input == null ? null : (string)(dynamic)ReadDynamicMember((object)keys.Input, StringTable.Decode(279759));
            string secondLabel = (object)keys.Input == null ? null : (string)(dynamic)ReadDynamicMember((object)keys.Input, StringTable.Decode(117171));

            var score = 0;
            var answer = "";
            object lowerCorner = null;
            object upperCorner = null;

            // With no input, nothing is reported and the method returns 0.
            if ((dynamic)keys.Input != null)
            {
                // This must run before ReadItemMember, which reads the item back from this shared
                // field.
                keys.ItemValue = ReadDynamicMember((object)keys.Input, StringTable.Decode(279143));
                // The count must equal exactly 1; any other value skips every later check.
                if ((dynamic)ReadDynamicMember(ReadItemMember(), StringTable.Decode(93794)) == 1)
                {
                    // Only the expected text is lowercased, so the called member's result must
                    // already be lowercase to match.
                    if ((dynamic)CallDynamicMember(ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)CallDynamicMember(ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279906).ToLower())
                        {
                            // The two out values come back as objects and are cast below; the cast
                            // throws if either is not a double array.
                            CallDynamicMemberOut(ReadFirstEntry(), StringTable.Decode(279877), ref lowerCorner, ref upperCorner);
                            var lower = (double[])lowerCorner;
                            var upper = (double[])upperCorner;
                            // Each corner needs at least three components, and each may differ by
                            // less than 0.02. The expected extents are 15, 500 and 100, whose
                            // product is 750000.
                            if (Math.Abs(lower[0] - 92.5) < 0.02 && Math.Abs(lower[1] - 830) < 0.02 && Math.Abs(lower[2] - 0) < 0.02 &&
                                Math.Abs(upper[0] - 107.5) < 0.02 && Math.Abs(upper[1] - 1330) < 0.02 && Math.Abs(upper[2] - 100) < 0.02)
                            {
                                // answer holds the truncated first extent component, so it is "107"
                                // only when every bound check above passed and stays empty
                                // otherwise.
                                answer = ((int)upper[0]).ToString();
                                // A tighter tolerance of 0.002 is used here. For example,
                                // 750000.001 passes.
                                if (Math.Abs(DynamicCallSites.ToDouble(ReadFirstEntry()) - 750000) < 0.002)
                                {
                                    score += 1;
                                }
                            }
                        }
                    }
                }
                // The check string is built only from score and answer, so it takes one fixed form when the
                // step passes and another when it fails, letting the report be matched against the
                // score it carries.
                if (ResultReporter.Report(taskIndex, score, (score + score).ToString() + answer + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + score.ToString() + answer.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + answer + score.ToString() + answer + score.ToString() + answer + score.ToString()))
                {
                    return 0x1;
                }
            }
            return 0x0;
        }

        /// <summary>
        /// This returns the named member of the item stored by Validate3.
        /// </summary>
        private static object ReadItemMember()
        {
            return ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774));
        }

        /// <summary>
        /// A new call site is built on each call. It invokes the named member with two out
        /// arguments and writes the results into first and second.
        /// </summary>
        private static void CallDynamicMemberOut(object target, string name, ref object first, ref object second)
        {
            var site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker), new[]
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
            }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
