/*
 * Validate12 checks a dynamically typed value held in StateHolder.Keys.Input and reports a score
 * of 0 or 1, plus a derived code, through ResultReporter. Every member read, method call,
 * conversion and operator goes through Validate12Sites, which builds a C# runtime-binder call site
 * on each call. Member names come from StringTable.Decode by integer key. The value read from
 * Input is stored in the shared StateHolder.Keys.ItemValue before ItemMatches runs, because
 * ItemMatches reads its entries from there.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        /// <summary>
        /// Returns 1 only when Input is non-null and ResultReporter.Report returns true, and 0
        /// otherwise. The attempt value is passed to Report unchanged.
        /// </summary>
        public static int Validate12(int attempt) {
            int score = 0;
            string answer = "";
            // A null Input skips the checks and the report alike, so nothing is reported for this
            // attempt.
            if (Validate12Sites.IsTrue(Validate12Sites.NotEqual((object)StateHolder.Keys.Input, null))) {
                // These conversions keep no result, but a value that cannot be converted to string
                // makes the runtime binder throw before the later steps run.
                Validate12Sites.ToText(Validate12Sites.Get((object)StateHolder.Keys.Input, 279759));
                Validate12Sites.ToText(Validate12Sites.Get((object)StateHolder.Keys.Input, 117171));
                // ItemMatches reads from this shared static, so this assignment must come before
                // either ordering check.
                StateHolder.Keys.ItemValue = Validate12Sites.Get((object)StateHolder.Keys.Input, 279143);
                // Exactly two entries are required. Any other count leaves score at 0 and answer empty, but
                // the result is still reported.
                if (Validate12Sites.IsTrue(Validate12Sites.Equal(Validate12Sites.Get(Validate12Sites.Get((object)StateHolder.Keys.ItemValue, 279774), 93794), 2))) {
                    // answer is derived from the entry count times 4, so it is only computed when the
                    // count is 2 (2 * 4 = 8).
                    answer = Validate12Sites.ToText(Validate12Sites.Call(Validate12Sites.Multiply(Validate12Sites.Get(Validate12Sites.Get((object)StateHolder.Keys.ItemValue, 279774), 93794), 4), 182977));
                    // For example, if entry 0 is 1450983.4 and entry 1 is 806022.8, both differ
                    // from the expected values by less than 0.2, so score becomes 1.
                    if (Validate12Sites.ItemMatches(0, 1450983.32593518) && Validate12Sites.ItemMatches(1, 806022.883542259)) {
                        score++;
                    }
                    // The swapped order is tried only if the direct order failed, so score never
                    // exceeds 1.
                    if (score <= 0) {
                        if (Validate12Sites.ItemMatches(1, 1450983.32593518) && Validate12Sites.ItemMatches(0, 806022.883542259)) {
                            score++;
                        }
                    }
                }
                // The verification code is built from score and answer. With score = 1 it starts with "3", with
                // score = 0 it starts with "0", and answer is empty unless the count check passed.
                // Reordering this array changes every code issued.
                if (ResultReporter.Report(attempt, score, string.Concat(new string[] { (score + score + score).ToString(), answer, score.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), answer.ToString(), score.ToString(), score.ToString(), answer, score.ToString(), answer, score.ToString(), score.ToString(), score.ToString(), score.ToString(), score.ToString() }))) {
                    return 1;
                }
            }
            return 0;
        }

        private static class Validate12Sites {
            /// <summary>
            /// A failed label comparison returns false before any numeric conversion is tried. The
            /// value test is strict: 1450983.45 against 1450983.32593518 differs by about 0.124 and
            /// passes, while 1450983.6 differs by about 0.274 and fails.
            /// </summary>
            public static bool ItemMatches(int index, double expected) {
                object label = Get(Call(Get((object)StateHolder.Keys.ItemValue, 279774), 228717, index), 279795);
                if (!IsTrue(Equal(Call(label, 192349), StringTable.Decode(280265).ToLower()))) {
                    return false;
                }
                // The numeric test converts the indexed entry itself, not the member read for the
                // label comparison.
                object item = Call(Get((object)StateHolder.Keys.ItemValue, 279774), 228717, index);
                return System.Math.Abs(DynamicCallSites.ToDouble(item) - expected) < 0.2;
            }

            /// <summary>
            /// A fresh call site is created on every call and bound against the runtime type of
            /// target, with SequenceChecker as the accessibility context. A member that cannot be
            /// found makes the binder throw.
            /// </summary>
            public static object Get(object target, int nameKey) {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            /// <summary>
            /// Invokes a parameterless method, named by the decoded key, on the runtime type of
            /// target.
            /// </summary>
            public static object Call(object target, int nameKey) {
                CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, target);
            }

            /// <summary>
            /// The receiver is bound by its runtime type, while the single argument is flagged to
            /// bind by its compile-time type.
            /// </summary>
            public static object Call(object target, int nameKey, object argument) {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, target, argument);
            }

            /// <summary>
            /// Binder.Convert without explicit flags performs an implicit conversion to string,
            /// which throws at runtime if none exists.
            /// </summary>
            public static string ToText(object value) {
                CallSite<Func<CallSite, object, string>> site = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
                return site.Target(site, value);
            }

            /// <summary>
            /// The comparison helpers return object, so their results pass through here to become a
            /// bool usable in if conditions.
            /// </summary>
            public static bool IsTrue(object value) {
                CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                return site.Target(site, value);
            }

            /// <summary>
            /// The right operand is flagged as a constant, matching its use with the null literal.
            /// </summary>
            public static object NotEqual(object left, object right) {
                CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null) }));
                return site.Target(site, left, right);
            }

            /// <summary>
            /// The int operand is bound as a compile-time constant, so a left value of 2 compares
            /// equal to 2 under normal numeric rules.
            /// </summary>
            public static object Equal(object left, int right) {
                CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                return site.Target(site, left, right);
            }

            /// <summary>
            /// The right operand binds with its compile-time type string, so a string on the left
            /// compares by string equality.
            /// </summary>
            public static object Equal(object left, string right) {
                CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                return site.Target(site, left, right);
            }

            /// <summary>
            /// Without the CheckedContext flag the multiplication is unchecked. For example, a
            /// count of 2 times 4 gives 8.
            /// </summary>
            public static object Multiply(object left, int right) {
                CallSite<Func<CallSite, object, int, object>> site = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Multiply, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                return site.Target(site, left, right);
            }
        }
    }
}
