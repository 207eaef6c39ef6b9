/*
 * Grades one answer by walking an object graph held in StateHolder.Keys.Input through late-bound
 * member reads and calls, with every member name produced by StringTable.Decode. Verify2 first
 * stores one member of the input in StateHolder.Keys.ItemValue and then runs its checks against
 * that stored value. The checks require a count of 3, a coordinate pair close to (4.5, -6.5), a
 * matching cell string and a nested count of 3. The resulting score and a report string go to
 * ResultReporter.Report. The nested Verify2Access helpers do each dynamic lookup by building a C#
 * binder call site on the spot.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        /// <summary>
        /// Awards at most one point: score goes from 0 to 1 only when every nested check passes, and
        /// the method returns 1 only when the report call accepts that score.
        /// </summary>
        public static int Verify2(int index) {
            string firstValue = StateHolder.Keys.Input != null ? Verify2Access.Get(StateHolder.Keys.Input, StringTable.Decode(279759)) : null;
            string secondValue = StateHolder.Keys.Input != null ? Verify2Access.Get(StateHolder.Keys.Input, StringTable.Decode(117171)) : null;
            int score = 0;
            string answer = "";
            double[] point = null;
            if (StateHolder.Keys.Input != null) {
                // StateHolder.Keys.ItemValue is overwritten on every call that sees a non-null
                // input, before any check runs, so the later lookups read this shared field rather
                // than Input.
                StateHolder.Keys.ItemValue = Verify2Access.Get(StateHolder.Keys.Input, StringTable.Decode(279143));
                // The whole answer check is skipped unless this dynamic count is exactly 3; any
                // other count leaves score at 0 and answer empty.
                if (Verify2Access.Get(Verify2Access.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) == 3) {
                    // Inside this branch the count is 3, so the no-argument member is invoked on 3
                    // * 3 = 9; the dynamic result is converted to string at runtime.
                    answer = Verify2Access.Invoke(Verify2Access.Get(Verify2Access.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(93794)) * 3, StringTable.Decode(182977));
                    // The member read here must hold a double[] at runtime, or the cast throws
                    // instead of lowering the score.
                    point = (double[])Verify2Access.Get(Verify2Access.Invoke(Verify2Access.Get(StateHolder.Keys.ItemValue, StringTable.Decode(279774)), StringTable.Decode(228717), (object)2), StringTable.Decode(283491));
                    // Each tolerance test is strict, so point[0] passes only strictly between 4.48
                    // and 4.52, and point[1] only strictly between -6.52 and -6.48.
                    if (Math.Abs(point[0] - 4.5) < 0.02) {
                        if (Math.Abs(point[1] - -6.5) < 0.02) {
                            dynamic cell = Verify2Access.Invoke(Verify2Access.Invoke(Verify2Access.Get(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), (object)3), StringTable.Decode(228717), (object)6);
                            if (Verify2Access.Invoke(Verify2Access.Get(cell, StringTable.Decode(283520)), StringTable.Decode(192349)) == StringTable.Decode(283550).ToLower()) {
                                // The same lookup chain as cell is evaluated a second time, so
                                // each member along it is invoked again.
                                dynamic target = Verify2Access.Invoke(Verify2Access.Invoke(Verify2Access.Get(StateHolder.Keys.ItemValue, StringTable.Decode(283537)), StringTable.Decode(228717), (object)3), StringTable.Decode(228717), (object)6);
                                if (Verify2Access.Get(Verify2Access.Get(target, StringTable.Decode(283586)), StringTable.Decode(283565)) == 3) {
                                    score++;
                                }
                            }
                        }
                    }
                }
                // The report string repeats score and answer in a fixed order; with a full score it starts
                // with "4", since score + score + score + score is 4 when score is 1.
                if (ResultReporter.Report(index, score, string.Concat(new string[] {
                        (score + score + score + score).ToString(), answer, score.ToString(), answer, score.ToString(), score.ToString(), answer.ToString(),
                        score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(),
                        score.ToString(), answer, score.ToString() }))) {
                    return 1;
                }
            }

            // Reached when the input is null or when Report rejects the result.
            return 0;
        }

        private static class Verify2Access {
            /// <summary>
            /// A new call site is created on every call, with SequenceChecker as the binding
            /// context that decides which members are accessible.
            /// </summary>
            public static dynamic Get(object target, string name) {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.GetMember(CSharpBinderFlags.None, name, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            /// <summary>
            /// Invokes a parameterless member and returns its result; the null argument means no
            /// generic type arguments are supplied.
            /// </summary>
            public static dynamic Invoke(object target, string name) {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            public static dynamic Invoke(object target, string name, object argument) {
                // The receiver is bound by its runtime type, while the single argument is flagged
                // to bind by its compile-time type.
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                    Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(SequenceChecker),
                        new[] {
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                            CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                        }));
                return site.Target(site, target, argument);
            }
        }
    }
}
