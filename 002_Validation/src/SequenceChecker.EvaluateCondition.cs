using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int EvaluateCondition(int checkId)
        {
            string firstValue = StateHolder.Keys.Input != null ? NamedDynamic.Get(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondValue = StateHolder.Keys.Input != null ? NamedDynamic.Get(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matchCount = 0;
            string valueText = "";
            if (StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = NamedDynamic.Get(StateHolder.Keys.Input, StringTable.Decode(279143));
                if (NamedDynamic.Get(NamedDynamic.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // Fetches element 0 of the collection whose count was just checked to be
                    // exactly 1, so index 0 is the only item.
                    dynamic firstItem = NamedDynamic.Invoke(NamedDynamic.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
                    // Compares the item's name member after a call on it against a lower-cased
                    // expected string, so the expected side is always lower case.
                    if (NamedDynamic.Invoke(NamedDynamic.Get(firstItem, StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(280265).ToLower())
                    {
                        // Allows a tolerance of 0.2 around 3381319.02518948, so any value from
                        // about 3381318.83 to 3381319.22 passes.
                        if (Math.Abs(DynamicCallSites.ToDouble(NamedDynamic.Invoke(NamedDynamic.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0)) - 3381319.02518948) < 0.2)
                        {
                            // Truncates toward zero: 3381319.02518948 becomes "3381319". Stays
                            // empty when an earlier check fails.
                            valueText = ((int)DynamicCallSites.ToDouble(NamedDynamic.Invoke(NamedDynamic.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0))).ToString();
                            // Spaces are stripped from the label before the substring search, so
                            // the keyword matches even if the label spaces it out.
                            if (MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(GetLabel(1), ' '.ToString(), "", 1, -1, 1), StringTable.Decode(284332), 1) > 0)
                            {
                                matchCount++;
                            }
                            // The second keyword is tried only when the first did not match, so
                            // matchCount never exceeds 1.
                            if (matchCount <= 0)
                            {
                                if (MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(GetLabel(1), ' '.ToString(), "", 1, -1, 1), StringTable.Decode(283406), 1) > 0)
                                {
                                    matchCount++;
                                }
                            }
                        }
                    }
                }
                // The summary interleaves matchCount and valueText in a fixed order, so reordering
                // the terms changes the code passed to the reporter.
                string summary = matchCount.ToString() + valueText + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + valueText.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + valueText + matchCount.ToString() + matchCount.ToString();
                // Returns 1 only when the reporter accepts the result; a null input skips
                // reporting and returns 0.
                if (ResultReporter.Report(checkId, matchCount, summary.ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static class NamedDynamic
        {
            public static dynamic Get(object target, string name)
            {
                var site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static dynamic Invoke(object target, string name)
            {
                var site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static dynamic Invoke(object target, string name, object argument)
            {
                var site = CallSite<Func<CallSite, object, object, object>>.Create(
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
}
