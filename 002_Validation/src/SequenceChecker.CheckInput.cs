/*
 * Scores one question by reading StateHolder.Keys.Input through members bound at run time, whose
 * names come from StringTable.Decode by numeric id. CheckInput stores an intermediate object in
 * the shared StateHolder.Keys.ItemValue and rereads it at each step of a nested chain of
 * comparisons. It then passes a score and a derived string to ResultReporter.Report. The four
 * private helpers each build a C# runtime binder call site for one decoded name and invoke it at
 * once. Every lookup and comparison is therefore resolved at run time, not compile time.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Func and Action cannot declare ref parameters, so this delegate gives the call site in
        /// CallMemberWithOutputs a signature through which both outputs reach the caller's
        /// variables.
        /// </summary>
        private delegate void OutPairCall(CallSite site, object target, ref object first, ref object second);

        /// <summary>
        /// Returns 1 only when Input is set and ResultReporter.Report returns true; otherwise it
        /// returns 0. Report runs whenever Input is non-null, so a failed chain still reports with
        /// score 0.
        /// </summary>
        public static int CheckInput(int questionId)
        {
            int score = 0;
            string answer = "";
            object lowerCorner = null;
            object upperCorner = null;

            if (StateHolder.Keys.Input != null)
            {
                // Overwrites the shared ItemValue, and every later step rereads it from there
                // instead of from a local.
                StateHolder.Keys.ItemValue = ReadMember((object)StateHolder.Keys.Input, 279143);
                if ((dynamic)ReadMember(ReadMember((object)StateHolder.Keys.ItemValue, 279774), 93794) == 5)
                {
                    // Dynamic == on two strings is ordinal and case-sensitive, so the left value
                    // must already be lower case to equal the lowered decoded string.
                    if ((dynamic)CallMember(ReadMember(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, 279774), 228717, (object)4), 279795), 192349) == StringTable.Decode(279816).ToLower())
                    {
                        if ((dynamic)CallMember(ReadMember(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, 279774), 228717, (object)4), 279839), 192349) == StringTable.Decode(279858).ToLower())
                        {
                            // The two outputs are written back into lowerCorner and upperCorner; the casts
                            // below throw InvalidCastException if the bound member returns
                            // anything other than double arrays.
                            CallMemberWithOutputs(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, 279774), 228717, (object)4), 279877, ref lowerCorner, ref upperCorner);
                            // Both arrays need at least three elements, since index 2 is read from
                            // each; a shorter array throws IndexOutOfRangeException.
                            double[] lower = (double[])lowerCorner;
                            double[] upper = (double[])upperCorner;
                            // Each component is accepted within 0.02 of its constant; for example,
                            // 1126.51 passes because it is about 0.0007 away.
                            if (Math.Abs(lower[0] - 1126.50929483832) < 0.02)
                            {
                                if (Math.Abs(lower[1] - 671.697219626096) < 0.02 && Math.Abs(lower[2] - 0d) < 0.02)
                                {
                                    // answer stays empty unless the first two coordinate checks
                                    // pass, which changes the string sent to the reporter.
                                    answer = ((int)lower[0]).ToString();
                                    // The int cast above truncates toward zero, so any accepted
                                    // lower[0] from about 1126.489 to 1126.529 yields the same
                                    // answer, "1126".
                                    if (Math.Abs(upper[0] - 2280.25448302193) < 0.02 && Math.Abs(upper[1] - 1472.23948038722) < 0.02)
                                    {
                                        if (Math.Abs(upper[2] - 500d) < 0.02)
                                        {
                                            // This tolerance of 0.002 is ten times tighter than
                                            // the component checks above.
                                            if (Math.Abs(DynamicCallSites.ToDouble(CallMember(ReadMember((object)StateHolder.Keys.ItemValue, 279774), 228717, (object)4)) - 174638367.502656) < 0.002)
                                            {
                                                if ((dynamic)CallMember(CallMember((object)StateHolder.Keys.ItemValue, 279917, StringTable.Decode(279940)), 182977) == StringTable.Decode(38012))
                                                {
                                                    if (MaintenanceRunner.InStr(1, GetLabel(1), StringTable.Decode(279963), 1) > 0)
                                                    {
                                                        // score is either 0 or 1, because all checks sit in a
                                                        // single nested chain.
                                                        score += 1;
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
                // The string is built from score and answer, so it differs between a pass and a
                // fail. With score = 1 and answer "1126", it starts "3112611261".
                if (ResultReporter.Report(questionId, score, (score + score + score).ToString() + answer + answer + score + score + answer + score + answer + score + score + score + score + answer + score + score + answer + score + score))
                { return 1; }
            }
            // Reached when Input is null or when Report returns false.
            return 0;
        }

        /// <summary>
        /// Creates a new get-member call site on every call, with SequenceChecker as the
        /// accessibility context. The decoded name is bound against target's runtime type, and a
        /// missing member throws RuntimeBinderException.
        /// </summary>
        private static object ReadMember(object target, int nameId)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Invokes a parameterless member; the result comes back as object whatever its actual
        /// type.
        /// </summary>
        private static object CallMember(object target, int nameId)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// UseCompileTimeType binds the argument by its static type T. Passing (object)4 makes T
        /// object, so overload resolution sees object rather than int.
        /// </summary>
        private static object CallMember<T>(object target, int nameId, T argument)
        {
            CallSite<Func<CallSite, object, T, object>> site = CallSite<Func<CallSite, object, T, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        /// <summary>
        /// ResultDiscarded ignores any return value. IsOut marks both arguments as out parameters
        /// of the bound member, and its assignments come back through the two ref slots.
        /// </summary>
        private static void CallMemberWithOutputs(object target, int nameId, ref object first, ref object second)
        {
            CallSite<OutPairCall> site = CallSite<OutPairCall>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(nameId), null, typeof(SequenceChecker),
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
