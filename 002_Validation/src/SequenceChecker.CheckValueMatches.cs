/*
 * Checks one input object held in shared static state against a fixed set of expected values and
 * reports the result under the given index. Three helper delegates make late-bound member reads
 * and method calls through the C# runtime binder, and a fourth re-fetches the first entry of the
 * item's collection each time it is needed. Step by step, the checks run as nested conditions, and
 * only when every one passes does the match count become 1. The count and a string built from it
 * go to ResultReporter, whose answer decides whether 1 or 0 is returned.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int CheckValueMatches(int index)
        {
            // Each call creates a fresh call site, so binding is redone on every use rather than
            // cached.
            Func<object, string, object> getMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object> invoke = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object, object> invokeWithArgument = (target, name, argument) =>
            {
                // The second argument keeps its compile-time type, so the int 0 passed by
                // getFirstEntry binds as an int.
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, argument);
            };
            // This reads from StateHolder.Keys.ItemValue, so it only works after that field is
            // assigned below.
            Func<object> getFirstEntry = () => invokeWithArgument(getMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);

            // The null test avoids a runtime binder exception when reading a member off a null
            // input.
            string firstText = (object)StateHolder.Keys.Input == null ? null : (string)(dynamic)getMember((object)StateHolder.Keys.Input, StringTable.Decode(279759));
            string secondText = (object)StateHolder.Keys.Input == null ? null : (string)(dynamic)getMember((object)StateHolder.Keys.Input, StringTable.Decode(117171));
            int matchCount = 0;
            string valueText = "";
            object firstResult = null;
            object secondResult = null;
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // Writing to shared static state makes this value visible to any other code
                // reading StateHolder.Keys.ItemValue.
                StateHolder.Keys.ItemValue = getMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // The item's collection must report exactly 1; any other count skips all checks
                // and leaves matchCount at 0.
                if ((dynamic)getMember(getMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // Dynamic equality on two strings is ordinal, so only the expected side is
                    // lowercased and case must match exactly.
                    if ((dynamic)invoke(getMember(getFirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)invoke(getMember(getFirstEntry(), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(280084).ToLower())
                        {
                            if (Math.Abs(DynamicCallSites.ToDouble(getFirstEntry()) - 2.72359622660359e9) < 0.002)
                            {
                                // ResultDiscarded drops the method's return value; the two out
                                // arguments are the only outputs.
                                CallSite<ValueUpdater<CallSite, object, object, object>> outSite = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
                                // The ValueUpdater delegate passes both fields by ref, so the
                                // bound method's out values land in them.
                                outSite.Target(outSite, getFirstEntry(), ref firstResult, ref secondResult);
                                // These casts throw if the outputs are not double arrays, and the
                                // indexing below throws if either has fewer than three elements.
                                double[] lower = (double[])firstResult;
                                double[] upper = (double[])secondResult;
                                // Each coordinate gets a 0.02 tolerance, looser than the 0.002
                                // used above.
                                if (Math.Abs(lower[0] - -919.915549382347) < 0.02)
                                {
                                    if (Math.Abs(lower[1] - 265.236585029688) < 0.02)
                                    {
                                        if (Math.Abs(lower[2] - -1269.50577000276) < 0.02)
                                        {
                                            if (Math.Abs(upper[0] - 2405.14085939118) < 0.02)
                                            {
                                                if (Math.Abs(upper[1] - 2804.24812503521) < 0.02)
                                                {
                                                    if (Math.Abs(upper[2] - 1269.50577000276) < 0.02)
                                                    {
                                                        // The cast truncates toward zero, so any accepted
                                                        // upper[0] (2405.12 to 2405.16) gives the text "2405".
                                                        valueText = ((int)upper[0]).ToString();
                                                        matchCount++;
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
                // matchCount is only 0 or 1. On failure, valueText is empty and the string is
                // thirteen zeros; on success, it interleaves "2405" with ones and starts with "4".
                if (ResultReporter.Report(index, matchCount, (matchCount + matchCount + matchCount + matchCount).ToString() + valueText + matchCount.ToString() + valueText + matchCount.ToString() + matchCount.ToString() + valueText.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + valueText + matchCount.ToString() + matchCount.ToString() + valueText + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString()))
                {
                    return 1;
                }
            }
            // A null input reaches here without calling ResultReporter.
            return 0;
        }
    }
}
