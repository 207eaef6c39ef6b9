/*
 * Checks one item held in StateHolder.Keys.Input against fixed reference values and reports the
 * outcome through ResultReporter. Every member is reached through dynamic call sites, with member
 * names taken from StringTable.Decode. The item is read from Input into
 * StateHolder.Keys.ItemValue. From there, the first element of one of its collections must pass a
 * chain of nested checks. Passing all of them sets count to 1 and fills code, and both feed the
 * string given to Report.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{

    internal static partial class SequenceChecker
    {

        /// <summary>
        /// Returns 1 only when Input is non-null and Report accepts the result; otherwise returns
        /// 0.
        /// </summary>
        public static int Verify(int taskId)
        {
            // Each call builds a new call site that reads the named member of target, binding with
            // SequenceChecker as the access context.
            Func<object, string, dynamic> getMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            // Like getMember, but invokes the named member with no arguments.
            Func<object, string, dynamic> invoke = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            // Invokes the named member with one argument; the argument is bound by its static type
            // object, not its runtime type.
            Func<object, string, object, dynamic> invokeWith = (target, name, argument) =>
            {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, argument);
            };

            string name = (dynamic)StateHolder.Keys.Input != null ? (string)getMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string label = (dynamic)StateHolder.Keys.Input != null ? (string)getMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            // These stay at 0 and empty unless every nested check below passes.
            int count = 0;
            string code = "";
            object start = null;
            object end = null;

            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // ItemValue is stored in shared state before the checks, so it is overwritten even
                // when a check later fails.
                StateHolder.Keys.ItemValue = getMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The collection member must report exactly 1, so only a single-element collection
                // goes further.
                if (getMember(getMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // Element 0 is reached by invoking the same indexing member with argument 0,
                    // then a member of it and two parameterless calls; the result must equal the
                    // lowercased decoded string.
                    if (invoke(invoke(getMember(invokeWith(getMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279795)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        // The numeric value of element 0 must lie within 0.002 of the reference
                        // value.
                        if (Math.Abs(DynamicCallSites.ToDouble((object)invokeWith(getMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0)) - 1.43281307949924e+08) < 0.002)
                        {
                            start = null;
                            end = null;
                            // The call site passes two out arguments by reference, so the invoked
                            // member fills start and end.
                            CallSite<ValueUpdater<CallSite, object, object, object>> readSite = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
                            readSite.Target(readSite, (object)invokeWith(getMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), ref start, ref end);
                            // The casts require double arrays with at least three entries for the
                            // indexing below.
                            double[] startPoint = (double[])start;
                            double[] endPoint = (double[])end;

                            // Each coordinate must lie within 0.02 of its reference, checked start
                            // first, then end.
                            if (Math.Abs(startPoint[0] - -1120.18294509452) < 0.02)
                            {
                                if (Math.Abs(startPoint[1] - 458.257691806624) < 0.02)
                                {
                                    if (Math.Abs(startPoint[2] - -616.494892468145) < 0.02)
                                    {
                                        if (Math.Abs(endPoint[0] - -258.760616227409) < 0.02 && Math.Abs(endPoint[1] - 1446.37974185983) < 0.02 && Math.Abs(endPoint[2] - 339.804255672238) < 0.02)
                                        {
                                            // The cast truncates toward zero, so an end x near
                                            // -258.76 gives code "-258".
                                            code = ((int)endPoint[0]).ToString();
                                            count++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The first term is an int sum, so count 1 gives "3", and later counts append
                // digits. With count 1 the string is "3-2581-258111-258111-2581-2581-258111", and
                // with count 0 it is thirteen zeros.
                if (ResultReporter.Report(taskId, count, (count + count + count).ToString() +
                    code + count + code + count + count + count +
                    code + count + count + count + code + count +
                    code + count + code + count + count + count))
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
