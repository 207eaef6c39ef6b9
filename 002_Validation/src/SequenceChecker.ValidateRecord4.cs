/*
 * Grades one record read from StateHolder.Keys.Input through member lookups and calls by name,
 * with every member name taken from StringTable.Decode. It stores one looked-up member in
 * StateHolder.Keys.ItemValue and requires a single entry of one of two decoded kinds. It checks
 * fixed points in that entry's double array within 0.2, then awards at most one point from the
 * label prefix and other entry members. Score and text built from it go to ResultReporter.Report.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        public static int ValidateRecord4(int index) {
            // The null guard leaves label and name null when there is no input; label is read
            // later only inside the same non-null branch.
            string label = StateHolder.Keys.Input != null ? GetMemberByName(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string name = StateHolder.Keys.Input != null ? GetMemberByName(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            string answer = "";
            double[] points = null;
            if (StateHolder.Keys.Input != null) {
                // ItemValue lives in shared state, so this write remains after the method returns,
                // even when grading fails.
                StateHolder.Keys.ItemValue = GetMemberByName(StateHolder.Keys.Input, StringTable.Decode(279143));
                // Each call to firstEntry repeats the lookup, so entry 0 is read afresh from
                // ItemValue every time.
                Func<object> firstEntry = () => InvokeMemberByName(GetMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
                // Only an input holding exactly one entry is graded; with zero or several entries,
                // score stays 0.
                if (GetMemberByName(GetMemberByName(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1) {
                    if (InvokeMemberByName(GetMemberByName(firstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower()
                            || InvokeMemberByName(GetMemberByName(firstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284351).ToLower()) {
                        // The cast throws unless the member is a double array, and reading index
                        // 71 below needs at least 72 elements.
                        points = (double[])GetMemberByName(firstEntry(), StringTable.Decode(283347));
                        // Each target allows 0.2 either way: 630.15 passes, 630.25 fails.
                        if (Math.Abs(points[0] - 630) < 0.2 && Math.Abs(points[1] - 870) < 0.2 && Math.Abs(points[2]) < 0.2) {
                            if (Math.Abs(points[69] - 324.045640366796) < 0.2 && Math.Abs(points[70] - 999.442719099992) < 0.2 && Math.Abs(points[71] - 600) < 0.2) {
                                // The int cast truncates, so a value of 324.0456 gives answer
                                // "324".
                                answer = ((int)points[69]).ToString();
                                // When the lowered label slice matches either decoded value, only
                                // an entry value of 40 scores; otherwise two other members must
                                // equal 2 and 20.
                                if (MaintenanceRunner.Mid(label.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(label.ToLower(), 1, 4) == StringTable.Decode(281292))
                                    if (DynamicCallSites.ToInt(firstEntry()) == 40)
                                        score++;
                                    else
                                        ;
                                else
                                    if (GetMemberByName(firstEntry(), StringTable.Decode(284307)) == 2 && GetMemberByName(firstEntry(), StringTable.Decode(284282)) == 20)
                                        score++;
                            }
                        }
                    }
                }
                // The second argument is built from score and answer alone, so it changes only when score or answer
                // change.
                if (ResultReporter.Report(index, score, score + answer + score + score + answer + score + score + score + score + answer + score + score + score + score + score + answer + score + answer + score + score))
                    return 1;
            }
            // Reached when there is no input or Report returns false.
            return 0;
        }
    }
}
