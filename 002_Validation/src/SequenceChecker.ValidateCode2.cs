using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateCode2(int code)
        {
            string firstText = StateHolder.Keys.Input != null ? ReadMemberByName(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? ReadMemberByName(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            string answer = "";
            if (StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = ReadMemberByName(StateHolder.Keys.Input, StringTable.Decode(279143));
                if (ReadMemberByName(ReadMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    if (InvokeMemberByName(ReadMemberByName(InvokeMemberByName(ReadMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if (InvokeMemberByName(ReadMemberByName(InvokeMemberByName(ReadMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(21094).ToLower())
                        {
                            // Either of two reference values is accepted. The 2e-05 tolerance is
                            // far wider than double spacing near 1e8 (about 1.5e-8), so it absorbs
                            // rounding, not real differences.
                            if (Math.Abs(DynamicCallSites.ToDouble((object)InvokeMemberByName(ReadMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0)) - 1.00207429248315e+08) < 2e-05
                                || Math.Abs(DynamicCallSites.ToDouble((object)InvokeMemberByName(ReadMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0)) - 1.00207521065159e+08) < 2e-05)
                            {
                                if (InvokeMemberByName(InvokeMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279917), StringTable.Decode(279940)), StringTable.Decode(182977)) == StringTable.Decode(38012))
                                {
                                    // score only ever moves from 0 to 1, so the score is 0 or 1 and answer
                                    // is "" or "7".
                                    score++;
                                    answer = (score + score + score + score + score + score + score).ToString();
                                }
                            }
                        }
                    }
                }

                // The code string follows from score alone. For score = 1 it is "27177111711111111711";
                // for score = 0 every answer is empty, leaving fifteen "0" characters.
                if (ResultReporter.Report(code, score, string.Concat(new string[]
                {
                    (score + score).ToString(), answer, score.ToString(), answer, answer,
                    score.ToString(), score.ToString(), score.ToString(), answer.ToString(),
                    score.ToString(), score.ToString(), score.ToString(), score.ToString(),
                    score.ToString(), score.ToString(), score.ToString(), score.ToString(),
                    answer, score.ToString(), score.ToString()
                }).ToString()))
                {
                    // Returns 1 only when the input is non-null and the reporter accepts the
                    // result. A score of 0 is still reported.
                    return 1;
                }
            }
            // Reached when the input is null or the reporter returns false.
            return 0;
        }

        /// <summary>
        /// Late-bound property read. The member is resolved at run time against the target's actual
        /// type, and a missing member surfaces as a RuntimeBinderException. A new call site is
        /// built on every call.
        /// </summary>
        private static dynamic ReadMemberByName(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Late-bound call of a parameterless method by name.
        /// </summary>
        private static dynamic InvokeMemberByName(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The argument is bound by its static type T. With T = object, as in ValidateCode2,
        /// overloads are chosen as if the argument were an object, not by its runtime type.
        /// </summary>
        private static dynamic InvokeMemberByName<T>(object target, string name, T argument)
        {
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(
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
