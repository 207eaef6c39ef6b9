using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int Verify12(int stepId)
        {
            string firstName = StateHolder.Keys.Input != null ? (string)ReadNamedMember(StateHolder.Keys.Input, 279759) : null;
            string secondName = StateHolder.Keys.Input != null ? (string)ReadNamedMember(StateHolder.Keys.Input, 117171) : null;
            int found = 0;
            string text = "";
            double[] values = null;

            // With no input the step returns 0 without reporting; the names above are read only
            // from an input that is set.
            if (StateHolder.Keys.Input != null)
            {
                StateHolder.Keys.ItemValue = ReadNamedMember(StateHolder.Keys.Input, 279143);
                // The member count must be exactly 1; any other count, including zero, leaves
                // found at 0 and the step fails.
                if (ReadNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
                {
                    if (InvokeNamedMember(ReadNamedMember(InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(279816).ToLower())
                    {
                        if (InvokeNamedMember(ReadNamedMember(InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 279839), 192349) == StringTable.Decode(284462).ToLower())
                        {
                            values = (double[])ReadNamedMember(InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 284032);
                            // Each figure must lie within 0.2 of its expected value; for example
                            // 170.15 passes and 170.25 fails.
                            if (Math.Abs(values[0] - 170d) < 0.2)
                            {
                                if (Math.Abs(values[1] - 400d) < 0.2)
                                {
                                    if (Math.Abs(values[2] - 0d) < 0.2)
                                    {
                                        // The cast truncates toward zero, so a first figure of
                                        // 170.1 gives the text "170".
                                        text = ((int)values[0]).ToString();
                                        object cell = InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0);
                                        if (Math.Abs(DynamicCallSites.ToDouble(cell) - 9.72659562888771e+07) < 0.2)
                                        {
                                            values = (double[])ReadNamedMember(InvokeNamedMember(ReadNamedMember(StateHolder.Keys.ItemValue, 279774), 228717, 0), 280248);
                                            if (Math.Abs(values[1] - 525d) < 0.2)
                                            {
                                                // found reaches 1 only when both names, all four
                                                // figures and the label text match; otherwise it
                                                // stays 0 and is still reported.
                                                if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(283743), 1) > 0)
                                                {
                                                    found++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The first entry is five times found, so the summary starts with "5" on a match
                // and "0" otherwise; text stays empty unless the first three figures matched.
                if (ResultReporter.Report(stepId, found, string.Concat(new string[]
                {
                    (found + found + found + found + found).ToString(), text, found.ToString(), text,
                    found.ToString(), text, found.ToString(), found.ToString(), text,
                    found.ToString(), found.ToString(), found.ToString(), text,
                    found.ToString(), found.ToString(), text
                })))
                {
                    // Returns 1 only when the input is present and Report accepts the result,
                    // whether or not found is 1.
                    return 1;
                }
            }

            return 0;
        }

        private static dynamic InvokeNamedMember(object target, int nameId)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The argument is bound by its compile-time type, object, while the target is bound by its
        /// run-time type.
        /// </summary>
        private static dynamic InvokeNamedMember(object target, int nameId, object argument)
        {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }
    }
}
