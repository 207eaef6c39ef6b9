/*
 * Scores one question by walking a dynamically typed input held in StateHolder.Keys. Validate11
 * reads two text members from Input and stores its item in Keys.ItemValue. It then requires
 * exactly one element whose name matches one of two table strings and whose first three values lie
 * near fixed targets. A branch on the input text then picks either a numeric test of that element
 * or a pair of flag tests, and a pass sets the score to 1. Most dynamic operations go through the
 * nested Validate11Sites helpers, which build each runtime-binder call site on first use and reuse
 * it. The score and a text built from it go to ResultReporter.Report, whose answer sets the return
 * value.
 */
namespace Validation
{
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal static partial class SequenceChecker
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true, otherwise 0; score ends as 0 or
        /// 1 because the two increment paths sit in opposite branches and each fires at most once.
        /// </summary>
        public static int Validate11(int questionIndex)
        {
            // Both texts are read after the null check on Input, so a null Input returns 0 without
            // any dynamic member access on it.
            string inputText = null;
            string secondText = null;
            int score = 0;
            // Stays empty unless all three value checks pass, so earlier failures add nothing from
            // it to the reported text.
            string valueText = "";
            double[] values = null;
            if (Validate11Sites.IsTrue(Validate11Sites.NotEqual(StateHolder.Keys.Input, null)))
            {
                inputText = Validate11Sites.ToText(Validate11Sites.InputText(StateHolder.Keys.Input));
                secondText = Validate11Sites.ToText(Validate11Sites.SecondText(StateHolder.Keys.Input));
                Record record = StateHolder.Keys;
                // ItemValue has to be set before any FirstElement call, because FirstElement reads
                // it back through StateHolder.Keys on every call instead of taking a local.
                record.ItemValue = Validate11Sites.Item(StateHolder.Keys.Input);
                // Exactly one element is required; zero or several elements skip straight to
                // reporting with score 0.
                if (Validate11Sites.IsTrue(Validate11Sites.EqualsInt(Validate11Sites.Count(Validate11Sites.Items(StateHolder.Keys.ItemValue)), 1)))
                {
                    // The element's name member is invoked with no arguments and its result
                    // compared with a lower-cased table string; the comparison result stays
                    // dynamic until IsTrue tests it.
                    object match = Validate11Sites.EqualsText(Validate11Sites.InvokeNoArgs(Validate11Sites.Name(Validate11Sites.FirstElement())), StringTable.Decode(284209).ToLower());
                    // The right side runs only when the first name test fails, so Or then
                    // effectively yields the second name comparison.
                    if (Validate11Sites.IsTrue(match)
                        || Validate11Sites.IsTrue(Validate11Sites.Or(match, Validate11Sites.EqualsText(Validate11Sites.InvokeNoArgs(Validate11Sites.Name(Validate11Sites.FirstElement())), StringTable.Decode(284351).ToLower()))))
                    {
                        // The converted array must hold at least three entries for the index
                        // checks below.
                        values = Validate11Sites.ToDoubleArray(Validate11Sites.Values(Validate11Sites.FirstElement()));
                        // Comparisons are strict with a 0.2 window: 425.15 passes (difference
                        // 0.15), while 425.2 or 424.8 fails.
                        if ((Math.Abs(values[0] - 425.0) < 0.2) && (Math.Abs(values[1] - 320.0) < 0.2))
                        {
                            if (Math.Abs(values[2] - 200.0) < 0.2)
                            {
                                // The cast truncates toward zero, so 425.19 gives "425" but 424.85
                                // gives "424".
                                valueText = ((int) values[0]).ToString();
                                // The sliced, lower-cased input text is compared with two table
                                // strings; a match chooses the numeric test on the element,
                                // anything else the flag test.
                                if ((MaintenanceRunner.Mid(inputText.ToLower(), 1, 4) == StringTable.Decode(284200)) || (MaintenanceRunner.Mid(inputText.ToLower(), 1, 4) == StringTable.Decode(281292)))
                                {
                                    // The first element is converted through
                                    // DynamicCallSites.ToInt and must equal 481 for the point.
                                    if (DynamicCallSites.ToInt(Validate11Sites.FirstElement()) == 481)
                                    {
                                        score++;
                                    }
                                }
                                else
                                {
                                    // FirstFlag must equal 16; the result is kept as a dynamic
                                    // object so it can feed the And below.
                                    match = Validate11Sites.EqualsInt(Validate11Sites.FirstFlag(Validate11Sites.FirstElement()), 16);
                                    object combined;
                                    // Gives && its short-circuit: when match is false, SecondFlag
                                    // is never read and match itself becomes the result; otherwise
                                    // And combines it with SecondFlag equal to 31.
                                    if (!Validate11Sites.IsFalse(match))
                                    {
                                        combined = Validate11Sites.And(match, Validate11Sites.EqualsInt(Validate11Sites.SecondFlag(Validate11Sites.FirstElement()), 31));
                                    }
                                    else
                                    {
                                        combined = match;
                                    }
                                    if (Validate11Sites.IsTrue(combined))
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                }
                // The text holds score thirteen times and valueText seven times in a fixed
                // pattern: with score 0 and empty valueText it is thirteen zeros, and with score 1
                // and valueText "425" it is "1425425111425114251425111111425425".
                if (ResultReporter.Report(questionIndex, score, score.ToString() + valueText + valueText + score + score + score + valueText + score + score + valueText + score + valueText + score + score + score + score + score + score + valueText + valueText))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Caches one dynamic call site per operation or member, creating each on first use with
        /// SequenceChecker as the binding context; later calls go straight to the cached site's
        /// Target.
        /// </summary>
        private static class Validate11Sites
        {
            /// <summary>
            /// Each field belongs to one helper below; a site is bound to one operation or member
            /// name, so fields are never shared between helpers.
            /// </summary>
            private static CallSite<Func<CallSite, object, string>> textConversion;
            private static CallSite<Func<CallSite, object, double[]>> arrayConversion;
            private static CallSite<Func<CallSite, object, bool>> truthTest;
            private static CallSite<Func<CallSite, object, bool>> falsityTest;
            private static CallSite<Func<CallSite, object, object, object>> notEqualTest;
            private static CallSite<Func<CallSite, object, int, object>> equalIntTest;
            private static CallSite<Func<CallSite, object, string, object>> equalTextTest;
            private static CallSite<Func<CallSite, object, object, object>> orOperation;
            private static CallSite<Func<CallSite, object, object, object>> andOperation;
            private static CallSite<Func<CallSite, object, object>> inputTextMember;
            private static CallSite<Func<CallSite, object, object>> secondTextMember;
            private static CallSite<Func<CallSite, object, object>> itemMember;
            private static CallSite<Func<CallSite, object, object>> itemsMember;
            private static CallSite<Func<CallSite, object, object>> countMember;
            private static CallSite<Func<CallSite, object, object>> nameMember;
            private static CallSite<Func<CallSite, object, object>> valuesMember;
            private static CallSite<Func<CallSite, object, object>> firstFlagMember;
            private static CallSite<Func<CallSite, object, object>> secondFlagMember;
            private static CallSite<Func<CallSite, object, object>> noArgsInvoke;
            private static CallSite<Func<CallSite, object, object, object>> elementInvoke;

            public static string ToText(object value)
            {
                if (textConversion == null)
                {
                    // Implicit conversion to string, resolved at runtime against the value's
                    // actual type.
                    textConversion = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
                }
                return textConversion.Target(textConversion, value);
            }

            public static double[] ToDoubleArray(object value)
            {
                if (arrayConversion == null)
                {
                    // ConvertExplicit allows a cast-style conversion to double[], where ToText
                    // asks only for an implicit one.
                    arrayConversion = CallSite<Func<CallSite, object, double[]>>.Create(Binder.Convert(CSharpBinderFlags.ConvertExplicit, typeof(double[]), typeof(SequenceChecker)));
                }
                return arrayConversion.Target(arrayConversion, value);
            }

            public static bool IsTrue(object value)
            {
                if (truthTest == null)
                {
                    // Turns a dynamic result into a bool for if conditions and for the left side
                    // of ||.
                    truthTest = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                return truthTest.Target(truthTest, value);
            }

            public static bool IsFalse(object value)
            {
                if (falsityTest == null)
                {
                    // Used only to decide whether the && emulation in Validate11 may skip its
                    // right operand.
                    falsityTest = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsFalse, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                return falsityTest.Target(falsityTest, value);
            }

            public static object NotEqual(object left, object right)
            {
                if (notEqualTest == null)
                {
                    // The right argument is flagged Constant because callers pass the literal
                    // null.
                    notEqualTest = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.NotEqual, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null) }));
                }
                return notEqualTest.Target(notEqualTest, left, right);
            }

            public static object EqualsInt(object left, int right)
            {
                if (equalIntTest == null)
                {
                    // The int argument is bound by its compile-time type as a constant, so the
                    // comparison is resolved as dynamic == int.
                    equalIntTest = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                }
                return equalIntTest.Target(equalIntTest, left, right);
            }

            public static object EqualsText(object left, string right)
            {
                if (equalTextTest == null)
                {
                    // The string's compile-time type is kept, so a null right operand still binds
                    // as a string comparison.
                    equalTextTest = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }
                return equalTextTest.Target(equalTextTest, left, right);
            }

            public static object Or(object left, object right)
            {
                // Only called after IsTrue found the left side false, so the result is the right
                // operand's truth.
                return Logical(ref orOperation, System.Linq.Expressions.ExpressionType.Or, left, right);
            }

            public static object And(object left, object right)
            {
                // Only called after IsFalse found the left side not false.
                return Logical(ref andOperation, System.Linq.Expressions.ExpressionType.And, left, right);
            }

            public static object InputText(object target)
            {
                return GetMember(ref inputTextMember, 279759, target);
            }

            public static object SecondText(object target)
            {
                return GetMember(ref secondTextMember, 117171, target);
            }

            public static object Item(object target)
            {
                return GetMember(ref itemMember, 279143, target);
            }

            public static object Items(object target)
            {
                return GetMember(ref itemsMember, 279774, target);
            }

            public static object Count(object target)
            {
                return GetMember(ref countMember, 93794, target);
            }

            public static object Name(object target)
            {
                return GetMember(ref nameMember, 279795, target);
            }

            public static object Values(object target)
            {
                return GetMember(ref valuesMember, 283347, target);
            }

            public static object FirstFlag(object target)
            {
                return GetMember(ref firstFlagMember, 284307, target);
            }

            public static object SecondFlag(object target)
            {
                return GetMember(ref secondFlagMember, 284282, target);
            }

            public static object InvokeNoArgs(object target)
            {
                if (noArgsInvoke == null)
                {
                    // Invokes a method, named by a table string, on the target with no further
                    // arguments.
                    noArgsInvoke = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                return noArgsInvoke.Target(noArgsInvoke, target);
            }

            public static object ElementAt(object target, object index)
            {
                if (elementInvoke == null)
                {
                    // The index is passed as a second argument using its compile-time type,
                    // object, with the boxed int inside.
                    elementInvoke = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                }
                return elementInvoke.Target(elementInvoke, target, index);
            }

            public static object FirstElement()
            {
                // Nothing is cached here: every call repeats the Items lookup and the element
                // fetch at index 0 from the current ItemValue.
                return ElementAt(Items(StateHolder.Keys.ItemValue), 0);
            }

            private static object Logical(ref CallSite<Func<CallSite, object, object, object>> site, System.Linq.Expressions.ExpressionType operation, object left, object right)
            {
                if (site == null)
                {
                    // BinaryOperationLogical marks the operation as the combining step of && or
                    // ||, after the caller has already run IsTrue or IsFalse on the left side.
                    site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, operation, typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                return site.Target(site, left, right);
            }

            /// <summary>
            /// The ref parameter lets one helper fill the caller's own cache field, so each member
            /// name keeps a separately bound site.
            /// </summary>
            private static object GetMember(ref CallSite<Func<CallSite, object, object>> site, int nameId, object target)
            {
                if (site == null)
                {
                    // The member name is decoded once, when the site is built; later calls reuse
                    // that binding whatever nameId is passed.
                    site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameId), typeof(SequenceChecker), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                return site.Target(site, target);
            }
        }
    }
}
