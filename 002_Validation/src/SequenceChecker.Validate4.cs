using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    /// <summary>
    /// Grades one task through late binding. Every member name is looked up in StringTable at run
    /// time, so a renamed member only fails when this runs.
    /// </summary>
    static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when Input is not null and the reporter accepts the result. A failed
        /// check still reports, with a count of 0.
        /// </summary>
        public static int Validate4(int taskIndex)
        {
            string firstText = (dynamic)StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, 279759) : null;
            string secondText = (dynamic)StateHolder.Keys.Input != null ? GetMember(StateHolder.Keys.Input, 117171) : null;
            int matchCount = 0;
            string matchedText = "";
            if ((dynamic)StateHolder.Keys.Input != null)
            {
                // The checks are nested, so each one runs only if the one before it passed. The
                // count rises at most once.
                if (GetMember(GetMember(StateHolder.Keys.ItemValue, 279774), 93794) == 2)
                {
                    // This is an exact equality test on the value, with no tolerance.
                    if (GetMember(InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)1), 285218) == 0.5)
                    {
                        // A static System.Math member is applied to the difference from 0.959. A
                        // result up to 0.001 passes, so, for example, 0.9595 gives 0.0005, which
                        // is within range.
                        if (InvokeStatic(
                                typeof(System.Math),
                                192245,
                                GetMember(InvokeMember(GetMember(StateHolder.Keys.ItemValue, 279774), 228717, (object)1), 285243) - 0.959
                            ) <= 0.001)
                        {
                            // Only the expected text is lowercased here. The candidate's value
                            // must already match it exactly.
                            if (InvokeMember(
                                    InvokeMember(
                                        GetMember(GetMember(StateHolder.Keys.ItemValue, 285161), 134116),
                                        182977),
                                    192349
                                ) == StringTable.Decode(290260).ToLower())
                            {
                                // The same member chain is evaluated again rather than reused from
                                // the check above.
                                matchedText = InvokeMember(
                                    InvokeMember(
                                        GetMember(GetMember(StateHolder.Keys.ItemValue, 285161), 134116),
                                        182977),
                                    192349);
                                matchCount++;
                            }
                        }
                    }
                }
                // The signature is built from the count and the matched text. With a count of 1
                // and text "x" it is "2x11x1x1". With a count of 0 and empty text it is "00000".
                if (ResultReporter.Report(
                    taskIndex,
                    matchCount,
                    string.Concat(new string[]
                    {
                        (matchCount + matchCount).ToString(),
                        matchedText,
                        matchCount.ToString(),
                        matchCount.ToString(),
                        matchedText.ToString(),
                        matchCount.ToString(),
                        matchedText,
                        matchCount.ToString()
                    }).ToString()))
                {
                    return 1;
                }
            }
            // This is reached when Input is null or the reporter rejects the result.
            return 0;
        }

        private static dynamic InvokeStatic(Type type, int nameId, object argument)
        {
            // IsStaticType makes the binder treat the first argument as the type itself, so the
            // member is called statically.
            CallSite<Func<CallSite, Type, object, object>> site = CallSite<Func<CallSite, Type, object, object>>.Create(
                Binder.InvokeMember(
                    CSharpBinderFlags.None,
                    StringTable.Decode(nameId),
                    null,
                    typeof(SequenceChecker),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
                    }));
            return site.Target(site, type, argument);
        }
    }
}
