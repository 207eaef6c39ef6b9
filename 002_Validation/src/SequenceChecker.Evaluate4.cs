#pragma warning disable
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Grades one task through late binding, so member names resolve only at run time and a
        /// missing member throws RuntimeBinderException. Returns 1 only when the input is non-null
        /// and the reporter accepts; otherwise 0.
        /// </summary>
        public static int Evaluate4(int taskIndex)
        {
            int matches = 0;
            string formatted = "";

            if ((dynamic)(object)StateHolder.Keys.Input != null)
            {
                // These two reads run after the null check, so a null input returns 0.
                string sourceText = (dynamic)Evaluate4Binder.GetMember((object)StateHolder.Keys.Input, StringTable.Decode(279759));
                string sourceName = (dynamic)Evaluate4Binder.GetMember((object)StateHolder.Keys.Input, StringTable.Decode(117171));
                StateHolder.Keys.ItemValue = Evaluate4Binder.GetMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));

                // A delegate rather than a cached value, so every use re-reads the member from
                // ItemValue.
                Func<object> items = () => Evaluate4Binder.GetMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774));

                // The collection must hold exactly two entries; any other count leaves matches at
                // 0 but still reports.
                if ((dynamic)Evaluate4Binder.GetMember(items(), StringTable.Decode(93794)) == 2)
                {
                    // Built from the count doubled, which is always 4 inside this branch.
                    formatted = (dynamic)Evaluate4Binder.InvokeMember(
                        (object)((dynamic)Evaluate4Binder.GetMember(items(), StringTable.Decode(93794)) * 2),
                        StringTable.Decode(182977));

                    // The argument 1 is passed with its compile-time type, int, for the third
                    // binder argument. The expected side is lower-cased, so the left side must
                    // already be lower-case to match.
                    if ((dynamic)Evaluate4Binder.InvokeMember(
                            Evaluate4Binder.GetMember(
                                Evaluate4Binder.InvokeMember(items(), StringTable.Decode(228717), 1),
                                StringTable.Decode(279795)),
                            StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)Evaluate4Binder.InvokeMember(
                                Evaluate4Binder.GetMember(
                                    Evaluate4Binder.InvokeMember(items(), StringTable.Decode(228717), 1),
                                    StringTable.Decode(279839)),
                                StringTable.Decode(192349)) == StringTable.Decode(284487).ToLower())
                        {
                            // Tolerance of 0.002 absorbs floating-point rounding around the target
                            // value.
                            if (Math.Abs(DynamicCallSites.ToDouble(Evaluate4Binder.InvokeMember(items(), StringTable.Decode(228717), 1)) - 4.38234822519147e+06) < 0.002)
                            {
                                matches++;
                            }
                        }
                    }
                }

                // The summary repeats matches and formatted; formatted stays empty when the count
                // check fails.
                if (ResultReporter.Report(taskIndex, matches, string.Concat(new string[]
                    {
                        matches.ToString(), formatted, matches.ToString(), matches.ToString(), matches.ToString(),
                        matches.ToString(), formatted, matches.ToString(), matches.ToString(), formatted.ToString(),
                        matches.ToString(), matches.ToString(), matches.ToString(), formatted, matches.ToString(),
                        matches.ToString(), formatted, matches.ToString(), formatted, formatted
                    }).ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static class Evaluate4Binder
        {
            private static readonly CSharpArgumentInfo[] TargetOnly =
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
            };

            private static readonly CSharpArgumentInfo[] TargetAndArgument =
            {
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
            };

            public static object GetMember(object target, string name)
            {
                // A fresh call site is created per call, so no binding cache is kept between
                // calls.
                var site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), TargetOnly));
                return site.Target(site, target);
            }

            public static object InvokeMember(object target, string name)
            {
                var site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), TargetOnly));
                return site.Target(site, target);
            }

            public static object InvokeMember(object target, string name, object argument)
            {
                var site = CallSite<Func<CallSite, object, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), TargetAndArgument));
                return site.Target(site, target, argument);
            }
        }
    }
}
