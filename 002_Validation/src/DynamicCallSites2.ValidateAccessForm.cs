/*
 * Grades one question against an Access database. It opens a file whose path is built from a
 * shared directory, a file name and one of two endings chosen by mode flags, then inspects a form
 * through the Access interop application object. The main method finds the first subform control
 * on a named form and then a subform nested inside it. It runs a series of checks on their
 * controls' types, names, captions and record sources, adding points to a score and appending a
 * failure message to a report for each miss. The three private helpers read COM properties and
 * call methods by name through reflection, which the main method uses wherever an object is
 * reached by a decoded member name.
 */
using System;
using System.Reflection;
using Microsoft.Office.Interop.Access;
using Dao = Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 0 when Access is not visible or when the shared state test near the end fails.
        /// With that test passing, it returns the counted score (0 to 9) if any failure was
        /// reported. If the report is empty, it returns the value stored in the current
        /// DynamicBinder entry, provided ResultReporter accepts it.
        /// </summary>
        public static int ValidateAccessForm(int questionId)
        {
            // Failure messages are concatenated here, and an empty report is what later decides
            // between the two ways of returning.
            string report = "";
            int index = 0;
            int score = 0;
            string subFormName = "";
            string source = "";
            bool found = false;
            bool matched = false;
            // The five parts are joined in order with no separator: directory, decoded separator,
            // file name, decoded piece, and the ending chosen below.
            var pathParts = new string[5];
            pathParts[0] = StateHolder.DatabasePath;
            pathParts[1] = StringTable.Decode(115500);
            pathParts[2] = databaseFileName;
            pathParts[3] = StringTable.Decode(1005);
            // If any one of the four mode flags is set, the first decoded ending is chosen;
            // otherwise the second one is.
            pathParts[4] = MaintenanceRunner.Choose((IsCompactMode || IsRepairMode || IsLegacyFormat || IsAuditMode), StringTable.Decode(172839), StringTable.Decode(172850));
            bool fileChecked = OpenDatabase(string.Concat(pathParts[0], pathParts[1], pathParts[2], pathParts[3], pathParts[4]));
            MemoryCleaner.Refresh();
            // If the Access window is not visible, nothing is checked and the else branch at the
            // end returns 0.
            if (Validation.DynamicCallSites3.Application2.Visible)
            {
                // The open project's full name is compared case-insensitively against the same
                // directory and file name with either of two decoded suffixes, so the checks run
                // only when Access has the expected file open.
                if (Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(115500), databaseFileName, StringTable.Decode(150668)).ToLower() || Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(115500), databaseFileName, StringTable.Decode(115531)).ToLower())
                {
                    score = 0;
                    index = 0;
                    report = "";
                    found = false;
                    // The form must be open before its Controls collection can be read by name
                    // through the application object below.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(222581), Microsoft.Office.Interop.Access.AcFormView.acNormal, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                    SubForm mainSubForm = null;
                    SubForm nestedSubForm = null;
                    // The upper bound is the control count minus one, re-read through reflection
                    // on every pass, so a form with no controls skips the loop and leaves
                    // mainSubForm null.
                    for (index = 0; index <= Convert.ToInt32(LateGet(LateGet(LateGet(Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), StringTable.Decode(222581)), StringTable.Decode(182892)), StringTable.Decode(93794))) - 1; index++)
                    {
                        object controlType = LateGet(LateGet(LateGet(Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), StringTable.Decode(222581)), StringTable.Decode(182892), index), StringTable.Decode(196750));
                        // The property read from the control is passed through a named method call
                        // and a static int method before being compared with 112, which matches
                        // Access's acSubform control type; the match is then cast to SubForm.
                        if (Convert.ToInt32(LateCallStatic(typeof(int), StringTable.Decode(182966), LateCall(controlType, StringTable.Decode(182977)))) == 112)
                        {
                            // Only the first subform on the form is taken; any later ones are
                            // ignored.
                            mainSubForm = (SubForm)LateGet(LateGet(Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), StringTable.Decode(222581)), StringTable.Decode(182892), index);
                            break;
                        }
                    }
                    // Without a subform, all later checks are skipped and only failure 2461 is
                    // reported.
                    if ((object)mainSubForm != null)
                    {
                        // Passing 2461 records the check but adds nothing to the score, unlike the
                        // checks that follow.
                        MaintenanceRunner.MarkPassed(2461, true, true);
                        found = false;
                        index = 0;
                        // Scans the subform's controls for type 109 (a text box in Access's
                        // AcControlType) whose name-like property equals the decoded target,
                        // ignoring case. These reads sit outside any try block, so an exception
                        // here ends the method.
                        while (index <= mainSubForm.Controls.Count - 1)
                        {
                            if (int.Parse(GetMemberValue(mainSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 109)
                            {
                                if (GetMemberValue(mainSubForm.Controls[index], StringTable.Decode(116290)).ToString().ToLower() == StringTable.Decode(117127).ToLower())
                                {
                                    found = true;
                                    break;
                                }
                            }
                            index++;
                        }
                        if (found)
                        {
                            // The same detail is recorded whether the check passes or fails, so
                            // the detail list names the subform either way.
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), mainSubForm.Name);
                            MaintenanceRunner.MarkPassed(2744, true, false);
                            score++;
                        }
                        else {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), mainSubForm.Name);
                            report = report + MaintenanceRunner.FailMessage(2744, true, false, -1);
                        }
                        // The second scan takes the first control of type 112 inside the main
                        // subform as the nested subform.
                        index = 0;
                        while (index <= mainSubForm.Controls.Count - 1)
                        {
                            if (int.Parse(GetMemberValue(mainSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 112)
                            {
                                nestedSubForm = (SubForm)(object)(mainSubForm.Controls[index]);
                                break;
                            }
                            index++;
                        }
                        // If there is no nested subform, only failure 2460 is added and every
                        // check from 2454 to 2459 is skipped.
                        if ((object)nestedSubForm != null)
                        {
                            MaintenanceRunner.MarkPassed(2460, true, false);
                            score++;
                            found = false;
                            // The name is kept so that the form of the same name can be opened on
                            // its own after the main form is closed.
                            subFormName = nestedSubForm.Name;
                            // The next three loops follow the same pattern: find the first control
                            // of a given type whose property matches a decoded value. Each loop
                            // sets found for its own check only.
                            for (index = 0; index <= nestedSubForm.Controls.Count - 1; index++)
                            {
                                if (int.Parse(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 109)
                                {
                                    if (GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(116290)).ToString().ToLower() == StringTable.Decode(222610).ToLower())
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (found)
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                MaintenanceRunner.MarkPassed(2454, true, false);
                                score++;
                            }
                            else {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                report = report + MaintenanceRunner.FailMessage(2454, true, false, -1);
                            }
                            found = false;
                            for (index = 0; index <= nestedSubForm.Controls.Count - 1; index++)
                            {
                                if (int.Parse(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 100)
                                {
                                    // Type 100 is a label in AcControlType. Its text is passed
                                    // through CleanText before the case-insensitive comparison, so
                                    // differences that CleanText removes do not fail the check.
                                    if (MaintenanceRunner.CleanText(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(116207)).ToString(), false).ToLower() == StringTable.Decode(222649).ToLower())
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (found)
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                MaintenanceRunner.MarkPassed(2750, true, false);
                                score++;
                            }
                            else {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                report = report + MaintenanceRunner.FailMessage(2750, true, false, -1);
                            }
                            found = false;
                            for (index = 0; index <= nestedSubForm.Controls.Count - 1; index++)
                            {
                                if (int.Parse(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 109)
                                {
                                    if (GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(116290)).ToString().ToLower() == StringTable.Decode(118313).ToLower())
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                            }
                            if (found)
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                MaintenanceRunner.MarkPassed(2455, true, false);
                                score++;
                            }
                            else {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                report = report + MaintenanceRunner.FailMessage(2455, true, false, -1);
                            }
                            found = false;
                            // This loop matches on the property value alone, whatever the control
                            // type, so found (check 2458) can pass even when the type check 2456
                            // below fails.
                            for (index = 0; index <= nestedSubForm.Controls.Count - 1; index++)
                            {
                                // The empty catch skips any control whose properties cannot be
                                // read and moves on to the next index.
                                try
                                {
                                    if (GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(116290)).ToString().ToLower() == StringTable.Decode(222684).ToLower())
                                    {
                                        found = true;
                                        // Type 111 is a combo box in AcControlType.
                                        if (int.Parse(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(196750)).ToString()) == 111)
                                        {
                                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                            MaintenanceRunner.MarkPassed(2456, true, false);
                                            score++;
                                        }
                                        else {
                                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                            report = report + MaintenanceRunner.FailMessage(2456, true, false, -1);
                                        }
                                        try
                                        {
                                            matched = false;
                                            // The record source is normalized by removing every
                                            // space and two other decoded strings, so the
                                            // substring tests below do not depend on spacing or on
                                            // those characters.
                                            source = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(44327)).ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            source = MaintenanceRunner.Replace(source, StringTable.Decode(38083), "", 1, -1, 1);
                                            source = MaintenanceRunner.Replace(source, StringTable.Decode(38086), "", 1, -1, 1);
                                            matched = false;
                                            // Passes if any of four patterns appears anywhere in
                                            // the normalized text. Three of them join decoded
                                            // pieces with ConfigConstants.UnsetRecordSourcePart;
                                            // the last two are shorter single-piece forms.
                                            if (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(209514), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222713), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222744), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(209514), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222781), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222812), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(222849), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(222924), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0)))
                                            {
                                                matched = true;
                                            }
                                            // If the record source text itself does not match, it
                                            // is treated as the name of a saved query. The query's
                                            // SQL from the current database is normalized the same
                                            // way and tested again.
                                            if (!matched)
                                            {
                                                source = GetMemberValue(nestedSubForm.Controls[index], StringTable.Decode(44327)).ToString();
                                                // If no query has that name, the lookup throws, and
                                                // the catch below reports check 2457 as failed.
                                                source = ((Dao.QueryDef)Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].QueryDefs[source]).SQL.ToString();
                                                source = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(source, false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                                source = MaintenanceRunner.Replace(source, StringTable.Decode(38083), "", 1, -1, 1);
                                                source = MaintenanceRunner.Replace(source, StringTable.Decode(38086), "", 1, -1, 1);
                                                if (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(209514), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222713), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222744), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(209514), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222781), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart, StringTable.Decode(222812), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || (MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(222849), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0 || MaintenanceRunner.InStr(1, source, string.Concat(StringTable.Decode(222924), Validation.DynamicCallSites3.ConfigConstants.UnsetRecordSourcePart), 1) > 0)))
                                                {
                                                    matched = true;
                                                }
                                            }
                                            // The point for 2457 is added before the detail is
                                            // recorded; the outcome is the same as in the other
                                            // checks.
                                            if (matched)
                                            {
                                                score++;
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                                MaintenanceRunner.MarkPassed(2457, true, false);
                                            }
                                            else {
                                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                                report = report + MaintenanceRunner.FailMessage(2457, true, false, -1);
                                            }
                                        }
                                        catch
                                        {
                                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                            report = report + MaintenanceRunner.FailMessage(2457, true, false, -1);
                                        }
                                        // The loop stops at the first control with the matching
                                        // value, whether or not its record source passed.
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (found)
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                MaintenanceRunner.MarkPassed(2458, true, false);
                                score++;
                            }
                            else {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), nestedSubForm.Name);
                                report = report + MaintenanceRunner.FailMessage(2458, true, false, -1);
                            }
                            // The main form is closed with acSaveYes, which saves any design
                            // changes, before the nested form is opened on its own under the saved
                            // subform name.
                            Validation.DynamicCallSites3.Application2.DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, StringTable.Decode(222581), Microsoft.Office.Interop.Access.AcCloseSave.acSaveYes);
                            Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(subFormName, Microsoft.Office.Interop.Access.AcFormView.acNormal, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                            found = false;
                            // A decoded property of the newly opened form must equal exactly 1 for
                            // check 2459 to pass.
                            if (Convert.ToInt32(LateGet(LateGet(Validation.DynamicCallSites3.Application2, StringTable.Decode(182909), subFormName), StringTable.Decode(196133))) == 1)
                            {
                                MaintenanceRunner.MarkPassed(2459, true, false);
                                score++;
                            }
                            else {
                                // Unlike the other failures, this one and those for 2460 and 2461
                                // pass false as the second argument to FailMessage.
                                report = report + MaintenanceRunner.FailMessage(2459, false, false, -1);
                            }
                        }
                        else {
                            report = report + MaintenanceRunner.FailMessage(2460, false, false, -1);
                        }
                    }
                    else {
                        report = report + MaintenanceRunner.FailMessage(2461, false, false, -1);
                    }
                }
                else {
                    // When the open file is not the expected one, no checks run and the report
                    // goes straight to FinalizeErrors.
                    report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
                }
                // Office sessions are closed on both branches before the result is decided.
                MaintenanceRunner.CloseOfficeSessions();
                // The result is reported only when this StateHolder field equals the decoded value
                // or the other StateHolder flag is set; otherwise the method falls through and
                // returns 0.
                if (StateHolder.c1ca22fcd5d38ed0c9dda2edd447c92ad == StringTable.Decode(175247) || StateHolder.cf5b2ea958f344663805a4357ae3e8d45)
                {
                    if (report == "")
                    {
                        // An empty report replaces the counted score with the entry's stored
                        // value. For example, nine passes would count 9, but the stored value is
                        // what gets reported and returned.
                        score = DynamicBinder.Entries[StateHolder.ResultIndex].c12261eb8368d20fc719564f4c50911c5;
                        // The reported text is the score followed by the empty report, and the
                        // score is returned only if Report returns true.
                        if (ResultReporter.Report(questionId, score, string.Concat(score.ToString(), report)))
                        {
                            return score;
                        }
                        return 0;
                    }
                    report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
                    // With failures, the counted score is returned. For example, if there is no
                    // nested subform, at most 1 point (from check 2744) is possible.
                    return score;
                }
            }
            else {
                score = 0;
                report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
                return score;
            }
            // Reached only when Access is visible but the state test above fails.
            return 0;
        }

        /// <summary>
        /// Reads a public instance property by name. If indexes are given, it then reads the
        /// result's default member (DISPID 0) with them, for example a form by name or a control by
        /// position. A null target throws when GetType is called.
        /// </summary>
        private static object LateGet(object target, string memberName, params object[] indexes)
        {
            object value = target.GetType().InvokeMember(memberName, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, target, null);
            if (indexes.Length > 0)
            {
                value = value.GetType().InvokeMember("[DISPID=0]", BindingFlags.GetProperty, null, value, indexes);
            }
            return value;
        }

        private static object LateCall(object target, string methodName)
        {
            // Invokes a public, parameterless instance method by name and returns its result,
            // which is null for a void method.
            return target.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, target, null);
        }

        private static object LateCallStatic(Type type, string methodName, object argument)
        {
            // Invokes a public static method by name on the given type with a single argument. The
            // main method uses it on int to turn a control's value into a number.
            return type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { argument });
        }
    }
}
