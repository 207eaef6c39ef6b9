/*
 * Grades an Access exercise by reopening the saved database in a fresh Access instance and
 * inspecting its forms and reports in design view, then reading two registry values.
 * ValidateFormsAndReports picks a database file and a set of object names according to
 * StateHolder.AccessVersion, then runs a long chain of independent checks. Each check that passes
 * adds one to a running score and records a numbered finding through Diagnostics2.FindingRecorder.
 * Each check sits in its own try/catch, so a missing object or property only leaves that finding
 * unrecorded. The total goes to ResultReporter, and a print document is produced when the printout
 * check did not pass.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Windows;
using Access = Microsoft.Office.Interop.Access;
using Dao = Microsoft.Office.Interop.Access.Dao;
namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// All Interop calls go through this cast of the shared application object, so restarting
        /// the application (StartApplication) is picked up without storing a new reference.
        /// </summary>
        private static Access._Application AccessApp
        {
            // A direct cast: a null shared object yields null here, and an object that is not an
            // Access application throws InvalidCastException at this point, on every access of the
            // property.
            get { return (Access._Application)DynamicCallSites3.Application2; }
        }

        /// <summary>
        /// Returns the number of passed checks, or the score stored in DynamicBinder.Entries when
        /// ResultReporter.Report returns true. The Access work happens in three phases: restart
        /// Access and open the file, run the checks for the detected Access version, then quit
        /// Access and read the registry. Findings numbered 4 to 30 come from the version-specific
        /// block; 19 and 20 come from the file checks; 2 and 3 from the registry; 1 summarises the
        /// rest.
        /// </summary>
        public static int ValidateFormsAndReports(int taskIndex)
        {
            // Set only when the printout check for finding 27 passes. At the end it decides
            // whether MaintenanceRunner.PrintDocument is called.
            bool printVerified = false;
            // Shared counter, reset before each group that uses it: filter/sort flags on the form,
            // visible header sections on the labels report, a probe on the labels detail section,
            // and control names on the main report.
            int matches = 0;
            // Net count for the title checks on the main report. It starts at 0, drops by one for
            // each detail-section text box or label that uses either of two names or captions, and
            // rises by one when the title text box in section 5 has the expected layout. Finding
            // 14 needs exactly 1. With a correct title box and no such controls in the detail
            // section, 0 + 1 = 1 passes. If a detail label also uses the title caption, the total
            // is 0 - 1 + 1 = 0 and it fails.
            int titleBalance = 0;
            int score = 0;
            // Stays empty when AccessVersion matches neither supported value. In that case opening
            // the database fails and is swallowed, FileInfo on the empty path throws inside its
            // try, and neither version block runs, so only the file-deletion and registry checks
            // can score.
            string databasePath = "";
            string folder = "";
            // Each supported AccessVersion appends its own file name to StateHolder.DatabasePath.
            // The same two comparisons later choose which block of checks runs.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                databasePath = string.Concat(StateHolder.DatabasePath, StringTable.Decode(133197));
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                databasePath = string.Concat(StateHolder.DatabasePath, StringTable.Decode(133268));
            }
            // Quits any running instance without saving. Errors are ignored because there may be
            // no running instance, or the shared object may already be dead.
            try
            {
                AccessApp.Quit(Access.AcQuitOption.acQuitSaveNone);
            }
            catch
            {
            }
            // Forcibly ends any process left with the decoded name, so the instance started below
            // does not share state with an earlier one.
            MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            try
            {
                // A failed start is ignored. AccessApp then points at whatever shared object
                // exists, and the later calls fail inside their own try blocks.
                DynamicCallSites3.StartApplication();
            }
            catch
            {
            }
            try
            {
                // Opens the file non-exclusively. If opening fails, CurrentProject has an empty
                // FullName or the named objects are missing, and the matching checks simply score
                // nothing.
                AccessApp.OpenCurrentDatabase(databasePath, false, "");
            }
            catch
            {
            }
            // Memory refresh and a 1500 ms pause let Access finish loading before objects are
            // opened. The same pairing follows each later close of a large report and the final
            // quit.
            MemoryCleaner.Refresh();
            MaintenanceRunner.Wait(1500);
            // The folder comes from a registry value with a decoded substring removed. It is
            // concatenated directly with the file names below, so the stored value must already
            // end in whatever separator those names expect.
            folder = RegistryHelper.ReadValue(StringTable.Decode(134229), StringTable.Decode(115696), false, StateHolder.UseSecureMode).Replace(StringTable.Decode(116570), "");
            // Two marker files in that folder each earn a finding (19 and 20) and are deleted once
            // counted, so a repeated run only awards them if the files are created again.
            if (File.Exists(string.Concat(folder, StringTable.Decode(116626))))
            {
                File.Delete(string.Concat(folder, StringTable.Decode(116626)));
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
            }
            if (File.Exists(string.Concat(folder, StringTable.Decode(116705))))
            {
                File.Delete(string.Concat(folder, StringTable.Decode(116705)));
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
            }

            // Checks for the first Access version. The block below, guarded by the second version
            // value, repeats the same findings with different object names, sizes and thresholds.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // This null/empty-name guard covers only the macro, report-absence and form filter
                // checks. The navigation form, file size, printout and report checks after it run
                // even when no project is open; they then fail inside their own try blocks.
                if (AccessApp.CurrentProject != null)
                {
                    if (AccessApp.CurrentProject.FullName != "")
                    {
                        try
                        {
                            // Finding 4 needs a project with zero macros. If the AllMacros
                            // collection can't be read, the exception is swallowed and no point is
                            // given.
                            if (AccessApp.CurrentProject.AllMacros.Count == 0)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                            }
                        }
                        catch
                        {
                        }
                        // The scoring here is inverted: finding 5 is awarded in the catch, so it
                        // counts when opening this report in design view throws, and a report that
                        // opens normally earns nothing. The report is left open here and is not
                        // closed later in this method.
                        try
                        {
                            AccessApp.DoCmd.OpenReport(StringTable.Decode(126126), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                        }
                        catch
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                        }
                        try
                        {
                            // The counter tracks only FilterOnLoad and OrderByOnLoad. Both being
                            // true earns the extra finding 25 below.
                            matches = 0;
                            AccessApp.DoCmd.OpenForm(StringTable.Decode(38365), Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            try
                            {
                                if (AccessApp.Forms[StringTable.Decode(38365)].FilterOnLoad)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // The Filter property is read through the form's Properties
                                // collection and cast to Dao.Property. Its value is stringified,
                                // and four decoded substrings are stripped before the comparison,
                                // so the stored filter may differ from the expected text only in
                                // those characters. A null value throws on ToString and is
                                // swallowed.
                                Dao.Property filterProperty = (Dao.Property)(object)AccessApp.Forms[StringTable.Decode(38365)].Properties[StringTable.Decode(117987)];
                                if (filterProperty.Value.ToString().Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") == StringTable.Decode(134954))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                if (AccessApp.Forms[StringTable.Decode(38365)].OrderByOnLoad)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Unlike the filter, OrderBy is compared exactly with ordinal,
                                // case-sensitive string equality, with no characters stripped.
                                if (AccessApp.Forms[StringTable.Decode(38365)].OrderBy == StringTable.Decode(135009))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                                }
                            }
                            catch
                            {
                            }
                            // Both load flags set gives matches = 2 and finding 25. With only one
                            // set, matches is 1 and the finding is skipped, even though 21 or 23
                            // was already recorded on its own.
                            if (matches == 2)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                try
                {
                    // Runs whether or not the form was opened, with errors swallowed. Closing it
                    // here matters because the navigation check below reads Forms[0], which must
                    // then be the navigation form.
                    AccessApp.DoCmd.Close(Access.AcObjectType.acForm, StringTable.Decode(38365), Access.AcCloseSave.acSavePrompt);
                }
                catch
                {
                }
                try
                {
                    matches = 0;
                    AccessApp.DoCmd.OpenForm(StringTable.Decode(135060), Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    try
                    {
                        // Takes the first open form rather than looking it up by name. If an
                        // earlier form is still open, this reads the wrong form and the casts
                        // below fail.
                        Access.Form navigationForm = AccessApp.Forms[0];
                        // The controls at indexes 3 and 4 are cast to navigation buttons. If
                        // different control types sit at those positions, the cast throws and
                        // neither finding 29 nor 30 is given.
                        if (((Access.NavigationButtonClass)(object)navigationForm.Controls[3]).NavigationTargetName == StringTable.Decode(135083))
                        {
                            if (((Access.NavigationButtonClass)(object)navigationForm.Controls[4]).NavigationTargetName == StringTable.Decode(135110))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 30, true);
                            }
                        }
                        // Finding 29 is reached whenever the casts and reads above finish without
                        // throwing, whether or not the target names matched. Finding 30
                        // additionally needs both targets to match.
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                try
                {
                    // Closed before the file size is measured and before the report checks, so the
                    // navigation form no longer occupies Forms[0].
                    AccessApp.DoCmd.Close(Access.AcObjectType.acForm, StringTable.Decode(135060), Access.AcCloseSave.acSavePrompt);
                }
                catch
                {
                }
                try
                {
                    // The file is measured while still open in Access. FileInfo.Length throws
                    // FileNotFoundException for a missing or empty path, and that is caught. A
                    // file of 1,799,999 bytes earns finding 28; one of 1,800,000 does not.
                    FileInfo databaseFile = new FileInfo(databasePath);
                    if (databaseFile.Length < 1800000L)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
                    }
                }
                catch
                {
                }
                try
                {
                    // Captures the current print output before it is examined. Finding 26 needs
                    // the captured text to contain the database path with a decoded substring
                    // removed.
                    PrintJob.Capture(true);
                    if (PrintJob.Config.Text.Contains(databasePath.Replace(StringTable.Decode(20656), "")))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
                    }
                    // Finding 27 needs Find and then FindNext to succeed for two decoded strings,
                    // in that order. The captured text must also be shorter than 10000 characters,
                    // which rejects an overly long printout. Passing also sets printVerified,
                    // which skips the print call at the end.
                    if (PrintJob.Find(StringTable.Decode(117071), "", "", "", "", ""))
                    {
                        if (PrintJob.FindNext(StringTable.Decode(118210), "", "", "", "", "") && PrintJob.Config.Text.Length < 10000)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
                            printVerified = true;
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // Opens the labels report in design view. The same Report object is used by
                    // every check down to the close below, and if this open fails, the whole group
                    // is skipped.
                    AccessApp.DoCmd.OpenReport(StringTable.Decode(38254), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    Access.Report labelsReport = AccessApp.Reports[StringTable.Decode(38254)];
                    try
                    {
                        // Finding 6 needs four things: the record source, the first grouping
                        // field, a DefaultView of 1 and an Orientation of 0.
                        if (labelsReport.RecordSource == StringTable.Decode(126126))
                        {
                            if (labelsReport.get_GroupLevel(0).ControlSource == StringTable.Decode(117044))
                            {
                                if (labelsReport.DefaultView == 1)
                                {
                                    if (labelsReport.Orientation == 0)
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Reused to count how many of sections 1 to 4 are visible; finding 8 requires
                    // that none are.
                    matches = 0;
                    try
                    {
                        // Finding 11 needs the report printer to use letter paper; any other
                        // PaperSize value earns nothing.
                        if (labelsReport.Printer.PaperSize == Access.AcPrintPaperSize.acPRPSLetter)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Each section sits in its own try because get_Section throws when the
                        // report lacks that section. A missing section therefore counts as not
                        // visible.
                        if (labelsReport.get_Section(1).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(2).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(3).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(4).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Finding 8 needs several things together. Sections 1 to 4 must all be
                        // hidden or absent, and sections 5 and 6 must be visible. The first
                        // control in section 5 must also be a label with a non-empty name. If that
                        // control is not a label, the cast throws and the finding is skipped.
                        if (matches == 0)
                        {
                            if (labelsReport.get_Section(5).Visible)
                            {
                                if (labelsReport.get_Section(6).Visible)
                                {
                                    if (((Access.LabelClass)(object)labelsReport.get_Section(5).Controls[0]).Name != "")
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Finding 9 needs 2 items across, an item width within 50 of 4536 and
                        // horizontal column layout. For integer widths, the tolerance accepts 4487
                        // to 4585; 4486 differs by 50 and fails the strict less-than.
                        if (labelsReport.Printer.ItemsAcross == 2)
                        {
                            if (Math.Abs(labelsReport.Printer.ItemSizeWidth - 4536) < 50)
                            {
                                if (labelsReport.Printer.ItemLayout == Access.AcPrintItemLayout.acPRHorizontalColumnLayout)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The counter is reused as a flag: it becomes 1 if the detail section contains
                    // a control with the decoded name. Finding 7 requires that control to be
                    // absent.
                    matches = 0;
                    try
                    {
                        // The result is never used. The read exists only so that the collection
                        // lookup throws when no control has that name, which leaves matches at 0.
                        string probe = labelsReport.get_Section(0).Controls[StringTable.Decode(117044)].Name;
                        matches++;
                    }
                    catch
                    {
                    }
                    if (matches == 0)
                    {
                        try
                        {
                            // Finding 7 needs a font size of exactly 10, a left of exactly 0 and a
                            // width within 50 of 3969. All three are read from the named text box
                            // in the detail section.
                            Access.TextBoxClass fieldBox = (Access.TextBoxClass)(object)labelsReport.get_Section(0).Controls[StringTable.Decode(118606)];
                            if (fieldBox.FontSize == 10 && fieldBox.Left == 0)
                            {
                                if (Math.Abs(fieldBox.Width - 3969) < 50)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        // The control source is lowercased before comparing, so any capitalisation
                        // of the expression in section 6 is accepted. A missing control or a
                        // non-text-box throws and is skipped.
                        if (((Access.TextBoxClass)(object)labelsReport.get_Section(6).Controls[StringTable.Decode(135139)]).ControlSource.ToLower() == StringTable.Decode(135152))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                try
                {
                    // Close, refresh and wait share one try, so if the close throws, the pause is
                    // skipped before the main report is opened.
                    AccessApp.DoCmd.Close(Access.AcObjectType.acReport, StringTable.Decode(38254), Access.AcCloseSave.acSavePrompt);
                    MemoryCleaner.Refresh();
                    MaintenanceRunner.Wait(1500);
                }
                catch
                {
                }
                try
                {
                    // Both counters start fresh for the main report. Finding 12 needs at least 8
                    // matches: one from the report properties, up to seven from detail-section
                    // text box names, and one from the title box.
                    matches = 0;
                    titleBalance = 0;
                    AccessApp.DoCmd.OpenReport(StringTable.Decode(38365), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    Access.Report mainReport = AccessApp.Reports[StringTable.Decode(38365)];
                    try
                    {
                        // Unlike the labels report, these property checks earn no finding of their
                        // own; they only add one to matches toward finding 12.
                        if (mainReport.RecordSource == StringTable.Decode(38365) && mainReport.DefaultView == 1)
                        {
                            if (mainReport.Orientation == 0)
                            {
                                matches++;
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Finding 13 needs the first grouping field plus visible sections 5 and 6.
                        // Sections 5 and 6 are the same pair the labels report must show.
                        if (mainReport.get_GroupLevel(0).ControlSource == StringTable.Decode(117044))
                        {
                            if (mainReport.get_Section(5).Visible)
                            {
                                if (mainReport.get_Section(6).Visible)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The section back colour must equal 14410725 exactly. The first control
                        // in section 1 must also be a label whose font name matches.
                        if (mainReport.get_Section(1).BackColor == 14410725)
                        {
                            if (((Access.LabelClass)(object)mainReport.get_Section(1).Controls[0]).FontName == StringTable.Decode(116541))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // The first control in section 6 must be a page break; a cast failure or
                        // an empty name means no finding 17.
                        if (((Access.PageBreakClass)(object)mainReport.get_Section(6).Controls[0]).Name != "")
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Each detail control is tried in turn as a subform, a text box and a
                        // label, in separate try blocks. A failed cast for one type therefore does
                        // not stop the other checks on that same control.
                        foreach (Access.Control control in mainReport.get_Section(0).Controls)
                        {
                            try
                            {
                                if (control.Name == StringTable.Decode(38254))
                                {
                                    Access.SubFormClass subForm = (Access.SubFormClass)(object)control;
                                    // Finding 16 needs all of these together: the source object, a
                                    // top greater than 2000, a left of 0, a width within 50 of
                                    // 10206, and the same decoded field for both link properties.
                                    if (subForm.SourceObject == StringTable.Decode(135171) && subForm.Top > 2000)
                                    {
                                        if (subForm.Left == 0)
                                        {
                                            if (Math.Abs(subForm.Width - 10206) < 50)
                                            {
                                                if (subForm.LinkChildFields == StringTable.Decode(117044))
                                                {
                                                    if (subForm.LinkMasterFields == StringTable.Decode(117044))
                                                    {
                                                        score++;
                                                        Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // One name both adds a match and lowers titleBalance. A second
                                // name only lowers titleBalance. Six more names each add a match.
                                // So a detail section with all seven counted names contributes 7
                                // to matches.
                                Access.TextBoxClass textBox = (Access.TextBoxClass)(object)control;
                                if (textBox.Name == StringTable.Decode(117127))
                                {
                                    matches++;
                                    titleBalance--;
                                }
                                if (textBox.Name == StringTable.Decode(117044))
                                {
                                    titleBalance--;
                                }
                                if (textBox.Name == StringTable.Decode(117071))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115917))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115936))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115945))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115972))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115991))
                                {
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Label captions never add matches; they only lower titleBalance.
                                // This is how text in the detail section that repeats the title or
                                // the grouping field stops finding 14.
                                Access.LabelClass label = (Access.LabelClass)(object)control;
                                if (label.Caption == StringTable.Decode(117127))
                                {
                                    titleBalance--;
                                }
                                if (label.Caption == StringTable.Decode(117044))
                                {
                                    titleBalance--;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Only the first control of section 5 is examined. It must be a text box
                        // with the title name, left and top of 0, a width within 50 of 10206, a
                        // font size of 26 and a height within 50 of 1134.
                        Access.TextBoxClass titleBox = (Access.TextBoxClass)(object)mainReport.get_Section(5).Controls[0];
                        if (titleBox.Name == StringTable.Decode(117127))
                        {
                            if (titleBox.Left == 0)
                            {
                                if (titleBox.Top == 0)
                                {
                                    if (Math.Abs(titleBox.Width - 10206) < 50 && titleBox.FontSize == 26)
                                    {
                                        if (Math.Abs(titleBox.Height - 1134) < 50)
                                        {
                                            titleBalance++;
                                            matches++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Title box correct, with no title or group-field text in the detail section:
                    // 0 + 1 = 1, so finding 14 is awarded. With a correct title box but one extra
                    // detail text box named for the group field: 1 - 1 = 0, so no finding.
                    if (titleBalance == 1)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                    }
                    // For example, all seven detail names plus correct report properties give 8,
                    // which passes without the title box. Six names plus the properties plus the
                    // title box also give 8.
                    if (matches >= 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                    }
                    try
                    {
                        // Finding 18 compares the report's Picture property with a decoded value
                        // by exact string equality.
                        if (mainReport.Picture == StringTable.Decode(115618))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            // The same sequence for the second Access version. Object and field names differ, the
            // size limit is 1,900,000 bytes, and the expected widths are 4320 and 8640, with a
            // title height of 1440. Finding numbers match the first block, so a result means the
            // same thing under either version.
            if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                if (AccessApp.CurrentProject != null)
                {
                    if (AccessApp.CurrentProject.FullName != "")
                    {
                        try
                        {
                            if (AccessApp.CurrentProject.AllMacros.Count == 0)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // As in the first block, finding 5 is given only when opening this
                            // report throws.
                            AccessApp.DoCmd.OpenReport(StringTable.Decode(135208), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                        }
                        catch
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                        }
                        try
                        {
                            matches = 0;
                            AccessApp.DoCmd.OpenForm(StringTable.Decode(38319), Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                            try
                            {
                                if (AccessApp.Forms[StringTable.Decode(38319)].FilterOnLoad)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                Dao.Property filterProperty = (Dao.Property)(object)AccessApp.Forms[StringTable.Decode(38319)].Properties[StringTable.Decode(117987)];
                                // The same stripping of four decoded substrings as in the first
                                // block, compared against this version's expected filter text.
                                if (filterProperty.Value.ToString().Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") == StringTable.Decode(135235))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                if (AccessApp.Forms[StringTable.Decode(38319)].OrderByOnLoad)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                if (AccessApp.Forms[StringTable.Decode(38319)].OrderBy == StringTable.Decode(135294))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                                }
                            }
                            catch
                            {
                            }
                            if (matches == 2)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                try
                {
                    AccessApp.DoCmd.Close(Access.AcObjectType.acForm, StringTable.Decode(38319), Access.AcCloseSave.acSavePrompt);
                }
                catch
                {
                }
                try
                {
                    matches = 0;
                    AccessApp.DoCmd.OpenForm(StringTable.Decode(135339), Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    try
                    {
                        Access.Form navigationForm = AccessApp.Forms[0];
                        // Again, the navigation buttons are read by position (3 and 4) from
                        // whichever form is first in Forms.
                        if (((Access.NavigationButtonClass)(object)navigationForm.Controls[3]).NavigationTargetName == StringTable.Decode(135358))
                        {
                            if (((Access.NavigationButtonClass)(object)navigationForm.Controls[4]).NavigationTargetName == StringTable.Decode(135387))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 30, true);
                            }
                        }
                        // As before, finding 29 only needs the navigation reads to succeed;
                        // finding 30 needs both target names to match.
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                try
                {
                    AccessApp.DoCmd.Close(Access.AcObjectType.acForm, StringTable.Decode(135339), Access.AcCloseSave.acSavePrompt);
                }
                catch
                {
                }
                try
                {
                    FileInfo databaseFile = new FileInfo(databasePath);
                    // The size limit for this version is 1,900,000 bytes, so a file of 1,850,000
                    // bytes passes here but would fail the first block's limit.
                    if (databaseFile.Length < 1900000L)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
                    }
                }
                catch
                {
                }
                try
                {
                    PrintJob.Capture(true);
                    if (PrintJob.Config.Text.Contains(databasePath.Replace(StringTable.Decode(20656), "")))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
                    }
                    // The same Find-then-FindNext sequence and 10000-character limit, using this
                    // version's two search strings.
                    if (PrintJob.Find(StringTable.Decode(117116), "", "", "", "", ""))
                    {
                        if (PrintJob.FindNext(StringTable.Decode(118223), "", "", "", "", "") && PrintJob.Config.Text.Length < 10000)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
                            printVerified = true;
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    AccessApp.DoCmd.OpenReport(StringTable.Decode(38243), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    Access.Report labelsReport = AccessApp.Reports[StringTable.Decode(38243)];
                    try
                    {
                        // This report's record source must equal the name of the report checked
                        // for finding 5, and its first grouping field is this version's key field.
                        if (labelsReport.RecordSource == StringTable.Decode(135208))
                        {
                            if (labelsReport.get_GroupLevel(0).ControlSource == StringTable.Decode(73295))
                            {
                                if (labelsReport.DefaultView == 1)
                                {
                                    if (labelsReport.Orientation == 0)
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    matches = 0;
                    try
                    {
                        if (labelsReport.Printer.PaperSize == Access.AcPrintPaperSize.acPRPSLetter)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(1).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(2).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(3).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.get_Section(4).Visible)
                        {
                            matches++;
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (matches == 0)
                        {
                            if (labelsReport.get_Section(5).Visible)
                            {
                                if (labelsReport.get_Section(6).Visible)
                                {
                                    if (((Access.LabelClass)(object)labelsReport.get_Section(5).Controls[0]).Name != "")
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (labelsReport.Printer.ItemsAcross == 2)
                        {
                            // The item width here must be within 50 of 4320; for integers, that
                            // means 4271 to 4369.
                            if (Math.Abs(labelsReport.Printer.ItemSizeWidth - 4320) < 50)
                            {
                                if (labelsReport.Printer.ItemLayout == Access.AcPrintItemLayout.acPRHorizontalColumnLayout)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    matches = 0;
                    try
                    {
                        // Probe for a control named after the key field; its presence sets matches
                        // to 1 and blocks finding 7.
                        string probe = labelsReport.get_Section(0).Controls[StringTable.Decode(73295)].Name;
                        matches++;
                    }
                    catch
                    {
                    }
                    if (matches == 0)
                    {
                        try
                        {
                            Access.TextBoxClass fieldBox = (Access.TextBoxClass)(object)labelsReport.get_Section(0).Controls[StringTable.Decode(118677)];
                            if (fieldBox.FontSize == 10)
                            {
                                if (fieldBox.Left == 0)
                                {
                                    // For this version, the field text box's width must match the
                                    // label item width of 4320 within the same 50 tolerance.
                                    if (Math.Abs(fieldBox.Width - 4320) < 50)
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        // The same lowercased comparison target as the first block, but read from
                        // a differently named text box in section 6.
                        if (((Access.TextBoxClass)(object)labelsReport.get_Section(6).Controls[StringTable.Decode(135420)]).ControlSource.ToLower() == StringTable.Decode(135152))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                try
                {
                    AccessApp.DoCmd.Close(Access.AcObjectType.acReport, StringTable.Decode(38243), Access.AcCloseSave.acSavePrompt);
                    MemoryCleaner.Refresh();
                    MaintenanceRunner.Wait(1500);
                }
                catch
                {
                }
                try
                {
                    matches = 0;
                    titleBalance = 0;
                    // The main report shares its name with the form checked for the filter and
                    // sort findings, and its record source must equal that same name.
                    AccessApp.DoCmd.OpenReport(StringTable.Decode(38319), Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
                    Access.Report mainReport = AccessApp.Reports[StringTable.Decode(38319)];
                    try
                    {
                        if (mainReport.RecordSource == StringTable.Decode(38319))
                        {
                            if (mainReport.DefaultView == 1 && mainReport.Orientation == 0)
                            {
                                matches++;
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (mainReport.get_GroupLevel(0).ControlSource == StringTable.Decode(73295))
                        {
                            if (mainReport.get_Section(5).Visible)
                            {
                                if (mainReport.get_Section(6).Visible)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (mainReport.get_Section(1).BackColor == 14410725)
                        {
                            if (((Access.LabelClass)(object)mainReport.get_Section(1).Controls[0]).FontName == StringTable.Decode(116541))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        if (((Access.PageBreakClass)(object)mainReport.get_Section(6).Controls[0]).Name != "")
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        foreach (Access.Control control in mainReport.get_Section(0).Controls)
                        {
                            try
                            {
                                if (control.Name == StringTable.Decode(38243))
                                {
                                    Access.SubFormClass subForm = (Access.SubFormClass)(object)control;
                                    if (subForm.SourceObject == StringTable.Decode(135431) && subForm.Top > 2000)
                                    {
                                        if (subForm.Left == 0)
                                        {
                                            // For this version, the subform width must be within
                                            // 50 of 8640, the same width later required of the
                                            // title box.
                                            if (Math.Abs(subForm.Width - 8640) < 50)
                                            {
                                                if (subForm.LinkChildFields == StringTable.Decode(73295))
                                                {
                                                    if (subForm.LinkMasterFields == StringTable.Decode(73295))
                                                    {
                                                        score++;
                                                        Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                Access.TextBoxClass textBox = (Access.TextBoxClass)(object)control;
                                // The same scoring pattern as the first block: one name adds a
                                // match and lowers titleBalance, the key field only lowers it, and
                                // six other names each add a match.
                                if (textBox.Name == StringTable.Decode(117154))
                                {
                                    matches++;
                                    titleBalance--;
                                }
                                if (textBox.Name == StringTable.Decode(73295))
                                {
                                    titleBalance--;
                                }
                                if (textBox.Name == StringTable.Decode(117116))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(116094))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(116109))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115945))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115972))
                                {
                                    matches++;
                                }
                                if (textBox.Name == StringTable.Decode(115991))
                                {
                                    matches++;
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                Access.LabelClass label = (Access.LabelClass)(object)control;
                                if (label.Caption == StringTable.Decode(117154))
                                {
                                    titleBalance--;
                                }
                                if (label.Caption == StringTable.Decode(73295))
                                {
                                    titleBalance--;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        Access.TextBoxClass titleBox = (Access.TextBoxClass)(object)mainReport.get_Section(5).Controls[0];
                        if (titleBox.Name == StringTable.Decode(117154))
                        {
                            if (titleBox.Left == 0 && titleBox.Top == 0)
                            {
                                if (Math.Abs(titleBox.Width - 8640) < 50)
                                {
                                    if (titleBox.FontSize == 26)
                                    {
                                        // For this version, the title height must be within 50 of
                                        // 1440; for integers, that means 1391 to 1489.
                                        if (Math.Abs(titleBox.Height - 1440) < 50)
                                        {
                                            titleBalance++;
                                            matches++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The same rule as before: only a correct title box with no repeated title or
                    // key-field text in the detail section gives exactly 1.
                    if (titleBalance == 1)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                    }
                    if (matches >= 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                    }
                    try
                    {
                        if (mainReport.Picture == StringTable.Decode(115618))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
            }

            // Access is shut down and its process ended before the registry is read. The final
            // refresh, pause and forced close follow whether or not Quit succeeded.
            try
            {
                AccessApp.Quit(Access.AcQuitOption.acQuitSaveNone);
            }
            catch
            {
            }
            MemoryCleaner.Refresh();
            MaintenanceRunner.Wait(1500);
            MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            try
            {
                // This uses the three-argument ReadValue, whose result is compared with an
                // integer, unlike the four-argument string read used for the folder. A stored
                // value of 10 earns finding 2.
                if (RegistryHelper.ReadValue(StringTable.Decode(134229), StringTable.Decode(114228), StateHolder.UseSecureMode) == 10)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
                }
            }
            catch
            {
            }
            try
            {
                // A value of 0 earns finding 3, and then 1 is written back to the same value. A
                // later run reads 1 and does not award finding 3 again unless the value is reset.
                if (RegistryHelper.ReadValue(StringTable.Decode(134229), StringTable.Decode(116823), StateHolder.UseSecureMode) == 0)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                    try
                    {
                        RegistryHelper.WriteValue(StringTable.Decode(134229), StringTable.Decode(116823), 1, StateHolder.UseSecureMode);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            // Finding 1 summarises the run: it is recorded whenever at least one check passed,
            // including the file and registry checks.
            if (score > 0)
            {
                Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
            }
            // When Report returns true, the result becomes the score stored in
            // DynamicBinder.Entries at StateHolder.ResultIndex. The method returns at once and the
            // print call below is skipped.
            if (ResultReporter.Report(taskIndex, score, score.ToString()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return score;
            }
            // Runs only when the finding 27 printout check did not pass, including when it was
            // never reached because the version matched neither value. The two MissingArgs values
            // are copied into locals because PrintDocument takes them by reference.
            if (!printVerified)
            {
                object firstArgument = MissingArgs.First;
                object secondArgument = MissingArgs.Second;
                MaintenanceRunner.PrintDocument(ref firstArgument, ref secondArgument, "", 0, false, false);
            }
            // Here the result is the local count of passed checks, which ranges from 0 upward by
            // one per recorded finding other than finding 1.
            return score;
        }
    }
}
