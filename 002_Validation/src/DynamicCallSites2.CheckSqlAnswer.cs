/*
 * Scores one question by reading a text value two member lookups below
 * DynamicCallSites3.Application2 and comparing it through SqlMatches with a list of accepted
 * strings, or, when none match, with one string chosen by StateHolder.AccessVersion. A match adds
 * a point only when a third member read from the same object is true. The score and a detail
 * string go to ResultReporter.Report, and the method returns 1 only when that call returns true.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation {
    internal partial class DynamicCallSites2 {
        /// <summary>
        /// Returns 0 when Application2 is null or the report is refused; score ends at 0 or 1,
        /// since only one branch runs.
        /// </summary>
        public static int CheckSqlAnswer(int questionNumber) {
            string versionAnswer = "";
            int score = 0;
            if (DynamicCallSites3.Application2 != null) {
                string answerText = "";
                // ReadMember takes each member name from StringTable by key; ToText turns the
                // nested value into the text compared below.
                answerText = DynamicCallSites.ToText(ReadMember(ReadMember(DynamicCallSites3.Application2, 184035), 184004));
                // Each candidate has one decoded token replaced by a double quote before
                // comparing, and the || chain stops at the first match.
                if (SqlMatches(answerText, StringTable.Decode(192835).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(192894).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(192963).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193022).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193077).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193142).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193197).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193256).Replace(StringTable.Decode(32127),'"'.ToString()))||SqlMatches(answerText, StringTable.Decode(193325).Replace(StringTable.Decode(32127),'"'.ToString()))) {
                    // The value is converted to bool at run time, so a value that is not a bool
                    // throws rather than counting as false.
                    if ((dynamic)ReadMember(ReadMember(ReadMember(DynamicCallSites3.Application2, 184035), 184004), 184927)) {
                        score = score + 1;
                    }
                }
                else {
                    // An unlisted version leaves versionAnswer empty, so only SqlMatches decides whether an
                    // empty name can score.
                    if(StateHolder.AccessVersion == StringTable.Decode(1986)){
                        versionAnswer = StringTable.Decode(193384).Replace(StringTable.Decode(32127),'"'.ToString());
                    }
                    else if (StateHolder.AccessVersion==StringTable.Decode(36425)){
                        versionAnswer=StringTable.Decode(193509).Replace(StringTable.Decode(32127),'"'.ToString());
                    }
                    else if (StateHolder.AccessVersion==StringTable.Decode(17179)){
                        versionAnswer=StringTable.Decode(193628).Replace(StringTable.Decode(32127),'"'.ToString());
                    }
                    // Reached only after every fixed candidate failed.
                    if (SqlMatches(answerText, versionAnswer)) {
                        if ((dynamic)ReadMember(ReadMember(ReadMember(DynamicCallSites3.Application2, 184035), 184004), 184927)) {
                            score = score + 1;
                        }
                    }
                }
                // With score 1 the detail is "3" followed by the application's Name, trimmed; with
                // score 0 it starts with "0".
                if (ResultReporter.Report(questionNumber,score,string.Concat((score+score+score).ToString(),((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).Name).ToString().Trim())) {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Creates a new get-member call site on every call and binds against the runtime type of
        /// target.
        /// </summary>
        private static object ReadMember(object target, int nameKey) {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringTable.Decode(nameKey), typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
