/*
 * Verify17 reads an input object from StateHolder.Keys, follows its members by late-bound lookups,
 * and checks that one nested item has an expected kind, a scalar value and two three-element
 * arrays within fixed tolerances. Every member name comes from StringTable.Decode, and every
 * access or call goes through LateBinding, which builds a fresh runtime-binder call site each
 * time. A full match raises the score to 1. The score and a text built from it then go to
 * ResultReporter.Report with the task id, and the method returns 1 only when that report returns
 * true.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 0 when the input is null or when the report returns false, so a zero score can
        /// still return 1 if the report accepts it.
        /// </summary>
        public static int Verify17(int taskId)
        {
            object input = StateHolder.Keys.Input;
            // Both texts are read from the input only when the input is present; otherwise they
            // stay null.
            string firstText = input == null ? null : (dynamic)LateBinding.Get(input, StringTable.Decode(279759));
            string secondText = input == null ? null : (dynamic)LateBinding.Get(input, StringTable.Decode(117171));
            int score = 0;
            string valueText = "";
            object firstOut = null;
            object secondOut = null;
            if ((dynamic)input != null)
            {
                Record record = StateHolder.Keys;
                // The looked-up member is stored on the shared Keys record and then read back from
                // it, so the record keeps the value after this method returns.
                record.ItemValue = LateBinding.Get(input, StringTable.Decode(279143));
                object itemValue = record.ItemValue;
                // The checks run only when this nested member equals 1; otherwise the score stays
                // 0 and the report below still runs.
                if ((dynamic)LateBinding.Get(LateBinding.Get(itemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    object kindValue = LateBinding.Get(LateBinding.Invoke(LateBinding.Get(itemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795));
                    // The decoded text is lowered before comparing, but the call's own result is
                    // compared as returned, so the match is case-sensitive on that side.
                    if ((dynamic)LateBinding.Invoke(kindValue, StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        object scaledItem = LateBinding.Invoke(LateBinding.Get(itemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                        // The element at index 0 must convert to within 0.002 of the constant.
                        if (Math.Abs(DynamicCallSites.ToDouble(scaledItem) - 788227254.30056) < 0.002)
                        {
                            object pointItem = LateBinding.Invoke(LateBinding.Get(itemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                            // The call fills both out slots; the casts below throw if either
                            // result is not a double array.
                            LateBinding.InvokeWithOut(pointItem, StringTable.Decode(279877), ref firstOut, ref secondOut);
                            double[] origin = (double[])firstOut;
                            double[] vector = (double[])secondOut;
                            // Each component must lie within 0.02 of its target, and the third
                            // origin component must lie near zero.
                            if (Math.Abs(origin[0] + 540.333384379757) < 0.02 && Math.Abs(origin[1] - 187.733630052604) < 0.02 && Math.Abs(origin[2] - 0.0) < 0.02 && Math.Abs(vector[0] - 584.591686206416) < 0.02 && Math.Abs(vector[1] - 1282.91547545989) < 0.02)
                            {
                                if (Math.Abs(vector[2] - 639.796139897923) < 0.02)
                                {
                                    // The cast truncates, so a first component of about 584.59
                                    // gives the text "584".
                                    valueText = ((int)vector[0]).ToString();
                                    score++;
                                }
                            }
                        }
                    }
                }
                // int plus string concatenates, producing fourteen score digits and seven copies
                // of valueText. On failure this is fourteen "0" characters; on success it starts
                // "15841584".
                if (ResultReporter.Report(taskId, score,
                    (score + valueText + score + valueText + score + score + valueText + score + score + valueText + score + score + score + valueText + valueText + score + score + valueText + score + score + score).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Each helper binds with SequenceChecker as the context type, so member accessibility is
        /// judged from that class.
        /// </summary>
        internal static class LateBinding
        {
            internal delegate void OutInvoker(CallSite site, object target, ref object first, ref object second);

            public static object Get(object target, string name)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static object Invoke(object target, string name)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            /// <summary>
            /// UseCompileTimeType makes the binder treat the argument as its declared type, object,
            /// rather than its runtime type.
            /// </summary>
            public static object Invoke(object target, string name, object argument)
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

            public static void InvokeWithOut(object target, string name, ref object first, ref object second)
            {
                // A custom delegate is needed because Func cannot carry ref parameters. The IsOut
                // flags bind both slots as out arguments, and ResultDiscarded lets the binder
                // ignore any return value.
                CallSite<OutInvoker> site = CallSite<OutInvoker>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                        }));
                site.Target(site, target, ref first, ref second);
            }
        }
    }
}
