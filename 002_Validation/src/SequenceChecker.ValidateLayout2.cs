/*
 * Checks the first entry of the input's item collection against fixed coordinate values and two
 * counts, then reports the outcome. Every member is read or called dynamically, using names taken
 * from StringTable. The comparisons are nested, so each one runs only if the one before it passed.
 * The result is a match count of zero or one, built into a signature string and passed to
 * ResultReporter.Report, whose answer decides whether the method returns 1 or 0. ReadFirstEntry
 * reads the ItemValue stored in StateHolder.Keys, so that value must be set before ReadFirstEntry
 * is called.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateLayout2(int stepIndex)
        {
            string inputName = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string inputLabel = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matchCount = 0;
            string widthText = "";
            double[] coordinates = null;
            // Without an input the method returns 0 and never calls the reporter.
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // ReadFirstEntry reads this stored value back, so this assignment must come before
                // any call to it.
                StateHolder.Keys.ItemValue = ReadDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // The checks continue only when this nested member equals 1.
                if ((dynamic)ReadDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // Either of two decoded names is accepted, and both are lower-cased before the
                    // comparison.
                    dynamic typeMatches = (dynamic)CallDynamicMember(ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284209).ToLower();
                    if (typeMatches || (dynamic)CallDynamicMember(ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284351).ToLower())
                    {
                        coordinates = (double[])(dynamic)ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(283347));
                        // Each coordinate test needs a difference below 0.2, so -70.15 passes but
                        // -70.2 fails.
                        if (Math.Abs(coordinates[0] - -70d) < 0.2)
                        {
                            if (Math.Abs(coordinates[1] - 480d) < 0.2 && Math.Abs(coordinates[2] - 0d) < 0.2)
                            {
                                // The cast truncates, so a value of 479.9 gives "479" rather than
                                // "480".
                                widthText = ((int)coordinates[1]).ToString();
                                // Indices up to 359 mean the array must hold at least 360 values,
                                // or indexing throws.
                                if (Math.Abs(coordinates[357] - 750d) < 0.2 && Math.Abs(coordinates[358] - 1740d) < 0.2 && Math.Abs(coordinates[359] - 1.24344978758018E-14) < 0.2)
                                {
                                    if (Math.Abs(coordinates[33] - -980d) < 0.2 && Math.Abs(coordinates[34] - 2270d) < 0.2)
                                    {
                                        if (Math.Abs(coordinates[35] - 100d) < 0.2)
                                        {
                                            if (Math.Abs(coordinates[324] - 1110d) < 0.2)
                                            {
                                                if (Math.Abs(coordinates[325] - 360d) < 0.2)
                                                {
                                                    if (Math.Abs(coordinates[326] - -50d) < 0.2)
                                                    {
                                                        // Both counts must match, 10 and 12, before
                                                        // matchCount becomes 1.
                                                        dynamic countMatches = (dynamic)ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(284307)) == 10;
                                                        if (countMatches && (dynamic)ReadDynamicMember(ReadFirstEntry(), StringTable.Decode(284282)) == 12)
                                                        {
                                                            matchCount++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // When every check passes, matchCount is 1 and widthText is "480", so the
                // signature is "7480480480" + "1111" + "480" + "11111". If the checks stop after
                // widthText is set, the same layout uses 0 and starts with "0".
                string signature = (matchCount * 7).ToString() + widthText + widthText + widthText
                    + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString()
                    + widthText
                    + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString() + matchCount.ToString();
                // The method returns 1 only when the reporter accepts the step.
                if (ResultReporter.Report(stepIndex, matchCount, signature))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static object ReadFirstEntry()
        {
            // The member is called with the argument 0, which selects the first entry.
            return CallDynamicMember(ReadDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
        }
    }
}
