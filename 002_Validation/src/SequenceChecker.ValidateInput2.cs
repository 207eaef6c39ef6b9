using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateInput2(int questionId)
        {
            string firstText = StateHolder.Keys.Input != null ? (dynamic)ReadMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? (dynamic)ReadMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matches = 0;
            string valueText = "";
            // When the recorded input is null, nothing is reported and the method returns 0.
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = ReadMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The text and number checks run only when the collection holds exactly one entry;
                // zero or several entries leave matches at 0.
                if ((dynamic)ReadMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    object firstEntry = CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                    // The expected text is lowered before the comparison, so it matches only the
                    // lowered form of the entry's text.
                    if ((dynamic)CallMember(ReadMember(firstEntry, StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        // Passes only when the entry's number is within 0.0002 of
                        // 2.92969654959124e+08; the tolerance is absolute, so a value off by 0.001
                        // fails.
                        if (Math.Abs(DynamicCallSites.ToDouble(CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 2.92969654959124e+08) < 0.0002)
                        {
                            // The cast to int truncates toward zero, so a passing value near
                            // 292969654.959 is recorded as 292969654.
                            valueText = ((int)DynamicCallSites.ToDouble(CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0))).ToString();
                            matches++;
                        }
                    }
                }
                // The third argument repeats the match count and the recorded value in a fixed
                // order; changing the order or the repetition changes the string reported for the
                // same result.
                if (ResultReporter.Report(questionId, matches, matches.ToString() + valueText + matches.ToString() + matches.ToString() + matches.ToString() + valueText + matches.ToString() + matches.ToString() + matches.ToString() + valueText.ToString() + matches.ToString() + matches.ToString() + valueText + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + valueText + matches.ToString()))
                    return 1;
            }
            return 0;
        }

        private static object CallMember(object target, string name, object argument)
        {
            var site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }
    }
}
