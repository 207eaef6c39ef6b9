namespace Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        public static int ScoreText(int taskIndex)
        {
            string contentText = StateHolder.Keys.Input != null ? (string)StateHolder.Keys.Input.Content : null;
            string secondText = StateHolder.Keys.Input != null ? (string)StateHolder.Keys.Input.Content : null;
            int score = 0;
            string answer = "";
            if (StateHolder.Keys.Input != null)
            {
                if (ReadMember(ReadMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    if (MaintenanceRunner.InStr(1, GetLabel(1), "Im", 1) > 0)
                    {
                        score++;
                    }
                    if (score <= 0)
                    {
                        if (MaintenanceRunner.InStr(1, GetLabel(1), "Lo", 1) > 0)
                        {
                            score++;
                        }
                    }
                    if (score <= 0)
                    {
                        if (GetLabel(1).ToLower().Contains("Video".ToLower()))
                        {
                            if (GetLabel(1).ToLower().Contains("Browsing".ToLower()))
                            {
                                if (GetLabel(1).ToLower().Contains("mm3".ToLower()))
                                {
                                    if (GetLabel(1).ToLower().Contains("pdr".ToLower()))
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
                if (ResultReporter.Report(taskIndex, score, (score + score + score).ToString() + answer + score.ToString() + answer.ToString() + score.ToString() + answer + answer + score.ToString() + score.ToString() + score.ToString() + score.ToString() + ""))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static dynamic ReadMember(object target, string memberName)
        {
            var site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
