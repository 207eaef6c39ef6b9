/*
 * Scores one exam step by reading an input object through late-bound member access and checking
 * its single item against expected text values, a point and a number. The three lambdas build a
 * new dynamic call site on every use, and the checks are nested so each runs only after the one
 * before it passes. Whenever the input exists, the item is stored in StateHolder.Keys.ItemValue
 * and ResultReporter.Report is called, even when the score stays 0.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Scores one exam step: returns 1 only when the input record exists and
        /// ResultReporter.Report accepts the score for stepNumber, otherwise 0. The score is at
        /// most 1.
        /// </summary>
        public static int Verify10(int stepNumber)
        {
            // Reads a property or field by name at run time, binding with SequenceChecker as the
            // access context.
            Func<object, string, object> readMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            // Calls a parameterless method by name at run time and returns its result.
            Func<object, string, object> invokeMember = (target, name) =>
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            };
            // Calls a one-argument method by name; UseCompileTimeType makes the binder treat the
            // argument as its declared type, object, rather than its runtime type.
            Func<object, string, object, object> invokeMemberWith = (target, name, argument) =>
            {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[]
                        {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                        }));
                return site.Target(site, target, argument);
            };

            // Both reads are skipped when StateHolder.Keys.Input is null.
            string firstLabel = StateHolder.Keys.Input == null ? null : (string)(dynamic)readMember((object)StateHolder.Keys.Input, StringTable.Decode(279759));
            string secondLabel = StateHolder.Keys.Input == null ? null : (string)(dynamic)readMember((object)StateHolder.Keys.Input, StringTable.Decode(117171));
            int score = 0;
            string answer = "";
            double[] point = null;
            if (StateHolder.Keys.Input != null)
            {
                // The item is kept in shared state before any check, so it stays set even when the
                // checks fail.
                StateHolder.Keys.ItemValue = readMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // Requires exactly one item; zero or several leave score at 0.
                if ((dynamic)readMember(readMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // The expected text is lowercased before comparing, so the invoked member must
                    // return matching lowercase text.
                    if ((dynamic)invokeMember(readMember(invokeMemberWith(readMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)invokeMember(readMember(invokeMemberWith(readMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279839)), StringTable.Decode(192349)) == StringTable.Decode(284445).ToLower())
                        {
                            // The cast throws if the member does not hold a double array.
                            point = (double[])(dynamic)readMember(invokeMemberWith(readMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284032));
                            // Each coordinate may be off by less than 0.2: -21.3 passes, since it
                            // is about 0.015 from the expected value.
                            if (Math.Abs(point[0] - -21.2848592028296) < 0.2)
                            {
                                // Indexing point[2] requires the array to hold at least three values.
                                if (Math.Abs(point[1] - 1347.35342130322) < 0.2 && Math.Abs(point[2] - 0) < 0.2)
                                {
                                    // The cast truncates toward zero, so -21.28 gives "-21".
                                    answer = ((int)point[0]).ToString();
                                    // A positive result from InStr counts as a match.
                                    if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(284435), 1) > 0)
                                    {
                                        // The item itself, converted to double, must lie within
                                        // 0.2 of the expected number.
                                        if (Math.Abs(DynamicCallSites.ToDouble(invokeMemberWith(readMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0)) - 1.27047710526755E+09) < 0.2)
                                        {
                                            // This is the only increment, so the score never
                                            // exceeds 1.
                                            score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // With score 1 and answer "-21" the detail string is
                // "3-211111-21-211-21-211111-2111"; with score 0 and an empty answer it is twelve
                // zeros.
                if (ResultReporter.Report(stepNumber, score, (score + score + score).ToString() + answer + score + score + score + score + answer + answer + score + answer + answer + score + score + score + score + answer + score + score))
                {
                    return 1;
                }
            }
            // Reached when the input is null or Report returns false.
            return 0;
        }
    }
}
