/*
 * Checks one input record from shared state and reports a score of 0 or 1 for a task type.
 * ValidateRecords reads the input, looks up members by decoded names through dynamic binding, and
 * compares the first element's name, its three coordinates and some integer members against fixed
 * values. FirstElement, ElementName and InvokeMember are the lookup helpers it relies on.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateRecords(int taskType)
        {
            object input = StateHolder.Keys.Input;
            // The name is read only when input exists, because GetMember is called on the input
            // itself.
            string documentName = input != null ? (string)(dynamic)GetMember(input, StringTable.Decode(279759)) : null;
            int score = 0;
            string text = "";
            double[] array = null;
            if (input != null)
            {
                // The value is written to shared state first and then read back, so that state
                // holds the latest item even when no score is earned.
                StateHolder.Keys.ItemValue = GetMember(input, StringTable.Decode(279143));
                object item = StateHolder.Keys.ItemValue;
                // The same member that FirstElement indexes at position 0 must have a member equal
                // to 1, or no further checks run.
                if ((dynamic)GetMember(GetMember(item, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    dynamic matches = (dynamic)ElementName(item) == StringTable.Decode(284209).ToLower();
                    if (matches || (dynamic)ElementName(item) == StringTable.Decode(284351).ToLower())
                    {
                        array = (double[])(dynamic)GetMember(FirstElement(item), StringTable.Decode(283347));
                        // Each coordinate must be within 0.2 of its target, so 230.15 passes and
                        // 230.3 fails.
                        if (Math.Abs(array[0] - 230.0) < 0.2)
                        {
                            if (Math.Abs(array[1] - 616.0) < 0.2 && Math.Abs(array[2] - -1500.0) < 0.2)
                            {
                                // The value is truncated before formatting, so 230.15 and 230.19
                                // both give "230".
                                text = ((int)array[0]).ToString();
                                // The decoded prefix of the document name decides which of the two
                                // integer checks applies.
                                if (MaintenanceRunner.Mid(documentName.ToLower(), 1, 4) == StringTable.Decode(284200) || MaintenanceRunner.Mid(documentName.ToLower(), 1, 4) == StringTable.Decode(281292))
                                {
                                    if (DynamicCallSites.ToInt(FirstElement(item)) == 129)
                                    {
                                        score++;
                                    }
                                }
                                else
                                {
                                    if ((dynamic)GetMember(FirstElement(item), StringTable.Decode(284307)) == 16 && (dynamic)GetMember(FirstElement(item), StringTable.Decode(284282)) == 9)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
                // When score is 1 and text is "230", this produces "223011112301230111111111230".
                string summary = string.Concat(new string[]
                {
                    (score + score).ToString(), text, score.ToString(), score.ToString(), score.ToString(), score.ToString(), text, score.ToString(), text.ToString(),
                    score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), text
                });
                // The method returns 1 only when Report accepts the result, and returns 0 when
                // input is null.
                if (ResultReporter.Report(taskType, score, summary.ToString()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static object FirstElement(object item)
        {
            return InvokeMember(GetMember(item, StringTable.Decode(279774)), StringTable.Decode(228717), 0);
        }

        private static object ElementName(object item)
        {
            return InvokeMember(GetMember(FirstElement(item), StringTable.Decode(279795)), StringTable.Decode(192349));
        }

        private static object InvokeMember(object target, string name, int argument)
        {
            // A new call site is built on every call, and UseCompileTimeType binds the argument
            // statically as int while the target stays dynamic.
            CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(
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
