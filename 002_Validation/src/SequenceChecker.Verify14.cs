/*
 * Checks whether a shared input object holds one nested element whose lowercased text member
 * matches an expected value and whose third number lies within 0.02 of a fixed target, then
 * reports the result. Every member name is decoded from StringTable and resolved at runtime
 * through ReadMember14 and CallMember14. Verify14 returns 1 only when ResultReporter.Report
 * accepts the outcome.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int Verify14(int questionId)
        {
            string firstText = StateHolder.Keys.Input != null ? (dynamic)ReadMember14(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? (dynamic)ReadMember14(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matches = 0;
            string matchedValue = "";
            double[] values = null;
            // With no input, nothing is reported and the result is 0.
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = ReadMember14(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The element is examined only when this member of the nested collection equals
                // exactly 1.
                if ((dynamic)ReadMember14(ReadMember14(StateHolder.Keys.ItemValue, StringTable.Decode(283935)), StringTable.Decode(93794)) == 1)
                {
                    if ((dynamic)CallMember14(ReadMember14(CallMember14(ReadMember14(StateHolder.Keys.ItemValue, StringTable.Decode(283935)), StringTable.Decode(228717), 0), StringTable.Decode(134116)), StringTable.Decode(192349)) == StringTable.Decode(284016).ToLower())
                    {
                        // The cast requires the member to be a double[]. Indexing element 2 then
                        // needs at least three entries, or an IndexOutOfRangeException is thrown.
                        values = (double[])(dynamic)ReadMember14(CallMember14(ReadMember14(StateHolder.Keys.ItemValue, StringTable.Decode(283935)), StringTable.Decode(228717), 0), StringTable.Decode(283987));
                        // For example, 442.23 passes because the difference is about 0.0016, while
                        // 442.25 fails at about 0.0217.
                        if (Math.Abs(values[2] - 442.228352847301) < 0.02)
                        {
                            // The int cast truncates, so every accepted value gives "442".
                            matchedValue = ((int)values[2]).ToString();
                            matches++;
                        }
                    }
                }
                // With one match the string is "5442111442114421111111". With none, matchedValue
                // stays empty and the string is thirteen zeros.
                if (ResultReporter.Report(questionId, matches, string.Concat(new string[]
                {
                    (matches + matches + matches + matches + matches).ToString(),
                    matchedValue,
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matchedValue.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matchedValue,
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString(),
                    matches.ToString()
                }).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static object ReadMember14(object target, string name)
        {
            // A new call site is built on each call. Member lookup uses SequenceChecker's
            // accessibility and fails at runtime if the name is absent.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object CallMember14(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object CallMember14(object target, string name, object argument)
        {
            // The argument is bound by its compile-time type, object, rather than its runtime
            // type.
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
