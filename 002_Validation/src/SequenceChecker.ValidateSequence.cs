/*
 * Reads members of the shared StateHolder.Keys.Input object by late binding and tests one item
 * inside it against an expected name, size, position and call result. It passes the match count
 * and a derived string to ResultReporter.Report. It returns 1 only when that call returns true,
 * otherwise 0.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal static partial class SequenceChecker
    {
        public static int ValidateSequence(int checkId)
        {
            string firstText = StateHolder.Keys.Input != null ? GetDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondText = StateHolder.Keys.Input != null ? GetDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int matchCount = 0;
            string matchText = "";
            double[] values = default(double[]);
            if (StateHolder.Keys.Input != null)
            {
                // The value is stored in shared state rather than a local, and the item lookups
                // below read it back from there.
                StateHolder.Keys.ItemValue = GetDynamicMember((object)StateHolder.Keys.Input, StringTable.Decode(279143));
                // This is a dynamic comparison, so a missing member or a type that cannot be
                // compared with 3 fails at runtime, not at compile time.
                if (GetDynamicMember((object)GetDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 3)
                {
                    object item = InvokeDynamicMember((object)GetDynamicMember((object)StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), 2);
                    // Both sides are lower-cased, so the name match ignores case.
                    if (DynamicCallSites.GetName(item).ToLower() == StringTable.Decode(281004).ToLower())
                    {
                        values = DynamicCallSites.GetSize(item);
                        // Each axis must lie within 0.002 of 10, so 10.001 passes and 10.003
                        // fails.
                        if (Math.Abs(values[0] - 10d) < 0.002)
                            if (Math.Abs(values[1] - 10d) < 0.002)
                                if (Math.Abs(values[2] - 10d) < 0.002)
                                {
                                    values = DynamicCallSites.GetPosition(item);
                                    if (Math.Abs(values[0] - 7d) < 0.002)
                                        if (Math.Abs(values[1] - 13d) < 0.002)
                                            if (Math.Abs(values[2] - 0d) < 0.002)
                                            {
                                                // The casts throw if the call returns something
                                                // other than an object array holding ints.
                                                object[] results = (object[])InvokeDynamicMember(item, StringTable.Decode(281115));
                                                if (1 == (int)results[0] && 9 == (int)results[1])
                                                {
                                                    matchText = ((int)results[1]).ToString();
                                                    ++matchCount;
                                                }
                                            }
                                }
                    }
                }
                // Addition runs left to right, so the first three counts are summed before any
                // string joins. A match yields 3 followed by "9", so the text starts "39". With no
                // match, every part is a 0 or an empty string, so the text is all zeros.
                if (ResultReporter.Report(checkId, matchCount, matchCount + matchCount + matchCount + matchText + matchCount + matchText + matchText + matchCount + matchCount + matchText + matchCount + matchCount + matchText + matchCount + matchCount + matchText + matchCount + matchCount + matchCount + matchCount + matchCount))
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Builds a new call site on each call and binds with SequenceChecker as the access
        /// context. A member that cannot be found raises a RuntimeBinderException.
        /// </summary>
        private static dynamic GetDynamicMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
