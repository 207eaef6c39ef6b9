using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class ItemCountCheck
    {
        /// <summary>
        /// Returns 1 only when the scoring call accepts the result; it returns 0 when that call
        /// refuses or when the object checked first is null. The pass count d ends as 0 or 1.
        /// </summary>
        public static int VerifyItemCounts(int itemId)
        {
            string firstValue = Validation.StateHolder.Keys.Input != null ? (dynamic)GetLateBoundMember(Validation.StateHolder.Keys.Input, Validation.StringTable.Decode(279759)) : null;
            string secondValue = Validation.StateHolder.Keys.Input != null ? (dynamic)GetLateBoundMember(Validation.StateHolder.Keys.Input, Validation.StringTable.Decode(117171)) : null;
            int d = 0;
            string e = "";
            if ((dynamic)Validation.StateHolder.Keys.Input != null)
            {
                // Each later condition is tested only after this one holds, so d stays 0 if any
                // earlier step fails. A null anywhere in the chain makes the binder throw rather
                // than return 0.
                if ((dynamic)GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(Validation.StateHolder.Keys.ItemValue, Validation.StringTable.Decode(283537)), Validation.StringTable.Decode(228717), 3), Validation.StringTable.Decode(93794)) == 4)
                {
                    // Only the expected text is lower-cased, so the value read here must already
                    // be lower-case to match.
                    if ((dynamic)InvokeLateBoundMember(GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(Validation.StateHolder.Keys.ItemValue, Validation.StringTable.Decode(283537)), Validation.StringTable.Decode(228717), 3), Validation.StringTable.Decode(134116)), Validation.StringTable.Decode(192349)) == Validation.StringTable.Decode(285713).ToLower())
                    {
                        if ((dynamic)GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(Validation.StateHolder.Keys.ItemValue, Validation.StringTable.Decode(283537)), Validation.StringTable.Decode(228717), 3), Validation.StringTable.Decode(93794)) == 10)
                        {
                            // The detail text is read before the final check, so e can be set even
                            // when d stays 0.
                            e = (dynamic)InvokeLateBoundMember(GetLateBoundMember(InvokeLateBoundMember(GetLateBoundMember(Validation.StateHolder.Keys.ItemValue, Validation.StringTable.Decode(283537)), Validation.StringTable.Decode(228717), 3), Validation.StringTable.Decode(93794)), Validation.StringTable.Decode(182977));
                            if ((dynamic)GetLateBoundMember(GetLateBoundMember(Validation.StateHolder.Keys.ItemValue, Validation.StringTable.Decode(279774)), Validation.StringTable.Decode(93794)) == 10)
                            {
                                d++;
                            }
                        }
                    }
                }

                // The detail text is six times d, then nine more copies of d with e placed between
                // some of them. For example, d = 1 gives "6" + e + "1" + e + "1" + e + "111" + e +
                // "11" + e + "11".
                if (Validation.ResultReporter.Report((itemId), (d), ((d + d + d + d + d + d).ToString() + e + d.ToString() + e + d.ToString() + e.ToString() + d.ToString() + d.ToString() + d.ToString() + e + d.ToString() + d.ToString() + e + d.ToString() + d.ToString()).ToString()))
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
