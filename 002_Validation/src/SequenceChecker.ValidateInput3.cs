using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateInput3(int number)
        {
            string d = StateHolder.Keys.Input != null ? (string)GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string ex = StateHolder.Keys.Input != null ? (string)GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;

            int e = 0, k = 0;
            string q = "";
            double[] s = null;

            // When Input is null nothing is reported and 0 is returned; d and ex are read from
            // Input only when it is set.
            if (StateHolder.Keys.Input != null)
            {
                Record record = StateHolder.Keys;
                record.ItemValue = GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(279143));

                // Only proceeds when the collection's count equals exactly 3; any other count
                // leaves k at 0 and q empty, though a report is still made.
                if ((dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 3)
                {
                    // q holds the count converted by the invoked member, and is repeated several
                    // times in the summary string below.
                    q = (string)InvokeNamedMember(GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)), StringTable.Decode(182977));

                    // Characters 1 to 4 of the lowercased value d (Mid is 1-based) select between
                    // the two grading branches; the branches differ in which end points are
                    // accepted and in how the object type is checked.
                    if (MaintenanceRunner.Mid(d.ToLower(), 1, 4) == StringTable.Decode(284200) ||
                        MaintenanceRunner.Mid(d.ToLower(), 1, 4) == StringTable.Decode(281292))
                    {
                        e = 0;
                        // Loop bound is count - 1 inclusive, so every index from 0 to count - 1 is
                        // visited; with the count fixed at 3 that is indices 0, 1 and 2.
                        while (e <= (dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) - 1)
                        {
                            // The name comparison lowercases only the expected side, so the
                            // invoked member on the candidate's name must already yield lowercase
                            // text for a match.
                            if ((dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower() ||
                                (dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284240).ToLower())
                            {
                                // s must hold at least 111 values, since indices 0-2 and 108-110
                                // are read; a shorter array throws IndexOutOfRangeException.
                                s = (double[])GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(283347));

                                // Start point check: each coordinate must be within 0.2 of the
                                // expected value, for example s[0] in the open range 131.805 to
                                // 132.205.
                                if (Math.Abs(s[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(s[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(s[2] - 44.6292528963747) < 0.2)
                                {
                                    // Accepts three end points differing in y (209.21 or 134.21)
                                    // and in the sign of z; s[108] must always be near 160.30.
                                    if ((Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - -60.9646932083681) < 0.2))
                                    {
                                        // Type code 56 is required here; the other branch instead
                                        // checks two members for 9 and 7.
                                        if (DynamicCallSites.ToInt(GetEntryAt(record.ItemValue, e)) == 56)
                                        {
                                            // Spaces are removed from label 1 before searching, so
                                            // label text matches regardless of spacing; InStr
                                            // returns a 1-based position, so > 0 means found.
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                // k can grow once per matching object, and a single
                                                // object whose start point matches both sign
                                                // variants is impossible because s[2] cannot be near
                                                // +44.63 and -44.63 at once.
                                                k = k + 1;
                                            }
                                        }
                                    }
                                }

                                // Mirror of the block above with the start z sign flipped, so both
                                // orientations score.
                                if (Math.Abs(s[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(s[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(s[2] - -44.6292528963747) < 0.2)
                                {
                                    if ((Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - -60.9646932083681) < 0.2))
                                    {
                                        if (DynamicCallSites.ToInt(GetEntryAt(record.ItemValue, e)) == 56)
                                        {
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                k = k + 1;
                                            }
                                        }
                                    }
                                }
                            }

                            e = e + 1;
                        }
                    }
                    else
                    {
                        e = 0;
                        while (e <= (dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) - 1)
                        {
                            if ((dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower() ||
                                (dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284240).ToLower())
                            {
                                s = (double[])GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(283347));

                                if (Math.Abs(s[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(s[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(s[2] - 44.6292528963747) < 0.2)
                                {
                                    // This branch accepts only two end points, unlike the three in
                                    // the first branch, and the pairing with start sign differs
                                    // between the two blocks.
                                    if ((Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - -60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2))
                                    {
                                        if ((dynamic)GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(284282)) == 9 &&
                                            (dynamic)GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(284307)) == 7)
                                        {
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                k = k + 1;
                                            }
                                        }
                                    }
                                }

                                if (Math.Abs(s[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(s[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(s[2] - -44.6292528963747) < 0.2)
                                {
                                    if ((Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(s[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(s[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(s[110] - 60.9646932083681) < 0.2))
                                    {
                                        if ((dynamic)GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(284282)) == 9 &&
                                            (dynamic)GetNamedMember(GetEntryAt(record.ItemValue, e), StringTable.Decode(284307)) == 7)
                                        {
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                k = k + 1;
                                            }
                                        }
                                    }
                                }
                            }

                            e = e + 1;
                        }
                    }
                }

                // Report receives number and k, plus a summary string built from k and q; for
                // example with k = 1 and q = "3" it begins "2333" because (k + k) is added
                // numerically before the string concatenation starts.
                if (ResultReporter.Report(
                    number, k,
                    (k + k).ToString() + q + q + q +
                    k + k +
                    q +
                    k + q +
                    k + k + k + k + q +
                    k + k + q +
                    k + k))
                {
                    // Returns 1 only when a report was made and Report returned true; otherwise
                    // the method falls through to 0.
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Fetches the element at index through the collection returned by the member named by
        /// Decode(279774), invoking the member named by Decode(228717) with the index, so index
        /// must lie within that collection's count.
        /// </summary>
        private static object GetEntryAt(object owner, int index)
        {
            return InvokeNamedMember(GetNamedMember(owner, StringTable.Decode(279774)), StringTable.Decode(228717), index);
        }

        private static object GetNamedMember(object target, string name)
        {
            // A new call site is built on every call, so each lookup pays binder setup; binding is
            // late, and a missing member throws RuntimeBinderException at run time rather than
            // failing to compile.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
