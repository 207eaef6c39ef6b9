using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateSequence4(int questionIndex)
        {
            dynamic input = StateHolder.Keys.Input;
            string firstProperty = input != null ? Sequence4Sites.Get(input, 279759) : null;
            string secondProperty = input != null ? Sequence4Sites.Get(input, 117171) : null;
            int passed = 0;
            string countText = "";
            double[] values = null;
            if (input != null)
            {
                StateHolder.Keys.ItemValue = Sequence4Sites.Get(input, 279143);
                // The list's count must equal 3 before anything else is read; otherwise passed
                // stays 0 but Report is still called.
                if (Sequence4Sites.Get(Sequence4Sites.Get(StateHolder.Keys.ItemValue, 279774), 93794) == 3)
                {
                    countText = Sequence4Sites.Invoke(Sequence4Sites.Get(Sequence4Sites.Get(StateHolder.Keys.ItemValue, 279774), 93794), 182977);
                    // Only the expected side is lowercased, so the member result on each item must
                    // already match the lowercase form exactly.
                    if (Sequence4Sites.Invoke(Sequence4Sites.Get(Sequence4Sites.Item(1), 279795), 192349) == StringTable.Decode(280441).ToLower()
                        && Sequence4Sites.Invoke(Sequence4Sites.Get(Sequence4Sites.Item(2), 279795), 192349) == StringTable.Decode(280441).ToLower())
                    {
                        // Each scalar's difference from its fixed value must give a runtime Math
                        // result below 0.002, a tenth of the 0.02 tolerance used for array
                        // components.
                        if (Sequence4Sites.InvokeMath(192245, Sequence4Sites.Get(Sequence4Sites.Item(1), 280458) - 627.33743805109) < 0.002
                            && Sequence4Sites.InvokeMath(192245, Sequence4Sites.Get(Sequence4Sites.Item(2), 280458) - 449.238631605694) < 0.002)
                        {
                            // The cast throws if the member is not a double[], and arrays shorter
                            // than three elements throw on indexing, so malformed input ends in an
                            // exception rather than a 0 result.
                            values = (double[])Sequence4Sites.Get(Sequence4Sites.Item(1), 280471);
                            if (Math.Abs(values[0] - 575.33743805109) < 0.02)
                            {
                                if (Math.Abs(values[1] - (-149.238631605694)) < 0.02)
                                {
                                    if (Math.Abs(values[2] - 733.646908018022) < 0.02)
                                    {
                                        // Same y and z as the array above, but x must be -52.0;
                                        // note 627.33743805109 − 575.33743805109 = 52.
                                        values = (double[])Sequence4Sites.Get(Sequence4Sites.Item(1), 280492);
                                        if (Math.Abs(values[0] - (-52.0)) < 0.02)
                                        {
                                            if (Math.Abs(values[1] - (-149.238631605694)) < 0.02 && Math.Abs(values[2] - 733.646908018022) < 0.02)
                                            {
                                                // For item 2, x and z match item 1's first array
                                                // while y must be 300.0; 449.238631605694 − 300.0
                                                // gives the 149.238631605694 magnitude used for y
                                                // elsewhere.
                                                values = (double[])Sequence4Sites.Get(Sequence4Sites.Item(2), 280471);
                                                if (Math.Abs(values[0] - 575.33743805109) < 0.02)
                                                {
                                                    if (Math.Abs(values[1] - 300.0) < 0.02)
                                                    {
                                                        if (Math.Abs(values[2] - 733.646908018022) < 0.02)
                                                        {
                                                            // Item 2's second array must equal item 1's first
                                                            // array within 0.02 on all three components.
                                                            values = (double[])Sequence4Sites.Get(Sequence4Sites.Item(2), 280492);
                                                            if (Math.Abs(values[0] - 575.33743805109) < 0.02 && Math.Abs(values[1] - (-149.238631605694)) < 0.02)
                                                            {
                                                                if (Math.Abs(values[2] - 733.646908018022) < 0.02)
                                                                {
                                                                    // Truncates toward zero, so 575.337… becomes "575".
                                                                    countText = ((int)values[0]).ToString();
                                                                    passed++;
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
                        }
                    }
                }
                // Twenty pieces are joined; on success passed+passed gives "2", so the string
                // begins "2575111115751575…"; on failure it starts with "0" followed by zeros and
                // whatever countText held.
                if (ResultReporter.Report(questionIndex, passed, string.Concat(new string[]
                {
                    (passed + passed).ToString(), countText, passed.ToString(), passed.ToString(), passed.ToString(), passed.ToString(), countText,
                    passed.ToString(), countText.ToString(), passed.ToString(), passed.ToString(), countText, passed.ToString(), passed.ToString(),
                    passed.ToString(), passed.ToString(), passed.ToString(), countText, passed.ToString(), countText
                }).ToString()))
                {
                    return 1;
                }
            }
            // Reached when input is null, in which case Report is never called, or when Report
            // returns false.
            return 0;
        }

        private static class Sequence4Sites
        {
            /// <summary>
            /// Re-reads the list from ItemValue on every call and invokes one of its members with
            /// the position as the argument.
            /// </summary>
            internal static object Item(int position)
            {
                object list = Get(StateHolder.Keys.ItemValue, 279774);
                return Invoke(list, 228717, (object)position);
            }

            internal static dynamic Get(object target, int nameKey)
            {
                // A new CallSite is created on every call, so binding is redone each time;
                // typeof(SequenceChecker) sets the accessibility context, and a null target makes
                // the binder throw.
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            internal static dynamic Invoke(object target, int nameKey)
            {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            internal static dynamic Invoke(object target, int nameKey, object argument)
            {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, argument);
            }

            internal static dynamic InvokeMath(int nameKey, object argument)
            {
                // IsStaticType makes the binder treat the first argument as the Math type itself,
                // so the decoded name resolves to a static Math method.
                CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, typeof(Math), argument);
            }
        }
    }
}
