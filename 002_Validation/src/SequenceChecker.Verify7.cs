/*
 * Scores one answer held in the shared StateHolder.Keys.Input object using C# dynamic binding: it
 * reads members, invokes methods and compares the results with fixed strings and numeric
 * constants. Each binding is created once in a CallSiteCache9 field and reused on later calls.
 * Control goes down a chain of nested checks on the value read through ItemMemberSite: a count
 * equal to 1, a matching string on entry 0, a number within 0.002 of a constant, a matching string
 * from a named call, and two three-element double arrays that must match constants to within 0.02.
 * Passing every check sets score to 1 and stores the truncated first element of the second array
 * in resultText. ResultReporter.Report then receives the score and a string built from score and
 * resultText, and the method returns 1 only when Report returns true.
 */
namespace Validation {
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    
    
    internal static partial class SequenceChecker {
        /// <summary>
        /// Returns 0 or 1. It returns 1 only when the input is present, Report is reached and
        /// Report returns true; every other path returns 0. questionId is used only as the first
        /// argument to ResultReporter.Report. Any failure in a dynamic bind is not caught here, so
        /// it propagates to the caller. This includes a member that cannot be found or a value that
        /// cannot be converted.
        /// </summary>
        public static int Verify7(int questionId) {
            // Each call site is built lazily on first use and kept in a static CallSiteCache9
            // field. Later calls to Verify7 skip creation and reuse the cached binding and its
            // rules. This site binds a conversion of a dynamic value to string, with
            // SequenceChecker as the binding context for accessibility.
            if (CallSiteCache9.StringConvertSite == null) {
                CallSiteCache9.StringConvertSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.Convert(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            // The site's Target delegate and the site itself are copied into locals before the
            // inner operand is evaluated. CallSite<T>.Target must be invoked with its own site as
            // the first argument, so the two always travel together.
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string> convertTarget = CallSiteCache9.StringConvertSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>> convertSite = CallSiteCache9.StringConvertSite;
            // GetMember site for a member of Input whose name comes from StringTable.Decode. The
            // single argument info with no flags describes the receiver, whose type is only known
            // at run time.
            if (CallSiteCache9.FirstMemberSite == null) {
                CallSiteCache9.FirstMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279759), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            }
            // Reference check on the shared input. When nothing is set, the method returns 0
            // before any member is read and without calling Report.
            if ((object)StateHolder.Keys.Input == null) {
                return 0;
            }
            // Reads the first member from Input and converts it to string. The converted value is
            // not stored, but the bind still runs. If the member is missing or cannot be converted
            // to string, the runtime binder throws here, before any scoring.
            convertTarget(convertSite, CallSiteCache9.FirstMemberSite.Target(CallSiteCache9.FirstMemberSite, StateHolder.Keys.Input));
            // Second string-conversion site. It follows the same lazy create-once pattern as the
            // first but is kept in its own field, so each dynamic expression has its own cached
            // binding.
            if (CallSiteCache9.SecondStringConvertSite == null) {
                CallSiteCache9.SecondStringConvertSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.Convert(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, typeof(string), typeof(SequenceChecker)));
            }
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string> secondConvertTarget = CallSiteCache9.SecondStringConvertSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string>> secondConvertSite = CallSiteCache9.SecondStringConvertSite;
            // GetMember site for a second decoded member name on Input.
            if (CallSiteCache9.SecondMemberSite == null) {
                CallSiteCache9.SecondMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(117171), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            }
            // Reads the second member of Input and converts it to string. As with the first read,
            // a failed bind throws and ends the method.
            secondConvertTarget(secondConvertSite, CallSiteCache9.SecondMemberSite.Target(CallSiteCache9.SecondMemberSite, StateHolder.Keys.Input));
            // score starts at 0 and is raised by one at most once, at the innermost check. It is
            // therefore either 0 or 1 when it reaches Report.
            int score = 0;
            // resultText stays empty unless every nested check passes. Report always receives a
            // string, never null.
            string resultText = "";
            // firstOut and secondOut receive the two out arguments of the dynamically invoked
            // method further down. They stay null if that call is never reached.
            object firstOut = null;
            object secondOut = null;
            // IsTrue unary site. It turns the object result of a dynamic comparison into a bool
            // that a C# if can test, which is how each dynamic condition below is evaluated.
            if (CallSiteCache9.IsTrueSite == null) {
                CallSiteCache9.IsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
            }
            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> isTrueTarget = CallSiteCache9.IsTrueSite.Target;
            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> isTrueSite = CallSiteCache9.IsTrueSite;
            // NotEqual binary site. The second argument is flagged Constant because the null
            // literal is passed. The comparison uses whatever != binds to for Input's runtime
            // type, which is not necessarily plain reference inequality.
            if (CallSiteCache9.NotEqualNullSite == null) {
                CallSiteCache9.NotEqualNullSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.NotEqual, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null)}));
            }
            // Dynamic check that Input is not equal to null. Report is only reached inside this
            // block. If the check fails, the method falls through and returns 0 without reporting.
            if (isTrueTarget(isTrueSite, CallSiteCache9.NotEqualNullSite.Target(CallSiteCache9.NotEqualNullSite, StateHolder.Keys.Input, null))) {
                // GetMember site for the member of Input that all later checks examine.
                if (CallSiteCache9.ItemMemberSite == null) {
                    CallSiteCache9.ItemMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279143), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                // The member's value is written to the shared StateHolder.Keys.ItemValue, not to a
                // local. It stays set after this method returns, and every later lookup in this
                // method reads it from there.
                StateHolder.Keys.ItemValue = CallSiteCache9.ItemMemberSite.Target(CallSiteCache9.ItemMemberSite, StateHolder.Keys.Input);
                // A separate IsTrue site for the count test. It is cached apart from the earlier
                // IsTrue site, so each condition keeps its own binding.
                if (CallSiteCache9.CountIsTrueSite == null) {
                    CallSiteCache9.CountIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> countTrueTarget = CallSiteCache9.CountIsTrueSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> countTrueSite = CallSiteCache9.CountIsTrueSite;
                // Equal site comparing a dynamic value with an int. The right argument is flagged
                // Constant and UseCompileTimeType, so it binds as the int literal 1 and not by its
                // boxed runtime type.
                if (CallSiteCache9.EqualIntSite == null) {
                    CallSiteCache9.EqualIntSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant | global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object> equalIntTarget = CallSiteCache9.EqualIntSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>> equalIntSite = CallSiteCache9.EqualIntSite;
                // GetMember site for a count-like member read from the entries collection.
                if (CallSiteCache9.CountMemberSite == null) {
                    CallSiteCache9.CountMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(93794), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> countTarget = CallSiteCache9.CountMemberSite.Target;
                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> countSite = CallSiteCache9.CountMemberSite;
                // GetMember site for the entries member of ItemValue. The same decoded name is
                // bound again later through EntriesMemberSite2, 3 and 4, each with its own cache
                // field.
                if (CallSiteCache9.EntriesMemberSite == null) {
                    CallSiteCache9.EntriesMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                }
                // Reads the entries of ItemValue, then a member of those entries, and requires it
                // to equal 1. For example, a value of 2 or 0 skips every check below, so score
                // stays 0 but Report is still called.
                if (countTrueTarget(countTrueSite, equalIntTarget(equalIntSite, countTarget(countSite, CallSiteCache9.EntriesMemberSite.Target(CallSiteCache9.EntriesMemberSite, StateHolder.Keys.ItemValue)), 1))) {
                    // IsTrue site for the string comparison on the first entry.
                    if (CallSiteCache9.NameIsTrueSite == null) {
                        CallSiteCache9.NameIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> nameTrueTarget = CallSiteCache9.NameIsTrueSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> nameTrueSite = CallSiteCache9.NameIsTrueSite;
                    // Equal site between a dynamic value and a string. UseCompileTimeType makes
                    // the right side bind as string. If the left side is also a string, ==
                    // compares ordinally and case-sensitively.
                    if (CallSiteCache9.EqualStringSite == null) {
                        CallSiteCache9.EqualStringSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object> equalStringTarget = CallSiteCache9.EqualStringSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>> equalStringSite = CallSiteCache9.EqualStringSite;
                    // InvokeMember site for a decoded method name called with no arguments. Only
                    // the receiver's argument info is supplied.
                    if (CallSiteCache9.NoArgInvokeSite == null) {
                        CallSiteCache9.NoArgInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(192349), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> noArgTarget = CallSiteCache9.NoArgInvokeSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> noArgSite = CallSiteCache9.NoArgInvokeSite;
                    // GetMember site for a decoded member name read from the first entry.
                    if (CallSiteCache9.NameMemberSite == null) {
                        CallSiteCache9.NameMemberSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279795), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> nameTarget = CallSiteCache9.NameMemberSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> nameSite = CallSiteCache9.NameMemberSite;
                    // InvokeMember site for a decoded method name that takes one argument. That
                    // argument binds by its compile-time type, so the literal 0 passed below binds
                    // as int.
                    if (CallSiteCache9.IndexInvokeSite == null) {
                        CallSiteCache9.IndexInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                    }
                    global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> indexTarget = CallSiteCache9.IndexInvokeSite.Target;
                    global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> indexSite = CallSiteCache9.IndexInvokeSite;
                    // Separate GetMember site for the entries member, used only by the string
                    // check.
                    if (CallSiteCache9.EntriesMemberSite2 == null) {
                        CallSiteCache9.EntriesMemberSite2 = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                        global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                    }
                    // Gets entry 0 of ItemValue's entries, reads a member of it, calls a
                    // no-argument method on that member, and compares the result with a decoded
                    // string lowercased by ToLower. ToLower follows the current culture. Because
                    // the expected side is lowercased, a left-hand string matches only if it is
                    // already in that exact lowercase form.
                    if (nameTrueTarget(nameTrueSite, equalStringTarget(equalStringSite, noArgTarget(noArgSite, nameTarget(nameSite, indexTarget(indexSite, CallSiteCache9.EntriesMemberSite2.Target(CallSiteCache9.EntriesMemberSite2, StateHolder.Keys.ItemValue), 0))), StringTable.Decode(279816).ToLower()))) {
                        // A separate index-call site for reading entry 0 again, cached apart from
                        // IndexInvokeSite.
                        if (CallSiteCache9.IndexInvokeSite2 == null) {
                            CallSiteCache9.IndexInvokeSite2 = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                            global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                        }
                        global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> valueIndexTarget = CallSiteCache9.IndexInvokeSite2.Target;
                        global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> valueIndexSite = CallSiteCache9.IndexInvokeSite2;
                        // Fresh GetMember site for the entries member on ItemValue, used only by
                        // the numeric check.
                        if (CallSiteCache9.EntriesMemberSite3 == null) {
                            CallSiteCache9.EntriesMemberSite3 = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                            global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                        }
                        if (global::System.Math.Abs(DynamicCallSites.ToDouble(valueIndexTarget(valueIndexSite, CallSiteCache9.EntriesMemberSite3.Target(CallSiteCache9.EntriesMemberSite3, StateHolder.Keys.ItemValue), 0)) - 2.03665039591351e+08) < 0.002) {
                            // IsTrue site for the string result of the named call.
                            if (CallSiteCache9.TypeIsTrueSite == null) {
                                CallSiteCache9.TypeIsTrueSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.UnaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.IsTrue, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                            }
                            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool> typeTrueTarget = CallSiteCache9.TypeIsTrueSite.Target;
                            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, bool>> typeTrueSite = CallSiteCache9.TypeIsTrueSite;
                            // Equal site whose right operand is a string flagged Constant and
                            // UseCompileTimeType, because a decoded literal is passed there.
                            if (CallSiteCache9.EqualConstantSite == null) {
                                CallSiteCache9.EqualConstantSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.BinaryOperation(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, global::System.Linq.Expressions.ExpressionType.Equal, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null)}));
                            }
                            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object> equalConstTarget = CallSiteCache9.EqualConstantSite.Target;
                            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>> equalConstSite = CallSiteCache9.EqualConstantSite;
                            // InvokeMember site for a decoded no-argument method. It is applied to
                            // the value returned by the named call.
                            if (CallSiteCache9.ResultInvokeSite == null) {
                                CallSiteCache9.ResultInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(182977), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                            }
                            global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object> resultTarget = CallSiteCache9.ResultInvokeSite.Target;
                            global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> resultSite = CallSiteCache9.ResultInvokeSite;
                            // InvokeMember site taking one string argument, flagged Constant and
                            // UseCompileTimeType. It is called on ItemValue with a decoded string.
                            if (CallSiteCache9.NamedInvokeSite == null) {
                                CallSiteCache9.NamedInvokeSite = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, string, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279917), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                                global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.Constant, null)}));
                            }
                            // Calls a decoded method on ItemValue with a decoded string argument,
                            // then a no-argument method on the returned value. The result must
                            // equal another decoded string. Only then are the coordinate arrays
                            // fetched.
                            if (typeTrueTarget(typeTrueSite, equalConstTarget(equalConstSite, resultTarget(resultSite, CallSiteCache9.NamedInvokeSite.Target(CallSiteCache9.NamedInvokeSite, StateHolder.Keys.ItemValue, StringTable.Decode(279940))), StringTable.Decode(38012)))) {
                                // InvokeMember site with ResultDiscarded and two IsOut arguments.
                                // It uses the ValueUpdater delegate type because Func cannot pass
                                // the by-ref arguments an out call needs.
                                if (CallSiteCache9.OutInvokeSite == null) {
                                    CallSiteCache9.OutInvokeSite = global::System.Runtime.CompilerServices.CallSite<ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.ResultDiscarded, StringTable.Decode(279877), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.IsOut, null),
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType | global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.IsOut, null)}));
                                }
                                // ValueUpdater's two trailing object arguments are passed by ref.
                                // The bound method therefore writes its out results straight into
                                // firstOut and secondOut.
                                ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object> outTarget = CallSiteCache9.OutInvokeSite.Target;
                                global::System.Runtime.CompilerServices.CallSite<ValueUpdater<global::System.Runtime.CompilerServices.CallSite, object, object, object>> outSite = CallSiteCache9.OutInvokeSite;
                                // Third separate index-call site, used to fetch entry 0 as the
                                // receiver of the out-argument call.
                                if (CallSiteCache9.IndexInvokeSite3 == null) {
                                    CallSiteCache9.IndexInvokeSite3 = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(228717), null, typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null),
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.UseCompileTimeType, null)}));
                                }
                                global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object> entryIndexTarget = CallSiteCache9.IndexInvokeSite3.Target;
                                global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object, object>> entryIndexSite = CallSiteCache9.IndexInvokeSite3;
                                // Fourth GetMember site for the entries member of ItemValue, used
                                // only by the out-argument call.
                                if (CallSiteCache9.EntriesMemberSite4 == null) {
                                    CallSiteCache9.EntriesMemberSite4 = global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>>.Create(global::Microsoft.CSharp.RuntimeBinder.Binder.GetMember(global::Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None, StringTable.Decode(279774), typeof(SequenceChecker), new global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo[] {
                                                    global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(global::Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null)}));
                                }
                                // Invokes the decoded method on entry 0 of ItemValue's entries,
                                // with firstOut and secondOut as out arguments. The method's
                                // return value is discarded. Only the two out values are used.
                                outTarget(outSite, entryIndexTarget(entryIndexSite, CallSiteCache9.EntriesMemberSite4.Target(CallSiteCache9.EntriesMemberSite4, StateHolder.Keys.ItemValue), 0), ref firstOut, ref secondOut);
                                // Explicit casts to double[]. If the out values are of another
                                // type, an InvalidCastException is thrown. If they are null, the
                                // index reads below throw a NullReferenceException.
                                double[] firstValues = ((double[])(firstOut));
                                double[] secondValues = ((double[])(secondOut));
                                // Each array is indexed at 0, 1 and 2, so arrays shorter than
                                // three elements throw IndexOutOfRangeException. Every element
                                // must lie strictly within 0.02 of its constant. For example,
                                // -768.91 is 0.0137 away from the first constant and passes, while
                                // -768.95 is 0.0263 away and fails.
                                if (global::System.Math.Abs(firstValues[0] - -768.923725885177) < 0.02) {
                                    // Second element of the first array, checked with the same
                                    // strict 0.02 tolerance.
                                    if (global::System.Math.Abs(firstValues[1] - 814.044245529904) < 0.02) {
                                        // The third element of the first array must be within 0.02
                                        // of 0. The && short-circuits, so secondValues[0] is read
                                        // only when that first test passes.
                                        if (global::System.Math.Abs(firstValues[2] - 0) < 0.02 && global::System.Math.Abs(secondValues[0] - 136.115932988393) < 0.02) {
                                            // Second element of the second array, checked with the
                                            // same 0.02 tolerance.
                                            if (global::System.Math.Abs(secondValues[1] - 1632.89483297465) < 0.02) {
                                                // Third and last coordinate check. Reaching its body
                                                // means all six array elements matched.
                                                if (global::System.Math.Abs(secondValues[2] - 598.511803983037) < 0.02) {
                                                    // The int cast truncates toward zero. For example, a
                                                    // first element of 136.1159 gives resultText "136",
                                                    // and one of -5.9 would give "-5".
                                                    resultText = ((int)(secondValues[0])).ToString();
                                                    // This is the only place score increases, so a fully
                                                    // matching answer reports 1.
                                                    score = (score + 1);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Report is called whether or not the checks passed. It receives 20 strings
                // concatenated: score doubled, then resultText five times and score fourteen times
                // in a fixed order. With score 0 and resultText empty, the string is fifteen "0"
                // characters. With score 1 and resultText "136", it is
                // "2136113611111361111361111136111".
                if (ResultReporter.Report(questionId, score, string.Concat(new string[] {
                                (score + score).ToString(),
                                resultText,
                                score.ToString(),
                                resultText,
                                score.ToString(),
                                score.ToString(),
                                score.ToString(),
                                score.ToString(),
                                resultText.ToString(),
                                score.ToString(),
                                score.ToString(),
                                score.ToString(),
                                resultText,
                                score.ToString(),
                                score.ToString(),
                                score.ToString(),
                                score.ToString(),
                                resultText,
                                score.ToString(),
                                score.ToString()}).ToString())) {
                    // A true result from Report is the only path that returns 1.
                    return 1;
                }
            }
            // Reached when Input fails the dynamic not-null test or when Report returns false.
            return 0;
        }
    }
}
