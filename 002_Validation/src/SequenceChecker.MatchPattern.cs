using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        private static readonly ConcurrentDictionary<int, CallSite<Func<CallSite, object, object>>> memberSites =
            new ConcurrentDictionary<int, CallSite<Func<CallSite, object, object>>>();

        private static readonly ConcurrentDictionary<int, CallSite<Func<CallSite, object, object, object>>> invokeArgSites =
            new ConcurrentDictionary<int, CallSite<Func<CallSite, object, object, object>>>();

        private static readonly ConcurrentDictionary<int, CallSite<Func<CallSite, object, object>>> invokeSites =
            new ConcurrentDictionary<int, CallSite<Func<CallSite, object, object>>>();

        private static readonly ConcurrentDictionary<int, CallSite<Func<CallSite, Type, object, object>>> staticSites =
            new ConcurrentDictionary<int, CallSite<Func<CallSite, Type, object, object>>>();

        public static int MatchPattern(int step)
        {
            string first = StateHolder.Keys.Input != null ? (dynamic)GetMember(StateHolder.Keys.Input, 279759) : null;
            string second = StateHolder.Keys.Input != null ? (dynamic)GetMember(StateHolder.Keys.Input, 117171) : null;
            int count = 0;
            string text = "";
            double[] position = null;
            // With no input, nothing is reported and 0 is returned.
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // FirstEntry and Deviation read ItemValue from this shared record, so it must be
                // assigned before them.
                StateHolder.Keys.ItemValue = GetMember(StateHolder.Keys.Input, 279143);
                // The step goes on only when this nested value equals exactly 1. Otherwise count
                // stays 0 but the result is still reported.
                if ((dynamic)GetMember(GetMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
                {
                    position = (double[])(dynamic)GetMember(FirstEntry(), 284032);
                    // The position must be within 0.2 of (280, 580), checked strictly. Index 0 is
                    // compared before index 1, so the array needs at least two elements.
                    if (Math.Abs(position[0] - 280d) < 0.2)
                    {
                        if (Math.Abs(position[1] - 580d) < 0.2)
                        {
                            // Each deviation must be strictly under 0.02 of its target (100 and
                            // 50). Both must hold before the third value is checked.
                            dynamic aligned = (dynamic)Deviation(182994, 100) < 0.02 && (dynamic)Deviation(284049, 50) < 0.02;
                            if (aligned)
                            {
                                if ((dynamic)Deviation(284070, 20) < 0.02)
                                {
                                    // Text is set only after all position and value checks pass.
                                    // Otherwise it stays empty in the check string.
                                    text = ((int)(dynamic)GetMember(FirstEntry(), 284070)).ToString();
                                    // The member result is compared with lowercased accepted
                                    // answers, so it matches only if it is already in lower case.
                                    // Either of the two answers counts.
                                    dynamic matched = (dynamic)InvokeMember(GetMember(FirstEntry(), 279795), 192349) == StringTable.Decode(284089).ToLower();
                                    if (matched || (dynamic)InvokeMember(GetMember(FirstEntry(), 279795), 192349) == StringTable.Decode(284108).ToLower())
                                    {
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The first three counts are added as integers before the string begins, so count
                // 1 and text "20" give "3"+"20"+"1111"+"2020"+"11111"+"202020"+"11". A failed step
                // gives twelve zeros. Any change to this order changes the check string.
                if (ResultReporter.Report(step, count, (count + count + count + text + count + count + count + count + text + text.ToString() + count + count + count + count + count + text + text + text + count + count).ToString()))
                {
                    // Returns 1 when the reporter accepts the result, even if count is 0.
                    return 1;
                }
            }
            return 0;
        }

        private static object FirstEntry()
        {
            // Always reads the element at index 0.
            return InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, 0);
        }

        private static object Deviation(int nameId, int amount)
        {
            // The target amount is subtracted first, and the difference goes to the Math member
            // resolved by name.
            object distance = (dynamic)GetMember(FirstEntry(), nameId) - amount;
            return InvokeStatic(typeof(Math), 192245, distance);
        }
    }
}
