/*
 * Grades one task by walking a dynamically typed input record through C# runtime binder call
 * sites. It checks a count, two strings against lowercased expected text, and several coordinates,
 * each within 0.2 of a target. The nested checks all read StateHolder.Keys.ItemValue, which is set
 * first. The score and a built detail string then go to ResultReporter.Report, whose boolean
 * decides the return value. Three helpers build a new call site on each use, for a member read, a
 * zero-argument call or a one-argument call.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Grades one task and returns 1 only when an input record exists and the reporter accepts
        /// the result, otherwise 0. The score is 0 or 1 and rises only when every nested check
        /// passes.
        /// </summary>
        public static int RunScreenCheck(int checkId)
        {
            // firstText and secondText are read here only when an input record exists, so a
            // missing member on a present input still fails at the binder.
            string firstText = StateHolder.Keys.Input != null ? (dynamic)BindGetMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? (dynamic)BindGetMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            // answer stays empty unless the coordinate checks pass. In the detail string the first
            // three score terms add as integers before answer turns the rest into text, so score 1
            // with answer "250" begins "3250".
            string answer = "";
            double[] point = null;
            // The null check guards every binder call below, so a missing input returns 0 without
            // reporting.
            dynamic input = StateHolder.Keys.Input;
            if (input != null)
            {
                Record keys = StateHolder.Keys;
                // This writes into the shared record, and the value stays there after the method
                // returns. Every later lookup reads it back, so it must come first.
                keys.ItemValue = BindGetMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                if ((dynamic)BindGetMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // The expected text is lowered before a dynamic ==, so the value read must
                    // already match that lowercase form.
                    if ((dynamic)BindInvokeMember(BindGetMember(BindInvokeMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)BindInvokeMember(BindGetMember(BindInvokeMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(284445).ToLower())
                        {
                            // The cast throws if the member holds another type, and the array
                            // needs at least three elements for the index reads.
                            point = (double[])(dynamic)BindGetMember(BindInvokeMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284032));
                            // The bound is strict: 250.15 passes, but a difference of exactly 0.2
                            // fails.
                            if (System.Math.Abs(point[0] - 250d) < 0.2)
                            {
                                if (System.Math.Abs(point[1] - 720d) < 0.2
                                        && System.Math.Abs(point[2] - 0d) < 0.2)
                                {
                                    // answer keeps the integer part of the first coordinate, for
                                    // example 250.1 becomes "250", and it is set even when the
                                    // later checks fail.
                                    answer = ((int)(point[0])).ToString();
                                    // The tolerance is absolute, so even at this magnitude the
                                    // value must lie within 0.2 of the constant.
                                    if (System.Math.Abs(DynamicCallSites.ToDouble(BindInvokeMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 6.50623838558446e+09) < 0.2)
                                    {
                                        // point is replaced by a second array, and only its third
                                        // element is checked.
                                        point = (double[])(dynamic)BindGetMember(BindInvokeMember(BindGetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(280248));
                                        if (System.Math.Abs(point[2] - 475d) < 0.2)
                                        {
                                            // This is the only increment, so score is never above
                                            // 1.
                                            score = (score + 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The detail string mixes score and answer in a fixed order, and the reporter receives it
                // with the score.
                if (ResultReporter.Report(checkId, score, (score + score + score + answer + score + score + score + score + answer + answer + score + answer + score + score + score + score + score + answer + score + score).ToString()))
                {
                    // A true result from Report returns 1 even when score is 0.
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Resolves the named member on the target's runtime type, with SequenceChecker as the
        /// access context. The binder throws if no such member exists.
        /// </summary>
        private static object BindGetMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object BindInvokeMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The argument is bound by the delegate's static type object, not by its runtime type.
        /// </summary>
        private static object BindInvokeMember(object target, string name, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }
    }
}
