/*
 * Scores a dynamically typed input held in StateHolder.Keys for the given question and passes the
 * score to ResultReporter.Report, returning 1 only when that call returns true. Every member read,
 * method call, comparison and conversion goes through a DLR call site that is built lazily and
 * kept in a static field of CallSiteCache17, so binding happens at run time against the input's
 * actual type. Members are named below by the StringTable.Decode key that yields their name. The
 * checks form nested gates on a three-element collection: an element count, two string groups, an
 * out-parameter call with six coordinates, three integer fields and three numeric values, with a
 * looser tally loop as a fallback.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal static partial class SequenceChecker {
        /// <summary>
        /// Returns 0 without reporting when Input is a null reference or when the dynamic != null
        /// test on it is false. Otherwise Report is called exactly once, whatever matchCount
        /// reached, and its answer decides between 1 and 0. matchCount ends as 1 on a full match,
        /// as 0 when a gate before the fallback loop fails, and as the loop's own tally when that
        /// tally is not exactly 6. No exception is caught here, so a binder error, a failed cast or
        /// an index error leaves the method before Report is reached.
        /// </summary>
        public static int Validate10(int questionId) {
            // Each call site is built only when its field is still null and is then reused on
            // every later call, so the DLR can keep its per-type binding rules inside the site and
            // skip rebinding for inputs of a type it has already seen. This Convert site turns a
            // dynamic value into string by implicit conversion and throws a RuntimeBinderException
            // when the runtime type has no such conversion.
            if (CallSiteCache17.ConvertToStringA == null) {
                CallSiteCache17.ConvertToStringA = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            if (CallSiteCache17.GetFirstMemberSite == null) {
                // GetMember sites bind by name with SequenceChecker as the accessibility context,
                // so only members visible from this class can be found. StringTable.Decode runs
                // once, while the site is being created, and the resulting name is fixed inside
                // the site for every later call.
                CallSiteCache17.GetFirstMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279759), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            }
            // The cast to object makes this a plain reference test that ignores any == overload
            // the runtime type may define, unlike the dynamic != null test further down. Returning
            // here skips Report entirely, so a null Input produces no report at all.
            if ((object)StateHolder.Keys.Input == null) {
                return 0;
            }
            // Binding member 279759 on Input and converting it to string must both succeed for the
            // method to go on. A RuntimeBinderException from either step leaves the method before
            // any scoring starts.
            CallSiteCache17.ConvertToStringA.Target(CallSiteCache17.ConvertToStringA, CallSiteCache17.GetFirstMemberSite.Target(CallSiteCache17.GetFirstMemberSite, StateHolder.Keys.Input));
            if (CallSiteCache17.ConvertToStringB == null) {
                CallSiteCache17.ConvertToStringB = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            if (CallSiteCache17.GetSecondMemberSite == null) {
                CallSiteCache17.GetSecondMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(117171), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            }
            // The same requirement applies to member 117171. It is bound through its own pair of
            // sites, ConvertToStringB and GetSecondMemberSite, so each expression keeps a separate
            // DLR cache.
            CallSiteCache17.ConvertToStringB.Target(CallSiteCache17.ConvertToStringB, CallSiteCache17.GetSecondMemberSite.Target(CallSiteCache17.GetSecondMemberSite, StateHolder.Keys.Input));
            // These locals carry state across the nested gates. matchCount is the score sent to
            // Report. lengthText is folded into the report string. index drives the fallback loop.
            // firstOut and secondOut receive the coordinate arrays. Because of these defaults, a
            // failure at any gate still reaches Report with a score of 0 and an empty lengthText.
            int index = 0;
            int matchCount = 0;
            string lengthText = "";
            object firstOut = null;
            object secondOut = null;
            if (CallSiteCache17.IsTrueSiteA == null) {
                CallSiteCache17.IsTrueSiteA = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            }
            if (CallSiteCache17.NotEqualNullSite == null) {
                // The second argument is flagged Constant so the binder treats it as the null
                // literal rather than as a value of unknown type. The comparison itself is
                // dispatched on Input's runtime type, so an overloaded != operator on that type
                // decides the outcome.
                CallSiteCache17.NotEqualNullSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null) }));
            }
            // The IsTrue site turns the dynamic comparison result into a bool for the if. When it
            // is false, control skips to the final return 0 without calling Report.
            if (CallSiteCache17.IsTrueSiteA.Target(CallSiteCache17.IsTrueSiteA, CallSiteCache17.NotEqualNullSite.Target(CallSiteCache17.NotEqualNullSite, StateHolder.Keys.Input, null))) {
                Record record = StateHolder.Keys;
                if (CallSiteCache17.GetThirdMemberSite == null) {
                    CallSiteCache17.GetThirdMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279143), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                // ItemValue is taken from member 279143 of Input and stored on the record that
                // StateHolder.Keys returns. Every later check reads it back as
                // StateHolder.Keys.ItemValue rather than through the local record.
                record.ItemValue = CallSiteCache17.GetThirdMemberSite.Target(CallSiteCache17.GetThirdMemberSite, StateHolder.Keys.Input);
                if (CallSiteCache17.IsTrueSiteB == null) {
                    CallSiteCache17.IsTrueSiteB = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                if (CallSiteCache17.EqualIntSiteA == null) {
                    // Each comparison has its own site even when several are identical in shape,
                    // as EqualIntSiteA through EqualIntSiteF show. A change to one comparison
                    // therefore touches only the site built for that spot. The int literal is
                    // flagged UseCompileTimeType and Constant, so the binder takes it as an int
                    // constant instead of inspecting its boxed runtime type.
                    CallSiteCache17.EqualIntSiteA = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                }
                if (CallSiteCache17.GetLengthSiteA == null) {
                    CallSiteCache17.GetLengthSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                if (CallSiteCache17.GetValueSiteA == null) {
                    CallSiteCache17.GetValueSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                }
                // This is the first gate: member 93794 of member 279774 of ItemValue must equal 3.
                // Everything after this point, including lengthText, is computed only inside this
                // gate. When it fails, Report still runs, with matchCount 0 and lengthText left
                // empty.
                if (CallSiteCache17.IsTrueSiteB.Target(CallSiteCache17.IsTrueSiteB, CallSiteCache17.EqualIntSiteA.Target(CallSiteCache17.EqualIntSiteA, CallSiteCache17.GetLengthSiteA.Target(CallSiteCache17.GetLengthSiteA, CallSiteCache17.GetValueSiteA.Target(CallSiteCache17.GetValueSiteA, StateHolder.Keys.ItemValue)), 3))) {
                    if (CallSiteCache17.ConvertToStringC == null) {
                        CallSiteCache17.ConvertToStringC = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
                    }
                    if (CallSiteCache17.InvokeSiteA == null) {
                        // An InvokeMember site with a single argument info describes only the
                        // receiver, so method 182977 is bound as a call that takes no arguments.
                        CallSiteCache17.InvokeSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache17.MultiplySite == null) {
                        CallSiteCache17.MultiplySite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Multiply, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                    }
                    if (CallSiteCache17.GetLengthSiteB == null) {
                        CallSiteCache17.GetLengthSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache17.GetValueSiteB == null) {
                        CallSiteCache17.GetValueSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    // lengthText is the string form of calling method 182977 with no arguments on
                    // the count times 2. The gate above requires a count of 3, so the method runs
                    // on 3 * 2 = 6 whenever the member returns the same value on both reads. The
                    // Convert site then requires an implicit conversion of that result to string.
                    lengthText = CallSiteCache17.ConvertToStringC.Target(CallSiteCache17.ConvertToStringC, CallSiteCache17.InvokeSiteA.Target(CallSiteCache17.InvokeSiteA, CallSiteCache17.MultiplySite.Target(CallSiteCache17.MultiplySite, CallSiteCache17.GetLengthSiteB.Target(CallSiteCache17.GetLengthSiteB, CallSiteCache17.GetValueSiteB.Target(CallSiteCache17.GetValueSiteB, StateHolder.Keys.ItemValue)), 2)));
                    if (CallSiteCache17.IsTrueSiteC == null) {
                        CallSiteCache17.IsTrueSiteC = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache17.EqualStringSiteA == null) {
                        CallSiteCache17.EqualStringSiteA = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    if (CallSiteCache17.InvokeToLowerSiteA == null) {
                        CallSiteCache17.InvokeToLowerSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache17.GetTextSiteA == null) {
                        CallSiteCache17.GetTextSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    if (CallSiteCache17.InvokeWithArgSiteA == null) {
                        // The two argument infos are the receiver and an int index bound by its
                        // compile-time type, so method 228717 is resolved as a call with one int
                        // argument. Every element fetch in this method uses a site of this shape,
                        // created separately each time.
                        CallSiteCache17.InvokeWithArgSiteA = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                    }
                    if (CallSiteCache17.GetValueSiteC == null) {
                        CallSiteCache17.GetValueSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    object result;
                    // This is the second gate, first term. Element 0 is fetched by calling method
                    // 228717 with 0 on member 279774 of ItemValue. Method 192349 is then called
                    // with no arguments on that element's member 279795. The result is compared
                    // with Decode(279816) after string.ToLower(), which lowercases using the
                    // current culture's rules.
                    object check = CallSiteCache17.EqualStringSiteA.Target(CallSiteCache17.EqualStringSiteA, CallSiteCache17.InvokeToLowerSiteA.Target(CallSiteCache17.InvokeToLowerSiteA, CallSiteCache17.GetTextSiteA.Target(CallSiteCache17.GetTextSiteA, CallSiteCache17.InvokeWithArgSiteA.Target(CallSiteCache17.InvokeWithArgSiteA, CallSiteCache17.GetValueSiteC.Target(CallSiteCache17.GetValueSiteC, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279816).ToLower());
                    if (CallSiteCache17.IsFalseSiteA == null) {
                        CallSiteCache17.IsFalseSiteA = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    // An IsFalse test followed by a logical-And site gives short-circuit &&
                    // behavior on dynamic values. Element 1 is read only when element 0's
                    // comparison was not false. When it was false, that false value is carried on
                    // unchanged as result, so a mismatch at element 0 never reads elements 1 or 2.
                    if (!CallSiteCache17.IsFalseSiteA.Target(CallSiteCache17.IsFalseSiteA, check)) {
                        if (CallSiteCache17.LogicalAndSiteA == null) {
                            // The BinaryOperationLogical flag marks this And as the second half of
                            // a && rather than a bitwise &. It receives the already tested left
                            // value together with the right-hand comparison.
                            CallSiteCache17.LogicalAndSiteA = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.EqualStringSiteB == null) {
                            CallSiteCache17.EqualStringSiteB = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.InvokeToLowerSiteB == null) {
                            CallSiteCache17.InvokeToLowerSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.GetTextSiteB == null) {
                            CallSiteCache17.GetTextSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.InvokeWithArgSiteB == null) {
                            CallSiteCache17.InvokeWithArgSiteB = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.GetValueSiteD == null) {
                            CallSiteCache17.GetValueSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        // This is the element 1 term. Its chain mirrors element 0 through a
                        // separate set of sites, so a change to the compared member or string has
                        // to be made in every copy.
                        result = CallSiteCache17.LogicalAndSiteA.Target(CallSiteCache17.LogicalAndSiteA, check, CallSiteCache17.EqualStringSiteB.Target(CallSiteCache17.EqualStringSiteB, CallSiteCache17.InvokeToLowerSiteB.Target(CallSiteCache17.InvokeToLowerSiteB, CallSiteCache17.GetTextSiteB.Target(CallSiteCache17.GetTextSiteB, CallSiteCache17.InvokeWithArgSiteB.Target(CallSiteCache17.InvokeWithArgSiteB, CallSiteCache17.GetValueSiteD.Target(CallSiteCache17.GetValueSiteD, StateHolder.Keys.ItemValue), 1))), StringTable.Decode(279816).ToLower()));
                    } else {
                        result = check;
                    }
                    if (CallSiteCache17.IsFalseSiteB == null) {
                        CallSiteCache17.IsFalseSiteB = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                    }
                    object combined;
                    // The same short-circuit step is repeated for element 2, chained on result.
                    // combined is true only when elements 0, 1 and 2 all compared equal, in that
                    // order.
                    if (!CallSiteCache17.IsFalseSiteB.Target(CallSiteCache17.IsFalseSiteB, result)) {
                        if (CallSiteCache17.LogicalAndSiteB == null) {
                            CallSiteCache17.LogicalAndSiteB = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.EqualStringSiteC == null) {
                            CallSiteCache17.EqualStringSiteC = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.InvokeToLowerSiteC == null) {
                            CallSiteCache17.InvokeToLowerSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.GetTextSiteC == null) {
                            CallSiteCache17.GetTextSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.InvokeWithArgSiteC == null) {
                            CallSiteCache17.InvokeWithArgSiteC = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.GetValueSiteE == null) {
                            CallSiteCache17.GetValueSiteE = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        combined = CallSiteCache17.LogicalAndSiteB.Target(CallSiteCache17.LogicalAndSiteB, result, CallSiteCache17.EqualStringSiteC.Target(CallSiteCache17.EqualStringSiteC, CallSiteCache17.InvokeToLowerSiteC.Target(CallSiteCache17.InvokeToLowerSiteC, CallSiteCache17.GetTextSiteC.Target(CallSiteCache17.GetTextSiteC, CallSiteCache17.InvokeWithArgSiteC.Target(CallSiteCache17.InvokeWithArgSiteC, CallSiteCache17.GetValueSiteE.Target(CallSiteCache17.GetValueSiteE, StateHolder.Keys.ItemValue), 2))), StringTable.Decode(279816).ToLower()));
                    } else {
                        combined = result;
                    }
                    // This is the third gate: all three elements passed the first string
                    // comparison. The group below compares member 279839 of each element with
                    // Decode(279858), again after ToLower, using the same three-step short-circuit
                    // chain.
                    if (CallSiteCache17.IsTrueSiteC.Target(CallSiteCache17.IsTrueSiteC, combined)) {
                        if (CallSiteCache17.IsTrueSiteD == null) {
                            CallSiteCache17.IsTrueSiteD = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.EqualStringSiteF == null) {
                            CallSiteCache17.EqualStringSiteF = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.InvokeToLowerSiteD == null) {
                            CallSiteCache17.InvokeToLowerSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.GetNamedMemberSiteC == null) {
                            CallSiteCache17.GetNamedMemberSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (CallSiteCache17.InvokeWithArgSiteD == null) {
                            CallSiteCache17.InvokeWithArgSiteD = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                        }
                        if (CallSiteCache17.GetValueSiteF == null) {
                            CallSiteCache17.GetValueSiteF = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        // check is reused for this group's first term. Its value from the first
                        // group is no longer needed once combined has decided the previous gate.
                        check = CallSiteCache17.EqualStringSiteF.Target(CallSiteCache17.EqualStringSiteF, CallSiteCache17.InvokeToLowerSiteD.Target(CallSiteCache17.InvokeToLowerSiteD, CallSiteCache17.GetNamedMemberSiteC.Target(CallSiteCache17.GetNamedMemberSiteC, CallSiteCache17.InvokeWithArgSiteD.Target(CallSiteCache17.InvokeWithArgSiteD, CallSiteCache17.GetValueSiteF.Target(CallSiteCache17.GetValueSiteF, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279858).ToLower());
                        if (CallSiteCache17.IsFalseSiteC == null) {
                            CallSiteCache17.IsFalseSiteC = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        // If element 0 fails here, check goes straight through to result and then
                        // to combined. IsTrueSiteD then sees false without elements 1 and 2 ever
                        // being read.
                        if (!CallSiteCache17.IsFalseSiteC.Target(CallSiteCache17.IsFalseSiteC, check)) {
                            if (CallSiteCache17.LogicalAndSiteC == null) {
                                CallSiteCache17.LogicalAndSiteC = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.EqualStringSiteD == null) {
                                CallSiteCache17.EqualStringSiteD = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            if (CallSiteCache17.InvokeToLowerSiteE == null) {
                                CallSiteCache17.InvokeToLowerSiteE = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.GetNamedMemberSiteA == null) {
                                CallSiteCache17.GetNamedMemberSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.InvokeWithArgSiteE == null) {
                                CallSiteCache17.InvokeWithArgSiteE = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            if (CallSiteCache17.GetValueSiteG == null) {
                                CallSiteCache17.GetValueSiteG = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            // This term reads element 1.
                            result = CallSiteCache17.LogicalAndSiteC.Target(CallSiteCache17.LogicalAndSiteC, check, CallSiteCache17.EqualStringSiteD.Target(CallSiteCache17.EqualStringSiteD, CallSiteCache17.InvokeToLowerSiteE.Target(CallSiteCache17.InvokeToLowerSiteE, CallSiteCache17.GetNamedMemberSiteA.Target(CallSiteCache17.GetNamedMemberSiteA, CallSiteCache17.InvokeWithArgSiteE.Target(CallSiteCache17.InvokeWithArgSiteE, CallSiteCache17.GetValueSiteG.Target(CallSiteCache17.GetValueSiteG, StateHolder.Keys.ItemValue), 1))), StringTable.Decode(279858).ToLower()));
                        } else {
                            result = check;
                        }
                        if (CallSiteCache17.IsFalseSiteD == null) {
                            CallSiteCache17.IsFalseSiteD = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                        }
                        if (!CallSiteCache17.IsFalseSiteD.Target(CallSiteCache17.IsFalseSiteD, result)) {
                            if (CallSiteCache17.LogicalAndSiteD == null) {
                                CallSiteCache17.LogicalAndSiteD = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.EqualStringSiteE == null) {
                                CallSiteCache17.EqualStringSiteE = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            if (CallSiteCache17.InvokeToLowerSiteF == null) {
                                CallSiteCache17.InvokeToLowerSiteF = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.GetNamedMemberSiteB == null) {
                                CallSiteCache17.GetNamedMemberSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279839), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            if (CallSiteCache17.InvokeWithArgSiteF == null) {
                                CallSiteCache17.InvokeWithArgSiteF = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            if (CallSiteCache17.GetValueSiteH == null) {
                                CallSiteCache17.GetValueSiteH = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            // This term reads element 2. So in this group elements 0, 1
                            // and 2 are compared.
                            combined = CallSiteCache17.LogicalAndSiteD.Target(CallSiteCache17.LogicalAndSiteD, result, CallSiteCache17.EqualStringSiteE.Target(CallSiteCache17.EqualStringSiteE, CallSiteCache17.InvokeToLowerSiteF.Target(CallSiteCache17.InvokeToLowerSiteF, CallSiteCache17.GetNamedMemberSiteB.Target(CallSiteCache17.GetNamedMemberSiteB, CallSiteCache17.InvokeWithArgSiteF.Target(CallSiteCache17.InvokeWithArgSiteF, CallSiteCache17.GetValueSiteH.Target(CallSiteCache17.GetValueSiteH, StateHolder.Keys.ItemValue), 2))), StringTable.Decode(279858).ToLower()));
                        } else {
                            combined = result;
                        }
                        // This is the fourth gate: both string groups matched for all three
                        // elements. The fallback loop further down sits inside this block, so it
                        // also needs both string groups to pass.
                        if (CallSiteCache17.IsTrueSiteD.Target(CallSiteCache17.IsTrueSiteD, combined)) {
                            if (CallSiteCache17.InvokeWithOutArgsSite == null) {
                                // The site uses the ValueUpdater delegate type, whose two trailing
                                // arguments are passed by ref to match the two IsOut argument
                                // infos. This lets method 279877 write back into firstOut and
                                // secondOut. ResultDiscarded tells the binder that the call's
                                // return value is not used.
                                CallSiteCache17.InvokeWithOutArgsSite = CallSite<ValueUpdater<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsOut, null) }));
                            }
                            if (CallSiteCache17.InvokeWithArgSiteK == null) {
                                CallSiteCache17.InvokeWithArgSiteK = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                            }
                            if (CallSiteCache17.GetValueSiteM == null) {
                                CallSiteCache17.GetValueSiteM = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                            }
                            // Method 279877 is called on element 0, and the two arrays it hands
                            // back through the out arguments end up in firstOut and secondOut.
                            CallSiteCache17.InvokeWithOutArgsSite.Target(CallSiteCache17.InvokeWithOutArgsSite, CallSiteCache17.InvokeWithArgSiteK.Target(CallSiteCache17.InvokeWithArgSiteK, CallSiteCache17.GetValueSiteM.Target(CallSiteCache17.GetValueSiteM, StateHolder.Keys.ItemValue), 0), ref firstOut, ref secondOut);
                            // The explicit casts throw InvalidCastException if anything other than
                            // a double[] was written. A null value casts to null, and the first
                            // index read then throws NullReferenceException. Either exception
                            // leaves the method without reaching Report.
                            double[] firstValues = (double[])firstOut;
                            double[] secondValues = (double[])secondOut;
                            // The six coordinates are each compared with a fixed target under a
                            // strict tolerance of 0.02. For firstValues[1], 276.75 differs by
                            // about 0.0189 and passes, while 276.76 differs by about 0.0289 and
                            // fails. Reads run [0], [1], [2] of the first array, then of the
                            // second, and each nested if stops at the first miss. A short array
                            // therefore throws IndexOutOfRangeException only after its earlier
                            // entries have matched.
                            if (Math.Abs(firstValues[0] - -309.542954714329) < 0.02 && Math.Abs(firstValues[1] - 276.731098060992) < 0.02) {
                                // Comparing with 0d reduces this to |firstValues[2]| < 0.02, so
                                // both -0.019 and 0.019 pass.
                                if (Math.Abs(firstValues[2] - 0d) < 0.02) {
                                    if (Math.Abs(secondValues[0] - 369.688110173976) < 0.02) {
                                        if (Math.Abs(secondValues[1] - 865.961664040324) < 0.02) {
                                            // 500d is exactly representable, so secondValues[2]
                                            // must lie in the open interval from 499.98 to 500.02.
                                            if (Math.Abs(secondValues[2] - 500d) < 0.02) {
                                                if (CallSiteCache17.IsTrueSiteE == null) {
                                                    CallSiteCache17.IsTrueSiteE = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                if (CallSiteCache17.EqualIntSiteB == null) {
                                                    CallSiteCache17.EqualIntSiteB = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                                }
                                                if (CallSiteCache17.GetOffsetSiteA == null) {
                                                    // Each integer test takes two GetMember steps per
                                                    // element: first member 283586 of the element, then
                                                    // member 283565 of that result. Like every other
                                                    // name here, both names are fixed when the site is
                                                    // created.
                                                    CallSiteCache17.GetOffsetSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283565), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                if (CallSiteCache17.GetFieldSiteA == null) {
                                                    CallSiteCache17.GetFieldSiteA = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283586), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                if (CallSiteCache17.InvokeWithArgSiteG == null) {
                                                    CallSiteCache17.InvokeWithArgSiteG = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                }
                                                if (CallSiteCache17.GetValueSiteI == null) {
                                                    CallSiteCache17.GetValueSiteI = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                // This is the fifth gate, first term: member 283565
                                                // of member 283586 of element 0 must equal 6. The
                                                // three elements are chained with the same IsFalse
                                                // and logical-And pattern, so a mismatch at element
                                                // 0 skips elements 1 and 2.
                                                check = CallSiteCache17.EqualIntSiteB.Target(CallSiteCache17.EqualIntSiteB, CallSiteCache17.GetOffsetSiteA.Target(CallSiteCache17.GetOffsetSiteA, CallSiteCache17.GetFieldSiteA.Target(CallSiteCache17.GetFieldSiteA, CallSiteCache17.InvokeWithArgSiteG.Target(CallSiteCache17.InvokeWithArgSiteG, CallSiteCache17.GetValueSiteI.Target(CallSiteCache17.GetValueSiteI, StateHolder.Keys.ItemValue), 0))), 6);
                                                if (CallSiteCache17.IsFalseSiteF == null) {
                                                    CallSiteCache17.IsFalseSiteF = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                if (!CallSiteCache17.IsFalseSiteF.Target(CallSiteCache17.IsFalseSiteF, check)) {
                                                    if (CallSiteCache17.LogicalAndSiteE == null) {
                                                        CallSiteCache17.LogicalAndSiteE = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.EqualIntSiteC == null) {
                                                        CallSiteCache17.EqualIntSiteC = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                                    }
                                                    if (CallSiteCache17.GetOffsetSiteC == null) {
                                                        CallSiteCache17.GetOffsetSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283565), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.GetFieldSiteB == null) {
                                                        CallSiteCache17.GetFieldSiteB = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283586), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.InvokeWithArgSiteH == null) {
                                                        CallSiteCache17.InvokeWithArgSiteH = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                    }
                                                    if (CallSiteCache17.GetValueSiteJ == null) {
                                                        CallSiteCache17.GetValueSiteJ = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    // This is the element 1 integer term. It is
                                                    // evaluated only when element 0's term was not
                                                    // false.
                                                    result = CallSiteCache17.LogicalAndSiteE.Target(CallSiteCache17.LogicalAndSiteE, check, CallSiteCache17.EqualIntSiteC.Target(CallSiteCache17.EqualIntSiteC, CallSiteCache17.GetOffsetSiteC.Target(CallSiteCache17.GetOffsetSiteC, CallSiteCache17.GetFieldSiteB.Target(CallSiteCache17.GetFieldSiteB, CallSiteCache17.InvokeWithArgSiteH.Target(CallSiteCache17.InvokeWithArgSiteH, CallSiteCache17.GetValueSiteJ.Target(CallSiteCache17.GetValueSiteJ, StateHolder.Keys.ItemValue), 1))), 6));
                                                } else {
                                                    result = check;
                                                }
                                                if (CallSiteCache17.IsFalseSiteG == null) {
                                                    CallSiteCache17.IsFalseSiteG = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                }
                                                if (!CallSiteCache17.IsFalseSiteG.Target(CallSiteCache17.IsFalseSiteG, result)) {
                                                    if (CallSiteCache17.LogicalAndSiteF == null) {
                                                        CallSiteCache17.LogicalAndSiteF = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.EqualIntSiteD == null) {
                                                        CallSiteCache17.EqualIntSiteD = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                                    }
                                                    if (CallSiteCache17.GetOffsetSiteD == null) {
                                                        CallSiteCache17.GetOffsetSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283565), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.GetFieldSiteC == null) {
                                                        CallSiteCache17.GetFieldSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283586), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (CallSiteCache17.InvokeWithArgSiteL == null) {
                                                        CallSiteCache17.InvokeWithArgSiteL = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                    }
                                                    if (CallSiteCache17.GetValueSiteN == null) {
                                                        CallSiteCache17.GetValueSiteN = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    // This is the element 2 term. combined is true only
                                                    // when all three fields equal 6, and only then are
                                                    // the numeric values examined.
                                                    combined = CallSiteCache17.LogicalAndSiteF.Target(CallSiteCache17.LogicalAndSiteF, result, CallSiteCache17.EqualIntSiteD.Target(CallSiteCache17.EqualIntSiteD, CallSiteCache17.GetOffsetSiteD.Target(CallSiteCache17.GetOffsetSiteD, CallSiteCache17.GetFieldSiteC.Target(CallSiteCache17.GetFieldSiteC, CallSiteCache17.InvokeWithArgSiteL.Target(CallSiteCache17.InvokeWithArgSiteL, CallSiteCache17.GetValueSiteN.Target(CallSiteCache17.GetValueSiteN, StateHolder.Keys.ItemValue), 2))), 6));
                                                } else {
                                                    combined = result;
                                                }
                                                if (CallSiteCache17.IsTrueSiteE.Target(CallSiteCache17.IsTrueSiteE, combined)) {
                                                    if (CallSiteCache17.InvokeWithArgSiteM == null) {
                                                        CallSiteCache17.InvokeWithArgSiteM = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                    }
                                                    if (CallSiteCache17.GetValueSiteO == null) {
                                                        CallSiteCache17.GetValueSiteO = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                    }
                                                    if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteM.Target(CallSiteCache17.InvokeWithArgSiteM, CallSiteCache17.GetValueSiteO.Target(CallSiteCache17.GetValueSiteO, StateHolder.Keys.ItemValue), 0)) - 2.0011185239744e+08) < 0.0002) {
                                                        if (CallSiteCache17.InvokeWithArgSiteI == null) {
                                                            CallSiteCache17.InvokeWithArgSiteI = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                        }
                                                        if (CallSiteCache17.GetValueSiteK == null) {
                                                            CallSiteCache17.GetValueSiteK = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                        }
                                                        // Element 1 uses a tolerance of 0.002, ten times the
                                                        // one used for element 0. With target
                                                        // 125880282.148249, it accepts values strictly
                                                        // between 125880282.146249 and 125880282.150249.
                                                        if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteI.Target(CallSiteCache17.InvokeWithArgSiteI, CallSiteCache17.GetValueSiteK.Target(CallSiteCache17.GetValueSiteK, StateHolder.Keys.ItemValue), 1)) - 1.25880282148249e+08) < 0.002) {
                                                            if (CallSiteCache17.InvokeWithArgSiteJ == null) {
                                                                CallSiteCache17.InvokeWithArgSiteJ = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                                            }
                                                            if (CallSiteCache17.GetValueSiteL == null) {
                                                                CallSiteCache17.GetValueSiteL = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                                            }
                                                            // Element 2 also allows 0.002 around
                                                            // 173164064.939349. Passing here is the only way the
                                                            // strict path changes matchCount, raising it from 0
                                                            // to 1.
                                                            if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteJ.Target(CallSiteCache17.InvokeWithArgSiteJ, CallSiteCache17.GetValueSiteL.Target(CallSiteCache17.GetValueSiteL, StateHolder.Keys.ItemValue), 2)) - 1.73164064939349e+08) < 0.002) {
                                                                matchCount++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // This is the fallback tally. It runs when the strict path after the
                            // out-parameter call did not raise matchCount, for example because a
                            // coordinate, a field or a value missed its target, or because the
                            // elements are in another order. It needs only the string gates and a
                            // call and casts that did not throw. matchCount can only have grown,
                            // so a value of 0 or less here means it is still 0.
                            if (matchCount <= 0) {
                                matchCount = 0;
                                index = 0;
                                // The loop continues while index <= count - 1, and the count is
                                // read again through member 93794 on every pass. With the count of
                                // 3 enforced above, index takes 0, 1 and 2, and the loop ends when
                                // 3 <= 2 is false. Exceptions aside, the break below is the only
                                // way out.
                                while (true) {
                                    if (CallSiteCache17.IsTrueSiteH == null) {
                                        CallSiteCache17.IsTrueSiteH = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.LessThanOrEqualSite == null) {
                                        // The left operand is the int index, flagged
                                        // UseCompileTimeType. The right operand is the dynamic
                                        // count minus 1, where 1 is an int constant. The dynamic
                                        // result is turned into a bool by IsTrueSiteH.
                                        CallSiteCache17.LessThanOrEqualSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThanOrEqual, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.SubtractSite == null) {
                                        CallSiteCache17.SubtractSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Subtract, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                    }
                                    if (CallSiteCache17.GetLengthSiteC == null) {
                                        CallSiteCache17.GetLengthSiteC = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.GetValueSiteU == null) {
                                        CallSiteCache17.GetValueSiteU = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (!CallSiteCache17.IsTrueSiteH.Target(CallSiteCache17.IsTrueSiteH, CallSiteCache17.LessThanOrEqualSite.Target(CallSiteCache17.LessThanOrEqualSite, index, CallSiteCache17.SubtractSite.Target(CallSiteCache17.SubtractSite, CallSiteCache17.GetLengthSiteC.Target(CallSiteCache17.GetLengthSiteC, CallSiteCache17.GetValueSiteU.Target(CallSiteCache17.GetValueSiteU, StateHolder.Keys.ItemValue)), 1)))) {
                                        break;
                                    }
                                    if (CallSiteCache17.InvokeWithArgSiteN == null) {
                                        CallSiteCache17.InvokeWithArgSiteN = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                    }
                                    if (CallSiteCache17.GetValueSiteP == null) {
                                        CallSiteCache17.GetValueSiteP = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    // Each element is compared with all three numeric targets, not
                                    // only the one for its own position, so element order does not
                                    // matter in the loop. The targets lie tens of millions apart,
                                    // so one value can match at most one of them. These three
                                    // tests therefore add at most 1 per element.
                                    if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteN.Target(CallSiteCache17.InvokeWithArgSiteN, CallSiteCache17.GetValueSiteP.Target(CallSiteCache17.GetValueSiteP, StateHolder.Keys.ItemValue), index)) - 2.0011185239744e+08) < 0.0002) {
                                        matchCount++;
                                    }
                                    if (CallSiteCache17.InvokeWithArgSiteO == null) {
                                        CallSiteCache17.InvokeWithArgSiteO = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                    }
                                    if (CallSiteCache17.GetValueSiteQ == null) {
                                        CallSiteCache17.GetValueSiteQ = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    // Unlike the strict path, the loop uses 0.0002 for this target
                                    // as well. A value 0.001 away from 125880282.148249 passes the
                                    // strict element 1 check but adds nothing here.
                                    if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteO.Target(CallSiteCache17.InvokeWithArgSiteO, CallSiteCache17.GetValueSiteQ.Target(CallSiteCache17.GetValueSiteQ, StateHolder.Keys.ItemValue), index)) - 1.25880282148249e+08) < 0.0002) {
                                        matchCount++;
                                    }
                                    if (CallSiteCache17.InvokeWithArgSiteP == null) {
                                        CallSiteCache17.InvokeWithArgSiteP = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                    }
                                    if (CallSiteCache17.GetValueSiteR == null) {
                                        CallSiteCache17.GetValueSiteR = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    // The third target also gets the 0.0002 window here. A value
                                    // 0.001 away from 173164064.939349 counts on the strict path
                                    // but not in the loop.
                                    if (Math.Abs(DynamicCallSites.ToDouble(CallSiteCache17.InvokeWithArgSiteP.Target(CallSiteCache17.InvokeWithArgSiteP, CallSiteCache17.GetValueSiteR.Target(CallSiteCache17.GetValueSiteR, StateHolder.Keys.ItemValue), index)) - 1.73164064939349e+08) < 0.0002) {
                                        matchCount++;
                                    }
                                    if (CallSiteCache17.EqualIntSiteE == null) {
                                        CallSiteCache17.EqualIntSiteE = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                    }
                                    if (CallSiteCache17.GetOffsetSiteE == null) {
                                        CallSiteCache17.GetOffsetSiteE = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283565), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.GetFieldSiteD == null) {
                                        CallSiteCache17.GetFieldSiteD = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283586), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.InvokeWithArgSiteQ == null) {
                                        CallSiteCache17.InvokeWithArgSiteQ = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                    }
                                    if (CallSiteCache17.GetValueSiteS == null) {
                                        CallSiteCache17.GetValueSiteS = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    // This is the integer field test for the current element. When
                                    // member 283565 of its member 283586 equals 6, matchCount goes
                                    // up by 1 directly.
                                    result = CallSiteCache17.EqualIntSiteE.Target(CallSiteCache17.EqualIntSiteE, CallSiteCache17.GetOffsetSiteE.Target(CallSiteCache17.GetOffsetSiteE, CallSiteCache17.GetFieldSiteD.Target(CallSiteCache17.GetFieldSiteD, CallSiteCache17.InvokeWithArgSiteQ.Target(CallSiteCache17.InvokeWithArgSiteQ, CallSiteCache17.GetValueSiteS.Target(CallSiteCache17.GetValueSiteS, StateHolder.Keys.ItemValue), index))), 6);
                                    if (CallSiteCache17.IsTrueSiteF == null) {
                                        CallSiteCache17.IsTrueSiteF = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                    }
                                    if (CallSiteCache17.IsTrueSiteF.Target(CallSiteCache17.IsTrueSiteF, result)) {
                                        matchCount++;
                                    } else {
                                        // Reached only when the field was not 6, so result is
                                        // false here. The logical-Or site then reduces to the
                                        // second comparison, which lets a field value of 256 add 1
                                        // as well. A field of 6 or 256 counts once per element,
                                        // and any other value counts nothing.
                                        if (CallSiteCache17.IsTrueSiteG == null) {
                                            CallSiteCache17.IsTrueSiteG = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache17.LogicalOrSite == null) {
                                            CallSiteCache17.LogicalOrSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.Or, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache17.EqualIntSiteF == null) {
                                            CallSiteCache17.EqualIntSiteF = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
                                        }
                                        if (CallSiteCache17.GetOffsetSiteF == null) {
                                            CallSiteCache17.GetOffsetSiteF = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283565), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache17.GetFieldSiteE == null) {
                                            CallSiteCache17.GetFieldSiteE = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(283586), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        if (CallSiteCache17.InvokeWithArgSiteR == null) {
                                            CallSiteCache17.InvokeWithArgSiteR = CallSite<Func<CallSite, object, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
                                        }
                                        if (CallSiteCache17.GetValueSiteT == null) {
                                            CallSiteCache17.GetValueSiteT = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
                                        }
                                        // The Or site is called without an IsTrue guard on result.
                                        // Because result is false in this branch, the 256
                                        // comparison is always evaluated, and its outcome decides
                                        // the increment.
                                        if (CallSiteCache17.IsTrueSiteG.Target(CallSiteCache17.IsTrueSiteG, CallSiteCache17.LogicalOrSite.Target(CallSiteCache17.LogicalOrSite, result, CallSiteCache17.EqualIntSiteF.Target(CallSiteCache17.EqualIntSiteF, CallSiteCache17.GetOffsetSiteF.Target(CallSiteCache17.GetOffsetSiteF, CallSiteCache17.GetFieldSiteE.Target(CallSiteCache17.GetFieldSiteE, CallSiteCache17.InvokeWithArgSiteR.Target(CallSiteCache17.InvokeWithArgSiteR, CallSiteCache17.GetValueSiteT.Target(CallSiteCache17.GetValueSiteT, StateHolder.Keys.ItemValue), index))), 256)))) {
                                            matchCount++;
                                        }
                                    }
                                    // index is a plain int. The next pass compares it against the
                                    // freshly read count - 1.
                                    index++;
                                }
                                // Each element can score at most 2 in the loop, one for a numeric
                                // target and one for a field of 6 or 256. With 3 elements the
                                // tally peaks at 6. A tally of exactly 6 becomes 1, the same score
                                // the strict path gives. For example, values stored in order 1, 2,
                                // 0 with fields 6, 256, 6 fail the strict path but tally 6 here
                                // and report 1. Tallies from 1 to 5 are reported unchanged.
                                if (matchCount == 6) {
                                    matchCount = 0;
                                    matchCount++;
                                }
                            }
                        }
                    }
                }
                // Report receives the question id, the score and a string joined from 17 pieces.
                // The first piece is 4 * matchCount; the rest follow the pattern L, four counts,
                // L, L, five counts, L, three counts, where L is lengthText. With matchCount 1
                // this gives "4" + L + "1111" + L + L + "11111" + L + "111". When the count gate
                // failed, L is empty and matchCount is 0, giving thirteen zeros. For matchCount 5,
                // the first piece is "20".
                if (ResultReporter.Report(questionId, matchCount, string.Concat(new string[] { (matchCount + matchCount + matchCount + matchCount).ToString(), lengthText, matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), lengthText.ToString(), lengthText, matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), matchCount.ToString(), lengthText, matchCount.ToString(), matchCount.ToString(), matchCount.ToString() }).ToString())) {
                    // A true answer from Report is the only path that returns 1. A false answer
                    // falls through to the final return 0.
                    return 1;
                }
            }
            // Reached when the dynamic != null test on Input was false or when Report returned
            // false. In the first case no report was made.
            return 0;
        }
    }
}
