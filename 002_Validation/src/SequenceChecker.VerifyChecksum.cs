using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int VerifyChecksum(int taskId)
        {
            string firstProperty = StateHolder.Keys.Input == null ? null : (string)(dynamic)ReadLateBoundMember(StateHolder.Keys.Input, StringTable.Decode(279759));
            string secondProperty = StateHolder.Keys.Input == null ? null : (string)(dynamic)ReadLateBoundMember(StateHolder.Keys.Input, StringTable.Decode(117171));
            // The score is all or nothing: it becomes 1 only if every nested check below passes,
            // and otherwise stays 0.
            int correctCount = 0;
            string text = "";

            dynamic input = StateHolder.Keys.Input;
            // When no input document is open, nothing is reported and the method returns 0.
            if (input != null)
            {
                StateHolder.Keys.ItemValue = ReadLateBoundMember(StateHolder.Keys.Input, StringTable.Decode(279143));

                // The count must be exactly 1. Any other count, including 0, skips all later
                // checks but still reports.
                if ((dynamic)ReadLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    dynamic itemCount = ReadLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794));
                    // Inside this branch the count is 1, so the member is called on 4, and its
                    // result is placed in the report string.
                    text = (string)(dynamic)CallLateBoundMember((object)(itemCount * 4), StringTable.Decode(182977));

                    object firstItem = CallLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                    object firstLabel = CallLateBoundMember(ReadLateBoundMember(firstItem, StringTable.Decode(279795)), StringTable.Decode(192349));
                    // Only the right side is lowercased, so the label must already equal that
                    // lowercase form to pass. The comparison is case-sensitive.
                    if ((dynamic)firstLabel == StringTable.Decode(279816).ToLower())
                    {
                        object secondItem = CallLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                        object secondLabel = CallLateBoundMember(ReadLateBoundMember(secondItem, StringTable.Decode(279839)), StringTable.Decode(192349));
                        if ((dynamic)secondLabel == StringTable.Decode(280095).ToLower())
                        {
                            object thirdItem = CallLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                            // An absolute tolerance of 0.2 absorbs floating-point rounding in the
                            // stored value.
                            if (Math.Abs(DynamicCallSites.ToDouble(thirdItem) - 6.53333333333334e+08) < 0.2)
                            {
                                if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(279963), 1) > 0)
                                {
                                    object fourthItem = CallLateBoundMember(ReadLateBoundMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                                    // This requires an exact match with 241, with no tolerance.
                                    if ((dynamic)ReadLateBoundMember(ReadLateBoundMember(fourthItem, StringTable.Decode(283586)), StringTable.Decode(283565)) == 241)
                                    {
                                        correctCount++;
                                    }
                                }
                            }
                        }
                    }
                }

                // The report string begins with twice the score ("0" or "2") and mixes the score
                // with the text from the count call. Its layout must stay as the reporter expects
                // it.
                if (ResultReporter.Report(taskId, correctCount, string.Concat(new string[]
                {
                    (correctCount + correctCount).ToString(), text, correctCount.ToString(), correctCount.ToString(), text,
                    correctCount.ToString(), text, correctCount.ToString(), text.ToString(), correctCount.ToString(),
                    correctCount.ToString(), correctCount.ToString(), correctCount.ToString(), correctCount.ToString(),
                    correctCount.ToString(), text, correctCount.ToString(), correctCount.ToString(), text
                })))
                {
                    // The method returns 1 only when the reporter accepts the result, not merely
                    // when the answer was correct.
                    return 1;
                }
            }
            return 0;
        }

        private static object ReadLateBoundMember(object target, string name)
        {
            // A new call site is built on every call, so nothing is cached between lookups.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object CallLateBoundMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object CallLateBoundMember(object target, string name, object argument)
        {
            // The argument is bound by its declared type, object, rather than its runtime type.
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
