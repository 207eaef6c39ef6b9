/*
 * Reads an input object from shared state through dynamic member access and checks whether it
 * holds three items whose names, a number, two points and two angles each fall within tolerance of
 * fixed expected values; the outcome goes to ResultReporter. CheckShape stores one input member in
 * StateHolder.Keys.ItemValue, fetches entries 252, 253 and 254 from it, and passes them to
 * ShapesMatch. ShapesMatch also fills the position text. The count (0 or 1) and that text are
 * joined into the string reported for taskId. IsNear does every numeric comparison.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when the input exists and Report returns true. It returns 0 otherwise,
        /// including when no input is set. If the input exists, Report is still called even when
        /// the shape check fails, with count 0.
        /// </summary>
        public static int CheckShape(int taskId)
        {
            // Both values are read only when the input is non-null, and are null otherwise.
            string inputName = StateHolder.Keys.Input != null ? ReadMember(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string inputTitle = StateHolder.Keys.Input != null ? ReadMember(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int count = 0;
            // Stays empty unless ShapesMatch reaches its assignment, in which case the reported
            // string carries empty segments.
            string position = "";
            if (StateHolder.Keys.Input != null)
            {
                // Written to shared state, so later readers of StateHolder.Keys.ItemValue see this
                // value after the call.
                StateHolder.Keys.ItemValue = ReadMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The entries are fetched only when this value equals 255; otherwise count stays
                // 0.
                if (ReadMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 255)
                {
                    object first = CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 252);
                    object second = CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 253);
                    object third = CallMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 254);
                    if (ShapesMatch(first, second, third, ref position))
                    {
                        count += 1;
                    }
                }
                // Joins 20 pieces: the first is count doubled, five are position, and the rest are
                // count. For example, count 1 with position "622" gives a string starting
                // "26221111622".
                if (ResultReporter.Report(taskId, count, string.Concat(new string[]
                    {
                        (count + count).ToString(), position, count.ToString(), count.ToString(), count.ToString(),
                        count.ToString(), position, count.ToString(), position, count.ToString(),
                        count.ToString(), count.ToString(), count.ToString(), count.ToString(), position,
                        count.ToString(), position, count.ToString(), count.ToString(), count.ToString()
                    })))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Fails fast at the first mismatch, in this order: case-insensitive names, numbers equal
        /// to exactly 2, first points, first angles, second angles, second points. Position is
        /// written once the first item's first point passes, so it can be set even when a later
        /// check returns false.
        /// </summary>
        private static bool ShapesMatch(object first, object second, object third, ref string position)
        {
            if (DynamicCallSites.GetObjectName(first).ToLower() != StringTable.Decode(281004).ToLower()
            ) return false;
            if (DynamicCallSites.GetObjectName(second).ToLower() != StringTable.Decode(281004).ToLower()
            ) return false;
            if (DynamicCallSites.GetObjectName(third).ToLower() != StringTable.Decode(281004).ToLower()
            ) return false;
            if (!(DynamicCallSites.GetNumber(first) == 2d)
            ) return false;
            if (!(DynamicCallSites.GetNumber(second) == 2d)
            ) return false;
            if (!(DynamicCallSites.GetNumber(third) == 2d)
            ) return false;

            double[] point = DynamicCallSites.GetFirstPoint(first);
            if (!IsNear(point[0], 150.956546024139, 0.002)
            ) return false;
            if (!IsNear(point[1], 622.669912916873, 0.002)
            ) return false;
            if (!IsNear(point[2], 82.5, 0.002)
            ) return false;
            // The cast truncates toward zero, so 622.6699 becomes "622".
            position = ((int)point[1]).ToString();

            point = DynamicCallSites.GetFirstPoint(second);
            // Tolerances differ by check: 0.002 for the first and third items' first points, and 1
            // for this item's first point and for all second points.
            if (!IsNear(point[0], 150.956546024139, 1)
            ) return false;
            if (!IsNear(point[1], 604.669912916873, 1)
            ) return false;
            if (!IsNear(point[2], 82.5, 1)
            ) return false;

            point = DynamicCallSites.GetFirstPoint(third);
            if (!IsNear(point[0], 150.956546024139, 0.002)
            ) return false;
            // Expected second coordinates step down by 18 from item to item (622.67, 604.67,
            // 586.67). The third coordinate is 82.5 for first points and -77.5 for second points.
            if (!IsNear(point[1], 586.669912916873, 0.002)
            ) return false;
            if (!IsNear(point[2], 82.5, 0.002)
            ) return false;

            if (!IsNear(DynamicCallSites.GetFirstAngle(first), 1.22173047639603, 0.02)
            ) return false;
            if (!IsNear(DynamicCallSites.GetFirstAngle(second), 1.22173047639603, 0.02)
            ) return false;
            if (!IsNear(DynamicCallSites.GetFirstAngle(third), 1.22173047639603, 0.002)
            ) return false;
            if (!IsNear(DynamicCallSites.GetSecondAngle(first), 0.349065850398866, 0.02)
            ) return false;
            if (!IsNear(DynamicCallSites.GetSecondAngle(second), 0.349065850398866, 0.02)
            ) return false;
            if (!IsNear(DynamicCallSites.GetSecondAngle(third), 0.349065850398866, 0.02)
            ) return false;

            point = DynamicCallSites.GetSecondPoint(first);
            if (!IsNear(point[0], 150.95654602414, 1)
            ) return false;
            if (!IsNear(point[1], 622.669912916873, 1)
            ) return false;
            if (!IsNear(point[2], -77.5, 1)
            ) return false;

            point = DynamicCallSites.GetSecondPoint(second);
            if (!IsNear(point[0], 150.956546024139, 1)
            ) return false;
            if (!IsNear(point[1], 604.669912916873, 1)
            ) return false;
            if (!IsNear(point[2], -77.5, 1)
            ) return false;

            point = DynamicCallSites.GetSecondPoint(third);
            if (!IsNear(point[0], 150.956546024139, 1)
            ) return false;
            if (!IsNear(point[1], 586.669912916874, 1)
            ) return false;
            if (!IsNear(point[2], -77.5, 1)
            ) return false;
            return true;
        }

        /// <summary>
        /// The comparison is strict, so a difference exactly equal to the tolerance fails. A NaN
        /// value also fails, because any comparison with NaN is false.
        /// </summary>
        private static bool IsNear(double actual, double expected, double tolerance)
        {
            return Math.Abs(actual - expected) < tolerance;
        }
    }
}
