/*
 * Opens a report in design view through the Access interop application held in
 * DynamicCallSites3.Application2, inspects two of its controls through cached dynamic call sites,
 * and reports a score for a question. RunReportCheck picks a settings row keyed by
 * StateHolder.AccessVersion: the first entry names the report to open and close, the second is the
 * expected text and the third is an item index. Each late-bound step goes through a CallSite field
 * in the nested ReportCheckSites class, so each chain is bound once and reused on later calls. The
 * score goes to ResultReporter.Report with a check string built from the score and the application
 * name.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;

namespace Validation {
    internal partial class DynamicCallSites2 {
        /// <summary>
        /// Returns 1 only when Application2 is set and ResultReporter.Report accepts the result.
        /// Returns 0 when Application2 is null, without opening or reporting anything.
        /// </summary>
        public static int RunReportCheck(int questionId) {
            int score = 0;
            // Each row holds the report name, the expected text and the item index, in that order.
            Dictionary<string, object[]> expected = new Dictionary<string, object[]>();
            expected.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(195642), StringTable.Decode(195677), 1 });
            expected.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(195704), StringTable.Decode(195729), 1 });
            expected.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(70907), StringTable.Decode(195748), 5 });
            if (DynamicCallSites3.Application2 != null) {
                // The indexer throws KeyNotFoundException when AccessVersion matches none of the
                // three keys, so the report is not opened in that case.
                object[] settings = expected[StateHolder.AccessVersion];
                // Opening the report puts it in the application's open Reports collection, which
                // the chains below read at index 0.
                DynamicCallSites3.Application2.DoCmd.OpenReport((string)settings[0], AcView.acViewDesign, Type.Missing, Type.Missing, AcWindowMode.acWindowNormal, Type.Missing);

                // Reads Reports[0].Controls[5] late-bound. The innermost call runs first, and each
                // Target receives its own site as the first argument, as the CallSite API
                // requires.
                object firstControl = ReportCheckSites.ControlIndexSite.Target(ReportCheckSites.ControlIndexSite,
                    ReportCheckSites.ControlsSite.Target(ReportCheckSites.ControlsSite,
                        ReportCheckSites.ReportIndexSite.Target(ReportCheckSites.ReportIndexSite,
                            ReportCheckSites.ReportsSite.Target(ReportCheckSites.ReportsSite, DynamicCallSites3.Application2), 0)), 5);
                // Compares a property fetched by PropertySite with the constant 1 through the
                // dynamic == operator, then IsTrue turns the dynamic result into a bool.
                if (ReportCheckSites.FirstTruthSite.Target(ReportCheckSites.FirstTruthSite,
                    ReportCheckSites.EqualsSite.Target(ReportCheckSites.EqualsSite,
                        ReportCheckSites.PropertySite.Target(ReportCheckSites.PropertySite, firstControl), 1))) {
                    // Score is only ever set to 1, so it ends at 1 when either check holds and at
                    // 0 when neither does.
                    score = 1;
                }

                // This is the same chain as above, but through the Second sites and control index
                // 6. Separate sites keep their own cached bindings.
                object secondControl = ReportCheckSites.SecondControlIndexSite.Target(ReportCheckSites.SecondControlIndexSite,
                    ReportCheckSites.SecondControlsSite.Target(ReportCheckSites.SecondControlsSite,
                        ReportCheckSites.SecondReportIndexSite.Target(ReportCheckSites.SecondReportIndexSite,
                            ReportCheckSites.SecondReportsSite.Target(ReportCheckSites.SecondReportsSite, DynamicCallSites3.Application2), 0)), 6);
                // Indexes the control's ItemsSite member with settings[2], which is 1 or 5
                // depending on the chosen row.
                object item = ReportCheckSites.ItemIndexSite.Target(ReportCheckSites.ItemIndexSite,
                    ReportCheckSites.ItemsSite.Target(ReportCheckSites.ItemsSite, secondControl), settings[2]);
                // This runs inside out. ValueSite reads a member of the item and FirstCallSite
                // invokes a parameterless method on it. TextCallSite then invokes a method with a
                // decoded string and an empty string, and SecondCallSite invokes a parameterless
                // method on that result.
                object text = ReportCheckSites.SecondCallSite.Target(ReportCheckSites.SecondCallSite,
                    ReportCheckSites.TextCallSite.Target(ReportCheckSites.TextCallSite,
                        ReportCheckSites.FirstCallSite.Target(ReportCheckSites.FirstCallSite,
                            ReportCheckSites.ValueSite.Target(ReportCheckSites.ValueSite, item)),
                        StringTable.Decode(20656), ""));
                // CompareSite invokes a method on the text with the expected string from
                // settings[1], and its result must convert to true for the check to pass.
                if (ReportCheckSites.SecondTruthSite.Target(ReportCheckSites.SecondTruthSite,
                    ReportCheckSites.CompareSite.Target(ReportCheckSites.CompareSite, text, settings[1].ToString()))) {
                    score = 1;
                }

                // Closes the report opened at the start, with acSavePrompt so Access asks before
                // saving design changes.
                DynamicCallSites3.Application2.DoCmd.Close(AcObjectType.acReport, (string)settings[0], AcCloseSave.acSavePrompt);
                // The check string is the score times five, then the application name, then the
                // score three times, trimmed at both ends. With score 1 and name N it is "5N111";
                // with score 0 it is "0N000".
                if (ResultReporter.Report(questionId, score, ((score + score + score + score + score).ToString() + DynamicCallSites3.Application2.Name + score.ToString() + score.ToString() + score.ToString()).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Holds one call site per late-bound step. The static readonly fields are initialised once
        /// before first use, and each site then caches its bindings across calls.
        /// </summary>
        private static class ReportCheckSites {
            /// <summary>
            /// ResultIndexed tells the binder the fetched member is indexed straight away, as
            /// ReportIndexSite does with it.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, object>> ReportsSite = GetMember(CSharpBinderFlags.ResultIndexed, 183007);
            public static readonly CallSite<Func<CallSite, object, object, object>> ReportIndexSite = GetIndex();
            public static readonly CallSite<Func<CallSite, object, object>> ControlsSite = GetMember(CSharpBinderFlags.ResultIndexed, 20856);
            public static readonly CallSite<Func<CallSite, object, object, object>> ControlIndexSite = GetIndex();
            public static readonly CallSite<Func<CallSite, object, object>> PropertySite = GetMember(CSharpBinderFlags.None, 195775);
            /// <summary>
            /// The right operand is bound as a compile-time int constant, matching the literal 1
            /// passed in RunReportCheck.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, int, object>> EqualsSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.Equal, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
            public static readonly CallSite<Func<CallSite, object, bool>> FirstTruthSite = IsTrue();

            public static readonly CallSite<Func<CallSite, object, object>> SecondReportsSite = GetMember(CSharpBinderFlags.ResultIndexed, 183007);
            public static readonly CallSite<Func<CallSite, object, object, object>> SecondReportIndexSite = GetIndex();
            public static readonly CallSite<Func<CallSite, object, object>> SecondControlsSite = GetMember(CSharpBinderFlags.ResultIndexed, 20856);
            public static readonly CallSite<Func<CallSite, object, object, object>> SecondControlIndexSite = GetIndex();
            public static readonly CallSite<Func<CallSite, object, object>> ItemsSite = GetMember(CSharpBinderFlags.ResultIndexed, 182892);
            public static readonly CallSite<Func<CallSite, object, object, object>> ItemIndexSite = GetIndex();
            public static readonly CallSite<Func<CallSite, object, object>> ValueSite = GetMember(CSharpBinderFlags.None, 195821);
            public static readonly CallSite<Func<CallSite, object, object>> FirstCallSite = InvokeMember(182977);
            /// <summary>
            /// Both string arguments are bound as compile-time string constants, matching the
            /// decoded name and empty string passed at the call.
            /// </summary>
            public static readonly CallSite<Func<CallSite, object, string, string, object>> TextCallSite = CallSite<Func<CallSite, object, string, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(192066), null, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant)));
            public static readonly CallSite<Func<CallSite, object, object>> SecondCallSite = InvokeMember(192349);
            public static readonly CallSite<Func<CallSite, object, string, object>> CompareSite = CallSite<Func<CallSite, object, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(195800), null, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
            public static readonly CallSite<Func<CallSite, object, bool>> SecondTruthSite = IsTrue();

            /// <summary>
            /// Builds one argument descriptor per flag, with no argument names. The first flag
            /// describes the receiver, so a site with n arguments gets n+1 flags.
            /// </summary>
            private static CSharpArgumentInfo[] Arguments(params CSharpArgumentInfoFlags[] flags) {
                CSharpArgumentInfo[] arguments = new CSharpArgumentInfo[flags.Length];
                for (int i = 0; i < flags.Length; i++) {
                    arguments[i] = CSharpArgumentInfo.Create(flags[i], null);
                }
                return arguments;
            }

            private static CallSite<Func<CallSite, object, object>> GetMember(CSharpBinderFlags binderFlags, int nameId) {
                return CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(binderFlags, StringTable.Decode(nameId), typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None)));
            }

            private static CallSite<Func<CallSite, object, object, object>> GetIndex() {
                return CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None, CSharpArgumentInfoFlags.UseCompileTimeType)));
            }

            private static CallSite<Func<CallSite, object, object>> InvokeMember(int nameId) {
                return CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringTable.Decode(nameId), null, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None)));
            }

            /// <summary>
            /// Wraps the dynamic IsTrue operator so a dynamic comparison result can serve as an if
            /// condition.
            /// </summary>
            private static CallSite<Func<CallSite, object, bool>> IsTrue() {
                return CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(DynamicCallSites2), Arguments(CSharpArgumentInfoFlags.None)));
            }
        }
    }
}
