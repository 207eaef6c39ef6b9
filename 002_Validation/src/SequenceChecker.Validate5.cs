/*
 * Checks, through late-bound member lookups and calls, whether the input held in StateHolder.Keys
 * matches one expected item, and reports the outcome. Three local helpers build runtime binder
 * call sites for a property read, a call with no arguments and a call with one argument, and
 * firstItem chains them to reach one entry of ItemValue. ItemValue is assigned before firstItem is
 * first called, so that step must stay ahead of the checks. Nested tests raise iResult from 0 to 1
 * only when every one passes, and ResultReporter.Report then receives the task id, the result and
 * a string built from both.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        public static int Validate5(int iTaskId) {
            // Each call creates a new call site, so every lookup binds again, using
            // SequenceChecker as the context for member access.
            Func<object, string, object> getMember = (target, name) => {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object> invokeMember = (target, name) => {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            Func<object, string, object, object> invokeMemberWithArg = (target, name, arg) => {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, arg);
            };
            // This reads ItemValue afresh on each call and passes 0 as the single argument, so it
            // sees the value assigned below.
            Func<object> firstItem = () => invokeMemberWithArg(getMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);

            string sInputName = StateHolder.Keys.Input != null ? (dynamic)getMember((object)StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string sInputText = StateHolder.Keys.Input != null ? (dynamic)getMember((object)StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int iResult = 0;
            string sInfo = ""; 
            double[] ary_X;
            if ((dynamic)StateHolder.Keys.Input != null) {
                // firstItem depends on this assignment.
                StateHolder.Keys.ItemValue = getMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // No further check runs unless this nested member equals 1.
                if ((dynamic)getMember(getMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                    if ((dynamic)invokeMember(getMember(firstItem(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower()) {                        
                        if ((dynamic)invokeMember(getMember(firstItem(), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(284462).ToLower()) {
                            ary_X = (double[])(dynamic)getMember(firstItem(), StringTable.Decode(284032));
                            // Each of the first three values must lie within 0.2 of its target, so
                            // 830.1 passes and 830.3 fails; an array with fewer than three entries
                            // throws here.
                            if ((Math.Abs(ary_X[0] - 830.0) < 0.2)) {
                                if ((Math.Abs(ary_X[1] - 950.0) < 0.2)) {
                                    if ((Math.Abs(ary_X[2] - 0.0) < 0.2)) {
                                        // The cast truncates, so 829.9 gives "829"; sInfo stays
                                        // set even if a later test fails.
                                        sInfo = ((int)ary_X[0]).ToString();
                                        if ((Math.Abs(DynamicCallSites.ToDouble(firstItem()) - 5.56589524863581E+08) < 0.2)) {
                                            // ary_X is reused for a second array, and only its
                                            // third entry is tested.
                                            ary_X = (double[])(dynamic)getMember(firstItem(), StringTable.Decode(280248));
                                            if ((Math.Abs(ary_X[2] - 252.5) < 0.2)) {
                                                iResult = iResult + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // With iResult 1 and sInfo "830", the string is "38301111183011111830183011".
                if (ResultReporter.Report(iTaskId, iResult, (iResult + iResult + iResult).ToString() + sInfo + iResult.ToString() + iResult.ToString() + iResult.ToString() + iResult.ToString() + iResult.ToString() + sInfo.ToString() + iResult.ToString() + iResult.ToString() + iResult.ToString() + iResult.ToString() + iResult.ToString() + sInfo + iResult.ToString() + sInfo + iResult.ToString() + iResult.ToString())) {                    
                    return 1;
                }
            }
            // A null input, or a report that returns false, leads here.
            return 0;
        }
    }
}
