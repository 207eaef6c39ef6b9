using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{

internal static partial class SequenceChecker {

public static int Validate6(int taskIndex)
{
    object input = StateHolder.Keys.Input;
    string inputName = input != null ? (dynamic)GetNamedMember(input, 279759) : null;
    string inputText = input != null ? (dynamic)GetNamedMember(input, 117171) : null;
    int score = 0;
    string position = "";
    double[] values = null;

    if ((dynamic)input != null)
    {
        StateHolder.Keys.ItemValue = GetNamedMember(input, 279143);
        object item = StateHolder.Keys.ItemValue;

        if ((dynamic)GetNamedMember(GetNamedMember(item, 279774), 93794) == 1)
        {
            if ((dynamic)InvokeNamedMember(GetNamedMember(InvokeNamedMember(GetNamedMember(item, 279774), 228717, 0), 279795), 192349) == StringTable.Decode(279816).ToLower())
            {
                if ((dynamic)InvokeNamedMember(GetNamedMember(InvokeNamedMember(GetNamedMember(item, 279774), 228717, 0), 279839), 192349) == StringTable.Decode(280237).ToLower())
                {
                    // Only a positive result from the confirmation lets the position and setting
                    // checks run.
                    if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(283287), 1) > 0)
                    {
                        values = (double[])(dynamic)GetNamedMember(InvokeNamedMember(GetNamedMember(item, 279774), 228717, 0), 284032);
                        if (Math.Abs(values[0] - -370d) < 0.2)
                        {
                            if (Math.Abs(values[1] - 835d) < 0.2)
                            {
                                // The cast truncates toward zero, so a value of 834.9 passes the
                                // 0.2 tolerance but yields "834", and that changes the reported
                                // string.
                                position = ((int)values[1]).ToString();
                                // Both checks within this block must pass for the single point to
                                // be awarded. The tolerance of 0.002 around 5e+08 works out to an
                                // exact match in practice.
                                if (Math.Abs(DynamicCallSites.ToDouble(InvokeNamedMember(GetNamedMember(item, 279774), 228717, 0)) - 5e+08) < 0.002)
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }
        }

        // The string is built only from score (0 or 1) and position ("" or the truncated value).
        // For example, score 1 and position "835" start the string with "2835111"; a failed check
        // gives score 0 and an empty position, so it starts with "0000".
        if (ResultReporter.Report(taskIndex, score, string.Concat(new string[] {
            (score + score).ToString(), position, score.ToString(), score.ToString(), score.ToString(),
            position, position, score.ToString(), position, score.ToString(),
            position, score.ToString(), position, score.ToString(), score.ToString(),
            position, score.ToString(), score.ToString(), score.ToString() })))
        {
            return 1;
        }
    }
    return 0;
}

/// <summary>
/// A new call site is created on every call, so binding is repeated each time and nothing is cached
/// between calls.
/// </summary>
private static object GetNamedMember(object target, int nameId)
{
    CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
        Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker),
            new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
    return site.Target(site, target);
}
}
}
