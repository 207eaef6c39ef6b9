/*
 * Scores one validation step by reading members of a shared input object through dynamic binding
 * and comparing them against decoded strings and fixed numeric targets. Each check gates the next,
 * so score becomes 1 only when every comparison passes. A marker taken from a matched coordinate
 * is folded into the string handed to ResultReporter. InvokeWithOut handles the one call that
 * returns two values through out parameters.
 */
namespace Validation
{
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Matches the call-site target shape the runtime binder expects: the site, the receiver,
        /// then the two out slots in the order InvokeWithOut passes them.
        /// </summary>
        private delegate void OutInvoker(CallSite site, object target, out object first, out object second);

        public static int Verify9(int index)
        {
            // These lookups run before the null check on the input, so each is skipped when the
            // input is null.
            string firstText = StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            string marker = "";
            object firstResult = null;
            object secondResult = null;
            if (StateHolder.Keys.Input != null)
            {
                // Stored on the shared StateHolder, so the value outlives this call.
                StateHolder.Keys.ItemValue = GetMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The nested value must equal exactly 1 for any scoring to happen; otherwise score
                // stays 0 and marker stays empty.
                if (GetMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // The expected text is lowercased, so the invoked result must already be
                    // lowercase to match.
                    if (InvokeMember(GetMember(InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if (InvokeMember(GetMember(InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(279858).ToLower())
                        {
                            InvokeWithOut(InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279877), out firstResult, out secondResult);
                            // These casts throw if the out values are not double arrays, and each
                            // array needs at least three elements.
                            double[] firstCoordinates = (double[])firstResult;
                            double[] secondCoordinates = (double[])secondResult;
                            // Each component must lie within 0.02 of its target; the third target
                            // is effectively zero.
                            if (Math.Abs(firstCoordinates[0] - -309.542954714329) < 0.02 && Math.Abs(firstCoordinates[1] - 276.731098060992) < 0.02 && Math.Abs(firstCoordinates[2] - -2.8421709430404E-14) < 0.02)
                            {
                                // Truncates toward zero, so 276.73 becomes "276".
                                marker = ((int)firstCoordinates[1]).ToString();
                                if (Math.Abs(secondCoordinates[0] - 369.688110173976) < 0.02 && Math.Abs(secondCoordinates[1] - 865.961664040324) < 0.02 && Math.Abs(secondCoordinates[2] - 500) < 0.02)
                                {
                                    // This final comparison uses a tighter tolerance of 0.002.
                                    if (Math.Abs(DynamicCallSites.ToDouble(InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 72580741.9434603) < 0.002)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The leading score + score is integer addition done before concatenation, so with
                // score 1 and marker "276" the text starts "2276". A score of 0 is still reported.
                if (ResultReporter.Report(index, score, ((score + score) + marker + score + score + score + score + marker + score + marker + score + score + score + score + score + marker + score + marker + score + score).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static void InvokeWithOut(object target, string name, out object first, out object second)
        {
            // A new call site is built on every call; the receiver is bound by its runtime type,
            // both out arguments by their compile-time object type, and any return value is
            // discarded.
            CallSite<OutInvoker> site = CallSite<OutInvoker>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            site.Target(site, target, out first, out second);
        }
    }
}
