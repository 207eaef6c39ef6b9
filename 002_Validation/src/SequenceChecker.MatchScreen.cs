using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when the recorder accepts the result; returns 0 when there is no input or
        /// the recorder declines.
        /// </summary>
        public static int MatchScreen(int taskNumber)
        {
            int matches = 0;
            string heightText = string.Empty;
            if (StateHolder.Keys.Input != null)
            {
                // The item is stored in shared state, not in a local, so it stays set after this
                // method returns.
                StateHolder.Keys.ItemValue = MatchScreenGet(StateHolder.Keys.Input, StringTable.Decode(279143));
                if (MatchScreenGet(MatchScreenGet(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    if (MatchScreenCall(MatchScreenGet(MatchScreenCall(MatchScreenGet(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(284376).ToLower())
                    {
                        // The indexes used below assume the array has at least twelve entries.
                        double[] values = (double[])MatchScreenGet(MatchScreenCall(MatchScreenGet(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(283347));
                        // Every comparison allows a tolerance of 0.2 either side, because the
                        // automation returns these values as doubles; 600.1 passes and 600.3
                        // fails.
                        if (Math.Abs(values[0] - 600) < 0.2 && Math.Abs(values[1] - 460) < 0.2)
                        {
                            if (Math.Abs(values[2] - 0) < 0.2)
                            {
                                // Set once the first three values pass, so the check string
                                // carries the height even when later checks fail and no match is
                                // scored.
                                heightText = ((int) values[1]).ToString();
                                // Either of two values is accepted at index 9; every other index
                                // must match one value.
                                if (Math.Abs(values[9] - -650) < 0.2 || Math.Abs(values[9] - -150) < 0.2)
                                {
                                    if (Math.Abs(values[10] - 2260) < 0.2)
                                    {
                                        if (Math.Abs(values[11] - 0) < 0.2)
                                        {
                                            if (MatchScreenGet(MatchScreenCall(MatchScreenGet(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284140)) == 4
                                                && MatchScreenGet(MatchScreenCall(MatchScreenGet(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 0), StringTable.Decode(284167)) == 4)
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The check string is built from the match count and the whole-number height text,
                // so it changes with both; with one match and a height of 460 it starts "3460111".
                if (ResultReporter.Report(taskNumber, matches, (matches + matches + matches).ToString() + heightText + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + heightText.ToString() + matches.ToString() + matches.ToString() + heightText + matches.ToString() + heightText + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString() + matches.ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Each call builds a new late-bound call site, so member names are resolved at run time
        /// against the automation object.
        /// </summary>
        private static dynamic MatchScreenGet(object target, string name)
        {
            var site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic MatchScreenCall(object target, string name)
        {
            var site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic MatchScreenCall(object target, string name, object argument)
        {
            var site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }
    }
}
