/*
 * Checks a dynamically typed input held in the shared StateHolder.Keys state and reports the
 * outcome through ResultReporter.Report. It requires exactly one selected element whose member
 * text matches a decoded string, whose numeric value matches a constant, and whose two returned 3D
 * points match fixed coordinates. The check yields a score of 0 or 1 and a code string built from
 * it. All member reads and calls on the input go through the private helpers, which bind names
 * from StringTable.Decode at run time.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateKey(int expected)
        {
            string firstText = StateHolder.Keys.Input == null ? null : (string)GetMember(StateHolder.Keys.Input, StringTable.Decode(279759));
            string secondText = StateHolder.Keys.Input == null ? null : (string)GetMember(StateHolder.Keys.Input, StringTable.Decode(117171));
            int score = 0;
            string answer = "";
            object firstPoint = null;
            object secondPoint = null;
            dynamic input = StateHolder.Keys.Input;
            if (input != null)
            {
                Record record = StateHolder.Keys;
                // The value is stored in StateHolder.Keys.ItemValue, and every later lookup reads
                // it back from there rather than from the input.
                record.ItemValue = GetMember(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The selection must contain exactly one element. Zero or several elements skip
                // every check, leaving score at 0.
                if (GetMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 1)
                {
                    // The element at index 0 is the single element guaranteed by the count check
                    // above. The string comparison lowercases only the decoded side, so the
                    // invoked member must already return lowercase text.
                    dynamic element = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
                    if (InvokeMember(GetMember(element, StringTable.Decode(279795)), StringTable.Decode(192349)) == StringTable.Decode(279816).ToLower())
                    {
                        object measured = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
                        // The tolerance is absolute, not relative. A value of 30423838650.389 is
                        // about 0.001 away and passes, while 30423838650.391 is about 0.003 away
                        // and fails.
                        if (Math.Abs(DynamicCallSites.ToDouble(measured) - 3.04238386503881e+10) < 0.002)
                        {
                            object target = InvokeMember(GetMember(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)0);
                            // The two out arguments fill firstPoint and secondPoint. They are then
                            // cast to double arrays, and each is read at indexes 0 to 2.
                            InvokeMemberWithOut(target, StringTable.Decode(279877), ref firstPoint, ref secondPoint);
                            double[] firstCoords = (double[])firstPoint;
                            double[] secondCoords = (double[])secondPoint;
                            // Each of the six coordinates must lie within 0.02 of its constant.
                            // For example, the second point's x is accepted only between
                            // 1233.01149572979 and 1233.05149572979.
                            if (Math.Abs(firstCoords[0] - -2249.23893302443) < 0.02 && Math.Abs(firstCoords[1] - -1427.94467621046) < 0.02 && Math.Abs(firstCoords[2] - 0d) < 0.02 && Math.Abs(secondCoords[0] - 1233.03149572979) < 0.02)
                            {
                                if (Math.Abs(secondCoords[1] - 3037.51030849373) < 0.02)
                                {
                                    if (Math.Abs(secondCoords[2] - 2524.92826992246) < 0.02)
                                    {
                                        // The int cast truncates toward zero. Every accepted x
                                        // therefore gives "1233", making the answer fixed whenever
                                        // the check passes.
                                        answer = ((int)secondCoords[0]).ToString();
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }

                // On success score is 1 and answer holds the truncated x of the second point, so with the
                // expected 1233.03 the code is sixteen "1"s with "1233" inserted at five fixed
                // places. On any failure it is sixteen "0"s, because answer stays empty.
                string code = string.Concat(new string[]
                {
                    score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer,
                    score.ToString(), score.ToString(), answer.ToString(), score.ToString(), score.ToString(), score.ToString(),
                    answer, answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString()
                });
                // Report is called even when every check failed. It receives score = 0 and the
                // all-zero code.
                if (ResultReporter.Report(expected, score, code))
                {
                    // The method returns 1 only when the reporter accepts. A passing check that
                    // the reporter rejects still returns 0.
                    return 1;
                }
            }

            // This is reached both when the input is null, in which case Report is never called,
            // and when Report returns false.
            return 0;
        }

        private static dynamic GetMember(object target, string name)
        {
            // A new call site is created on every call, so its binding cache is not reused across
            // lookups. Passing typeof(SequenceChecker) makes member visibility resolve as if
            // accessed from this class.
            var site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeMember(object target, string name)
        {
            // This is the argument-less form used for the text member compared above. A missing
            // member makes the runtime binder throw rather than return null.
            var site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeMember(object target, string name, object argument)
        {
            // The UseCompileTimeType flag makes the binder resolve the argument by its static
            // type, object here, instead of its runtime type.
            var site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        private static void InvokeMemberWithOut(object target, string name, ref object first, ref object second)
        {
            // The ResultDiscarded flag binds the call as a statement, so any return value is
            // ignored. The IsOut flags let the bound method write both out results back through
            // the ref parameters.
            var site = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, name, null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
