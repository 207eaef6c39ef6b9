/*
 * Checks one question's answer by reading members of a dynamically typed input object through
 * runtime binder call sites, where each member name comes from StringTable.Decode with an integer
 * key. Evaluate8 walks from StateHolder.Keys.Input to a nested item and stores it in
 * StateHolder.Keys.ItemValue. It then requires a chain of conditions: a member equal to 1, a
 * matching lowercase text, two three-element point arrays within 0.02 of fixed coordinates, a
 * value within 0.002 of a fixed figure and a final text match. The score and a built string go to
 * ResultReporter.Report, whose outcome decides the return value.
 */
namespace Validation
{
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Func cannot declare ref parameters, so this delegate gives the call site a shape in
        /// which the callee can fill both values.
        /// </summary>
        internal delegate void DynamicPairCall(CallSite site, object target, ref object first, ref object second);

        /// <summary>
        /// Returns 1 only when the reporter accepts the result; passed becomes 1 only when every
        /// nested check holds, and otherwise 0 is still reported.
        /// </summary>
        public static int Evaluate8(int questionIndex)
        {
            string firstText = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember(StateHolder.Keys.Input, 279759) : null;
            string secondText = StateHolder.Keys.Input != null ? (dynamic)ReadDynamicMember(StateHolder.Keys.Input, 117171) : null;
            int passed = 0;
            string valueText = "";
            object minimum = null;
            object maximum = null;
            // With no input object nothing is recorded and the method returns 0. The two text
            // reads above skip a missing object.
            if (StateHolder.Keys.Input != null)
            {
                // The item is kept in StateHolder.Keys.ItemValue rather than a local, and every
                // later check reads it from there.
                StateHolder.Keys.ItemValue = ReadDynamicMember(StateHolder.Keys.Input, 279143);
                // Later steps take element 0 of this collection member, so they run only when this
                // member equals exactly 1.
                if ((dynamic)ReadDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, 279774), 93794) == 1)
                {
                    // Only the right side is lowercased, so the left side must already match in
                    // lowercase.
                    if ((dynamic)CallDynamicMember(ReadDynamicMember(CallDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)0), 279795), 192349) == StringTable.Decode(279816).ToLower())
                    {
                        // Both arguments are bound as out arguments and start as null; they must
                        // come back as double arrays of at least three elements, or the casts and
                        // indexing below throw.
                        CallDynamicMemberWithPair(CallDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)0), 279877, ref minimum, ref maximum);
                        double[] minimumPoint = (double[])minimum;
                        double[] maximumPoint = (double[])maximum;
                        // Each coordinate must lie within 0.02 of its expected value:
                        // minimumPoint[0] = -372.64 passes with a difference near 0.008, while
                        // -372.60 fails at about 0.048.
                        if (Math.Abs(minimumPoint[0] - -372.647893781314) < 0.02 && Math.Abs(minimumPoint[1] - 897.596437075158) < 0.02 && Math.Abs(minimumPoint[2] - 0d) < 0.02)
                        {
                            if (Math.Abs(maximumPoint[0] - 637.67874697593) < 0.02)
                            {
                                if (Math.Abs(maximumPoint[1] - 1871.92480330145) < 0.02)
                                {
                                    if (Math.Abs(maximumPoint[2] - 600d) < 0.02)
                                    {
                                        // valueText is set before the last two checks, so it can
                                        // be "637" while passed stays 0; the cast truncates toward
                                        // zero, so every accepted maximumPoint[0] gives "637".
                                        valueText = ((int)maximumPoint[0]).ToString();
                                        // The element itself is converted to double and held to a
                                        // tighter tolerance of 0.002.
                                        if (Math.Abs(DynamicCallSites.ToDouble((object)CallDynamicMember(ReadDynamicMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)0)) - 5.15340257779654e+08) < 0.002)
                                        {
                                            if ((dynamic)CallDynamicMember(CallDynamicMember(StateHolder.Keys.ItemValue, 279917, StringTable.Decode(279940)), 182977) == StringTable.Decode(38012))
                                            {
                                                passed++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Sixteen parts are joined: passed times six first, then passed and valueText in a
                // fixed pattern; with passed = 1 and valueText = "637" the string starts
                // "6637116371111".
                if (ResultReporter.Report(questionIndex, passed, string.Concat(new string[]
                {
                    (passed + passed + passed + passed + passed + passed).ToString(), valueText, passed.ToString(), passed.ToString(),
                    valueText, passed.ToString(), passed.ToString(), passed.ToString(), passed.ToString(), valueText, valueText,
                    passed.ToString(), passed.ToString(), passed.ToString(), passed.ToString(), valueText
                })))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Builds a new get-member call site on every call, using SequenceChecker as the binding
        /// context for member access.
        /// </summary>
        private static object ReadDynamicMember(object target, int nameKey)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Invokes a method with no arguments; an unknown member makes the binder throw a
        /// RuntimeBinderException.
        /// </summary>
        private static object CallDynamicMember(object target, int nameKey)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The argument binds by its compile-time type TArgument, so the (object)0 casts at the
        /// call sites bind as object rather than int.
        /// </summary>
        private static object CallDynamicMember<TArgument>(object target, int nameKey, TArgument argument)
        {
            CallSite<Func<CallSite, object, TArgument, object>> site = CallSite<Func<CallSite, object, TArgument, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new CSharpArgumentInfo[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        /// <summary>
        /// ResultDiscarded drops any return value; the values the callee writes come back through
        /// first and second.
        /// </summary>
        private static void CallDynamicMemberWithPair(object target, int nameKey, ref object first, ref object second)
        {
            CallSite<DynamicPairCall> site = CallSite<DynamicPairCall>.Create(
                Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(nameKey), null, typeof(SequenceChecker),
                    new CSharpArgumentInfo[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null)
                    }));
            site.Target(site, target, ref first, ref second);
        }
    }
}
