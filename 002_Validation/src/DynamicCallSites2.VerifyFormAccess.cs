/*
 * Checks a form in an Access application for expected settings. It opens a form chosen by
 * `StateHolder.AccessVersion` and scans the items of section 0 for one whose text matches either
 * of two expected values. When one matches, it checks a property of that item, then scans section
 * 1 for a third expected value. It closes the form and passes the match count and score to
 * `ResultReporter`. The private helpers wrap late-bound C# runtime binder call sites, so every
 * member, index and operator on the Access objects is resolved at run time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;

namespace Validation {
    using static StringTable;

    internal partial class DynamicCallSites2 {
        /// <summary>
        /// Returns 1 only when the Access application exists and `ResultReporter.Report` accepts
        /// the result. `found` ends at 0, 1 or 2, and `score` is 3 only when both scans match.
        /// </summary>
        public static int VerifyFormAccess(int taskNumber) {
            int index = 0;
            int score = 0;
            int found = 0;
            // Each array holds the form name at [0], two accepted section-0 texts at [1] and [2],
            // and the expected section-1 text at [3]. An `AccessVersion` with no entry here throws
            // `KeyNotFoundException` at its first lookup.
            Dictionary<string, string[]> formSettings = new Dictionary<string, string[]>();
            formSettings.Add(Decode(1986), new[] { Decode(195340), Decode(195363).ToLower(), Decode(195388).ToLower(), Decode(195413).ToLower() });
            formSettings.Add(Decode(36425), new[] { Decode(195340), Decode(195434), Decode(195461), Decode(195488) });
            formSettings.Add(Decode(17179), new[] { Decode(195517), Decode(195544), Decode(195571), Decode(195598) });
            if ((object)DynamicCallSites3.Application2 != null) {
                ((_Application)DynamicCallSites3.Application2).DoCmd.OpenForm(formSettings[StateHolder.AccessVersion][0], AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                int count = DynamicToInt(GetDynamicMember(GetDynamicMember(GetSection(0), Decode(182892), false), Decode(93794), false));
                found = 0;
                index = 0;
                // With a count of 0 the loop body never runs and `found` stays 0.
                for (; index <= count - 1; index++) {
                    // An exception from one item is swallowed, so an item without the read member
                    // is skipped rather than ending the scan.
                    try {
                        object nameMatches = DynamicEquals(ReadItemText(0, index, Decode(116290)), formSettings[StateHolder.AccessVersion][1]);
                        // This mirrors a dynamic `||`: the logical `Or` site is reached only when
                        // the first comparison is not true, so the second read happens only then.
                        if (DynamicIsTrue(nameMatches) || DynamicIsTrue(DynamicOr(nameMatches, DynamicEquals(ReadItemText(0, index, Decode(116290)), formSettings[StateHolder.AccessVersion][2])))) {
                            found++;
                            // The break keeps `index` on the matched item, which the property
                            // check below reads.
                            break;
                        }
                    } catch {
                    }
                }
                if (found == 1) {
                    // A mismatched property leaves `found` at 1 and `score` at 0, and the
                    // section-1 scan is skipped.
                    if (MaintenanceRunner.GetProperty(GetDynamicMember(GetItem(0, index), Decode(182920), false), Decode(47747)).ToString().ToLower() == Decode(28359)) {
                        count = DynamicToInt(GetDynamicMember(GetDynamicMember(GetSection(1), Decode(182892), false), Decode(93794), false));
                        index = 0;
                        for (; index < count; index++) {
                            if (DynamicIsTrue(DynamicEquals(ReadItemText(1, index, Decode(116207)), formSettings[StateHolder.AccessVersion][3]))) {
                                found++;
                                // The first section-1 match adds 3 to the score, and the break
                                // stops the scan.
                                score++;
                                score++;
                                score++;
                                break;
                            }
                        }
                    }
                }
                ((_Application)DynamicCallSites3.Application2).DoCmd.Close(AcObjectType.acForm, formSettings[StateHolder.AccessVersion][0], AcCloseSave.acSavePrompt);
                if (ResultReporter.Report(taskNumber, found, score.ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Indexes element 0 of one collection on the application, then picks the given section
        /// from that element. Section 0 and section 1 are the only ones used here.
        /// </summary>
        private static object GetSection(int section) {
            object first = GetDynamicIndex(GetDynamicMember(DynamicCallSites3.Application2, Decode(182909), true), 0);
            return GetDynamicIndex(GetDynamicMember(first, Decode(20856), true), section);
        }

        private static object GetItem(int section, int index) {
            return GetDynamicIndex(GetDynamicMember(GetSection(section), Decode(182892), true), index);
        }

        private static object ReadItemText(int section, int index, string memberName) {
            object value = GetDynamicMember(GetItem(section, index), memberName, false);
            return InvokeDynamicMember(InvokeDynamicMember(value, Decode(182977)), Decode(192349));
        }

        /// <summary>
        /// `ResultIndexed` is passed when the caller will index the returned value, matching how
        /// the binder treats `obj.Member[i]`.
        /// </summary>
        private static object GetDynamicMember(object target, string name, bool resultIndexed) {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object GetDynamicIndex(object target, int index) {
            // The index argument uses its compile-time type, so it binds as an int.
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, (object)index);
        }

        private static object InvokeDynamicMember(object target, string name) {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object DynamicEquals(object left, string right) {
            CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.Equal, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, left, right);
        }

        private static object DynamicOr(object left, object right) {
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, System.Linq.Expressions.ExpressionType.Or, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, left, right);
        }

        /// <summary>
        /// Returns the dynamic truth value of a comparison result, as the binder does for a dynamic
        /// `if` condition.
        /// </summary>
        private static bool DynamicIsTrue(object value) {
            CallSite<Func<CallSite, object, bool>> site = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, System.Linq.Expressions.ExpressionType.IsTrue, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, value);
        }

        private static int DynamicToInt(object value) {
            // A binder conversion to int; a value that has no conversion to int throws
            // `RuntimeBinderException`.
            CallSite<Func<CallSite, object, int>> site = CallSite<Func<CallSite, object, int>>.Create(Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(DynamicCallSites2)));
            return site.Target(site, value);
        }
    }
}
