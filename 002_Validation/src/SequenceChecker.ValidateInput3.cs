/*
 * Grades a set of objects read at runtime from a shared input, then reports the result.
 * ValidateInput3 reads a collection through the input's members and requires exactly three
 * entries. It walks the entries and counts those whose kind, start and end coordinates, extra
 * values and label all match. It then passes number, that count and a summary string built from it
 * to ResultReporter.Report. Every member access goes through GetNamedMember and GetEntryAt, which
 * bind member names at runtime with the C# dynamic binder, so a missing member shows up as a
 * RuntimeBinderException rather than a compile error.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 when Report accepts the result and 0 otherwise. The two start-point blocks
        /// inside each loop exclude each other, so each entry adds at most 1 to score.
        /// </summary>
        public static int ValidateInput3(int number)
        {
            // Both texts are read before the main check; because the lookup is bound at runtime,
            // Input's runtime type must expose both named members or this line throws.
            string firstText = StateHolder.Keys.Input != null ? (string)GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? (string)GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;

            // index drives both loops and score accumulates matches; both start at 0 so a run with
            // no matches reports 0.
            int index = 0, score = 0;
            string answer = "";
            double[] points = null;

            // When Input is null nothing is reported and 0 is returned; firstText and secondText are read from
            // Input only when it is set.
            if (StateHolder.Keys.Input != null)
            {
                // ItemValue is set here, and every later lookup goes through record.ItemValue, so
                // the collection is fetched from Input once and then reused by the count check and
                // both loops.
                Record record = StateHolder.Keys;
                record.ItemValue = GetNamedMember(StateHolder.Keys.Input, StringTable.Decode(279143));

                // Only proceeds when the collection's count equals exactly 3; any other count
                // leaves score at 0 and answer empty, though a report is still made.
                if ((dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 3)
                {
                    // answer holds the count converted by the invoked member, and is repeated several
                    // times in the summary string below.
                    answer = (string)InvokeNamedMember(GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)), StringTable.Decode(182977));

                    // Characters 1 to 4 of the lowercased value firstText (Mid is 1-based) select between
                    // the two grading branches; the branches differ in which end points are
                    // accepted and in how the object type is checked.
                    if (MaintenanceRunner.Mid(firstText.ToLower(), 1, 4) == StringTable.Decode(284200) ||
                        MaintenanceRunner.Mid(firstText.ToLower(), 1, 4) == StringTable.Decode(281292))
                    {
                        // firstText must be non-null for the test above, because ToLower is called
                        // on it directly.
                        index = 0;
                        // The bound is read again through the binder on every pass and compared
                        // dynamically; with the count already fixed at 3, index takes 0, 1 and 2.
                        while (index <= (dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) - 1)
                        {
                            // An entry is examined only when the invoked member's result equals
                            // one of two lowercased strings; other entries are skipped, but index
                            // still advances below.
                            if ((dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower() ||
                                (dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284240).ToLower())
                            {
                                // points must hold at least 111 values, since indices 0-2 and 108-110
                                // are read; a shorter array throws IndexOutOfRangeException.
                                points = (double[])GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(283347));

                                // Start point check: each coordinate must be within 0.2 of the
                                // expected value, for example points[0] in the open range 131.805 to
                                // 132.205.
                                if (Math.Abs(points[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(points[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(points[2] - 44.6292528963747) < 0.2)
                                {
                                    // Accepts three end points differing in y (209.21 or 134.21)
                                    // and in the sign of z; points[108] must always be near 160.30.
                                    if ((Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - -60.9646932083681) < 0.2))
                                    {
                                        // The entry itself, converted by DynamicCallSites.ToInt,
                                        // must equal 56; the else branch replaces this single
                                        // check with two property checks.
                                        if (DynamicCallSites.ToInt(GetEntryAt(record.ItemValue, index)) == 56)
                                        {
                                            // Spaces are removed from GetLabel(1) before
                                            // searching, so spacing inside the label does not
                                            // matter; InStr returns a 1-based position, so any
                                            // value above 0 means the text was found.
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                // score can grow once per matching object, and a single
                                                // object whose start point matches both sign
                                                // variants is impossible because points[2] cannot be near
                                                // +44.63 and -44.63 at once.
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }

                                // This is a separate if, not an else: the same entry is tested
                                // against the mirrored start point with z near -44.63, and it
                                // accepts the same three end points as the block above.
                                if (Math.Abs(points[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(points[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(points[2] - -44.6292528963747) < 0.2)
                                {
                                    if ((Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - -60.9646932083681) < 0.2))
                                    {
                                        // This is the same object check as in the positive-start
                                        // block; a change to one copy has to be made in the other
                                        // to keep both start variants graded alike.
                                        if (DynamicCallSites.ToInt(GetEntryAt(record.ItemValue, index)) == 56)
                                        {
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                // This is the second place score can grow in this
                                                // branch; because the two start tests exclude each
                                                // other, one entry reaches at most one of them.
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }

                            // The increment sits outside the type check, so entries of another
                            // kind still move the loop forward and it ends after the last entry.
                            index = index + 1;
                        }
                    }
                    else
                    {
                        // This branch is reached when the first four lowercased characters of
                        // firstText match neither string; it accepts a narrower set of end points
                        // than the first branch.
                        index = 0;
                        // This bound is re-read each pass, exactly as in the first loop.
                        while (index <= (dynamic)GetNamedMember(GetNamedMember(record.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) - 1)
                        {
                            // The same two-way type filter as in the first branch decides whether
                            // the entry is examined.
                            if ((dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower() ||
                                (dynamic)InvokeNamedMember(GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284240).ToLower())
                            {
                                // points needs at least 111 values here too, since indices 0-2 and
                                // 108-110 are read.
                                points = (double[])GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(283347));

                                // For the positive-z start, only two ends pass: (160.30, 209.21,
                                // -60.96) or (160.30, 134.21, +60.96).
                                if (Math.Abs(points[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(points[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(points[2] - 44.6292528963747) < 0.2)
                                {
                                    // For example, points[108..110] = 160.35, 209.1, -60.9 gives
                                    // differences 0.051, 0.109 and 0.065, all under 0.2, so the
                                    // first alternative passes.
                                    if ((Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - -60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2))
                                    {
                                        // Instead of comparing the entry to 56, two named members
                                        // of the entry must equal 9 and 7; both comparisons are
                                        // resolved by the dynamic binder.
                                        if ((dynamic)GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(284282)) == 9 &&
                                            (dynamic)GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(284307)) == 7)
                                        {
                                            // The label must contain the same text as in the first
                                            // branch, again after spaces are removed.
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                // score rises once for an entry that passed the
                                                // start, end, property and label checks.
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }

                                // For the mirrored start with z near -44.63, both accepted ends
                                // have z near +60.96 and differ only in y (209.21 or 134.21).
                                if (Math.Abs(points[0] - 132.004835837783) < 0.2 &&
                                    Math.Abs(points[1] - 209.209332794561) < 0.2 &&
                                    Math.Abs(points[2] - -44.6292528963747) < 0.2)
                                {
                                    if ((Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 209.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2) ||
                                        (Math.Abs(points[108] - 160.298648422164) < 0.2 &&
                                        Math.Abs(points[109] - 134.209332794561) < 0.2 &&
                                        Math.Abs(points[110] - 60.9646932083681) < 0.2))
                                    {
                                        // These are the same 9 and 7 property checks as for the
                                        // positive-z start.
                                        if ((dynamic)GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(284282)) == 9 &&
                                            (dynamic)GetNamedMember(GetEntryAt(record.ItemValue, index), StringTable.Decode(284307)) == 7)
                                        {
                                            // The label test is repeated per entry even though
                                            // GetLabel(1) does not depend on index.
                                            if (MaintenanceRunner.InStr(1,
                                                MaintenanceRunner.Replace(GetLabel(1), " ", "", 1, -1, 1),
                                                StringTable.Decode(284265),
                                                1) > 0)
                                            {
                                                // This is the last increment point; with three
                                                // entries the largest possible score is 3.
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }
                            }

                            // The increment is outside the type check, as in the first loop.
                            index = index + 1;
                        }
                    }
                }

                // Report receives number and score, plus a summary string built from score and answer; for
                // example with score = 1 and answer = "3" it begins "2333" because (score + score) is added
                // numerically before the string concatenation starts.
                if (ResultReporter.Report(
                    number, score,
                    (score + score).ToString() + answer + answer + answer +
                    score + score +
                    answer +
                    score + answer +
                    score + score + score + score + answer +
                    score + score + answer +
                    score + score))
                {
                    // 1 is returned only when Report returns true; false falls through to the 0
                    // below.
                    return 1;
                }
            }

            // This return is reached when Input is null or when Report returned false.
            return 0;
        }

        private static object GetEntryAt(object owner, int index)
        {
            // The same collection member used for the count is looked up on owner, then another
            // named member is invoked on it with index as its only argument. The collection is
            // re-read from owner on every call.
            return InvokeNamedMember(GetNamedMember(owner, StringTable.Decode(279774)), StringTable.Decode(228717), index);
        }

        private static object GetNamedMember(object target, string name)
        {
            // A new call site and binder are created on each call, so no binding is kept between
            // lookups. typeof(SequenceChecker) sets the accessibility context used to resolve the
            // name.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            // Binding happens here at runtime; a null target, or a name that the target's runtime
            // type lacks, throws RuntimeBinderException.
            return site.Target(site, target);
        }
    }
}
