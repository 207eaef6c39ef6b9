using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class ItemCountCheck
    {
        /// <summary>
        /// Returns 1 only when the scoring call accepts the result; it returns 0 when that call
        /// refuses or when the object checked first is null. The score ends as 0 or 1.
        /// </summary>
        public static int VerifyItemCounts(int itemId)
        {
            string firstValue = StateHolder.Keys.Input != null ? (dynamic)GetLateBoundMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondValue = StateHolder.Keys.Input != null ? (dynamic)GetLateBoundMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            string answer = "";
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // Each later condition is tested only after this one holds, so score stays 0 if any
                // earlier step fails. A null anywhere in the chain makes the binder throw rather
                // than return 0.
                if ((dynamic)GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), 3), StringTable.Decode(93794)) == 4)
                {
                    // Only the expected text is lower-cased, so the value read here must already
                    // be lower-case to match.
                    if ((dynamic)InvokeLateBoundMember(GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), 3), StringTable.Decode(134116)), StringTable.Decode(192349)) == StringTable.Decode(285713).ToLower())
                    {
                        if ((dynamic)GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), 3), StringTable.Decode(93794)) == 10)
                        {
                            // The detail text is read before the final check, so answer can be set even
                            // when score stays 0.
                            answer = (dynamic)InvokeLateBoundMember(GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), 3), StringTable.Decode(93794)), StringTable.Decode(182977));
                            if ((dynamic)GetLateBoundMember(GetLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 10)
                            {
                                score++;
                            }
                        }
                    }
                }

                // The detail text is six times score, then nine more copies of score with answer placed between
                // some of them. For example, score = 1 gives "6" + answer + "1" + answer + "1" + answer + "111" + answer +
                // "11" + answer + "11".
                if (ResultReporter.Report((itemId), (score), ((score + score + score + score + score + score).ToString() + answer + score.ToString() + answer + score.ToString() + answer.ToString() + score.ToString() + score.ToString() + score.ToString() + answer + score.ToString() + score.ToString() + answer + score.ToString() + score.ToString()).ToString()))
                {
                    return 1;
                }
            }

            return 0;
        }

        private static object GetLateBoundMember(object target, string memberName)
        {
            // A new call site is built on every call, so the member name is bound again each time.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(ItemCountCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object InvokeLateBoundMember(object target, string memberName)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, memberName, null, typeof(ItemCountCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object InvokeLateBoundMember(object target, string memberName, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, memberName, null, typeof(ItemCountCheck), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }
    }
}
