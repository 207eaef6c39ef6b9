/*
 * Scores an Access database by opening it through Access automation and counting how many expected
 * table, form, control and query properties it has. UpgradeDatabase picks the file from
 * StateHolder.AccessVersion and StateHolder.DatabasePath, probes it over ADODB, then opens it in
 * the shared DynamicCallSites3.Application2 instance. Two branches, one per AccessVersion value,
 * run the same checks with different decoded names: table definitions, three forms in design view,
 * a chain of recordsets, and finally a restarted Access instance that builds a new database from a
 * template and runs one query. Each passed check adds one to score and records a numbered finding.
 */
namespace Validation
{
    using Microsoft.Office.Interop.Access;
    using Microsoft.Office.Interop.Access.Dao;
    using System;
    using System.Collections;
    using System.IO;

    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns the total score for the entry identified by index, which is also passed with
        /// every finding recorded. Nearly every check sits in its own try block with an empty
        /// catch, so a missing object or a property read that throws only forfeits that check and
        /// any later ones inside the same block. The order matters: the database must be open in
        /// Application2 before the table and form checks, and the Access restart near the end makes
        /// every form reference obtained earlier unusable.
        /// </summary>
        public static int UpgradeDatabase(int index)
        {
            // count is reused by several unrelated tallies: tab-order matches on the second form,
            // bound sources on the third form, the recordset loop counter and the parsed query
            // result. Each use resets it first.
            int count = 0;
            // formatCount tallies formatting matches and is reset before each form's control scan,
            // so a tally never leaks from one form into the next.
            int formatCount = 0;
            // fieldCount tallies table and bound-field matches. The second form's tally builds on
            // the value left by the first form block, so the reset inside that block decides where
            // it starts.
            int fieldCount = 0;
            // score is the running result: every passed check adds exactly one, and the
            // linked-table test can add two at once, for findings 4 and 5.
            int score = 0;
            // databaseFile stays empty when AccessVersion matches neither decoded value, and in
            // that case neither check branch below runs either.
            string databaseFile = "";
            // The same two decoded values select the check branch after the database is open, so
            // the file chosen here and the later branch follow the same comparison.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                // The file name is a decoded suffix joined to DatabasePath by plain concatenation;
                // no separator is inserted.
                databaseFile = StateHolder.DatabasePath + StringTable.Decode(133197);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                databaseFile = StateHolder.DatabasePath + StringTable.Decode(133268);
            }
            // The ADODB connection is only a probe: it is opened and closed at once, and whether
            // that succeeds decides how Access opens the file.
            ADODB.Connection connection = new ADODB.ConnectionClass();
            // CloseProcess is called with the same decoded name before the probe and again after a
            // successful probe, so it runs around the step that touches the file.
            bool closedBefore = MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
            try
            {
                // The connection string is a decoded prefix, the database path and a decoded
                // suffix joined without separators.
                connection.ConnectionString = StringTable.Decode(118748) + databaseFile + StringTable.Decode(133335);
                // Empty user id and password with options -1 (adOptionUnspecified) leave
                // everything to the connection string; any failure jumps to the catch and its
                // fallback open.
                connection.Open("", "", "", -1);
                connection.Close();
                bool closedAfter = MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
                try
                {
                    // Errors from StartApplication are swallowed. If it leaves Application2
                    // unusable, the OpenCurrentDatabase call that follows throws, control moves to
                    // the outer catch, and the fallback starts Access again.
                    Validation.DynamicCallSites3.StartApplication();
                }
                catch { }
                // Opens the file non-exclusively with no password. Only this path records finding
                // 2 and sets score to 1, which later makes finding 1 certain.
                Validation.DynamicCallSites3.Application2.OpenCurrentDatabase(databaseFile, false, "");
                score++;
                Diagnostics2.FindingRecorder.Record(index, 2, true);
            }
            catch
            {
                try
                {
                    Validation.DynamicCallSites3.StartApplication();
                }
                catch { }
                // Fallback when the probe or the first open failed: the file is opened exclusively
                // with a decoded password. This call has no try of its own, so an exception here
                // leaves UpgradeDatabase before any check runs or any result is reported.
                Validation.DynamicCallSites3.Application2.OpenCurrentDatabase(databaseFile, true, StringTable.Decode(115618));
            }
            // Refresh and a Wait of 0x5dc (1500) run between opening the file and reading its
            // objects. Every check below reads the database through Application2.
            MemoryCleaner.Refresh();
            MaintenanceRunner.Wait(0x5dc);
            // These three locals are shared by every enumeration below. Each loop reassigns
            // enumerator and disposes it in a finally when it implements IDisposable, the same
            // pattern foreach uses, because a COM collection's enumerator need not implement that
            // interface.
            IEnumerator enumerator;
            TableDef tableDef;
            IDisposable disposable;
            // First version branch. The second branch repeats this sequence with its own decoded
            // names and records the same finding numbers.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                try
                {
                    fieldCount = 0;
                    // Workspaces[0].Databases[0] is the database currently open in the Access
                    // instance, so the scan sees the file opened above.
                    enumerator = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            tableDef = (TableDef)enumerator.Current;
                            // For the table with this decoded name, fieldCount becomes 1 when its
                            // Connect string contains the decoded marker, which also earns
                            // findings 4 and 5, when Connect is empty, or when reading Connect
                            // throws. A non-empty Connect without the marker leaves fieldCount at
                            // 0.
                            if (tableDef.Name == StringTable.Decode(38254))
                            {
                                try
                                {
                                    if (tableDef.Connect.Contains(StringTable.Decode(133376)))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 4, true);
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 5, true);
                                        fieldCount++;
                                    }
                                    else if (tableDef.Connect == "")
                                    {
                                        fieldCount++;
                                    }
                                }
                                catch
                                {
                                    fieldCount++;
                                }
                            }
                            // The second table must have the decoded field with a DefaultValue
                            // whose text equals the decoded value. A missing field throws, and the
                            // empty catch forfeits finding 6. The same field name reappears later
                            // as one of the bound text box sources.
                            if (tableDef.Name == StringTable.Decode(38365))
                            {
                                try
                                {
                                    if (tableDef.Fields[StringTable.Decode(115991)].DefaultValue.ToString() == StringTable.Decode(133425))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 6, true);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when MoveNext or a cast throws, so the enumerator is released
                        // before the catch below handles the error.
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // fieldCount is still 0 when no table has the first decoded name, or when its
                    // Connect is non-empty without the marker, and either case earns finding 4
                    // here. When the marker matched, finding 4 was already recorded in the loop
                    // and fieldCount is 1, so it is not recorded twice.
                    if (fieldCount == 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 4, true);
                    }
                }
                catch { }
                try
                {
                    // Design view exposes design-time properties such as ControlSource, RowSource
                    // and FormatConditions. This form shares the decoded name of the first table,
                    // and its RecordSource must equal that same name to earn finding 15.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(38254), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form firstForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(38254)];
                    try
                    {
                        // Section 1 is the form header (acHeader). Finding 3 needs exactly 0x11
                        // (17) controls there, no more and no fewer.
                        if (firstForm.get_Section(1).Controls.Count == 0x11)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 3, true);
                        }
                    }
                    catch { }
                    try
                    {
                        if (firstForm.RecordSource.ToString() == StringTable.Decode(38254))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 15, true);
                        }
                    }
                    catch { }
                    // Both tallies restart for this form. Resetting fieldCount here also fixes the
                    // starting value that the second form's field tally builds on.
                    formatCount = 0;
                    fieldCount = 0;
                    // Section 0 is the detail section. Each control is cast to several control
                    // classes in separate try blocks. A cast to the wrong class throws
                    // InvalidCastException and skips only that test, so one control is tried both
                    // as a combo box and as a text box.
                    enumerator = firstForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                Microsoft.Office.Interop.Access.ComboBoxClass comboBox = (Microsoft.Office.Interop.Access.ComboBoxClass)control;
                                // Finding 0x11 needs one combo box whose Name and ControlSource
                                // both equal the same decoded value, with the decoded RowSource,
                                // BoundColumn 1, ColumnCount 2 and the decoded RowSourceType. The
                                // nested ifs stop at the first property that differs.
                                if (comboBox.Name == StringTable.Decode(118210))
                                {
                                    if (comboBox.ControlSource == StringTable.Decode(118210))
                                    {
                                        if (comboBox.RowSource == StringTable.Decode(133442))
                                        {
                                            if (comboBox.BoundColumn == 1)
                                            {
                                                if (comboBox.ColumnCount == 2)
                                                {
                                                    // The RowSourceType value is the same decoded
                                                    // constant in both branches, while the names and
                                                    // RowSource differ.
                                                    if (comboBox.RowSourceType == StringTable.Decode(96999))
                                                    {
                                                        score++;
                                                        Diagnostics2.FindingRecorder.Record(index, 0x11, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                            try
                            {
                                // Three decoded control sources each add one to formatCount, and
                                // the third adds another when its Format equals the decoded
                                // format. A form with all three and that format gives 1 + 1 + 2 =
                                // 4.
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                if (textBox.ControlSource == StringTable.Decode(118234))
                                {
                                    formatCount++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118313))
                                {
                                    formatCount++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118375))
                                {
                                    formatCount++;
                                    if (textBox.Format == StringTable.Decode(133565))
                                    {
                                        formatCount++;
                                    }
                                }
                                // A text box gets in when either its Name or its ControlSource
                                // matches. The name alone earns 0x12. The control source, compared
                                // case-insensitively, with the decoded format and 2 decimal places
                                // earns 0x13. The conditional-format test runs for any text box
                                // that got in.
                                if (textBox.Name == StringTable.Decode(133574) || textBox.ControlSource == StringTable.Decode(133585))
                                {
                                    if (textBox.Name == StringTable.Decode(133574))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 0x12, true);
                                    }
                                    if (textBox.ControlSource.ToLower() == StringTable.Decode(133585).ToLower())
                                    {
                                        if (textBox.Format == StringTable.Decode(133565))
                                        {
                                            if (textBox.DecimalPlaces == 2)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(index, 0x13, true);
                                            }
                                        }
                                    }
                                    // Finding 20 needs exactly one format condition, using
                                    // less-than-or-equal, with ForeColor 0x241CED and the decoded
                                    // Expression1. A second condition on the same control makes
                                    // Count 2 and fails it.
                                    if (textBox.FormatConditions.Count == 1)
                                    {
                                        if (textBox.FormatConditions[0].Operator == AcFormatConditionOperator.acLessThanOrEqual)
                                        {
                                            if (textBox.FormatConditions[0].ForeColor == 0x241CED)
                                            {
                                                if (textBox.FormatConditions[0].Expression1 == StringTable.Decode(16172))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 20, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    try
                    {
                        // Form-level properties are read after the control scan, each in its own
                        // try. This one needs DatasheetAlternateBackColor to be exactly 0xEFB700
                        // for finding 0x18.
                        if (firstForm.DatasheetAlternateBackColor == 0xEFB700)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 0x18, true);
                        }
                    }
                    catch { }
                    try
                    {
                        // Finding 0x19 needs SplitFormPrinting set to acDatasheetOnly.
                        if (firstForm.SplitFormPrinting == AcSplitFormPrinting.acDatasheetOnly)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 0x19, true);
                        }
                    }
                    catch { }
                    // Equality is required. A fourth text box bound to one of the three sources
                    // would push formatCount to 5 and lose finding 0x10, just as a missing source
                    // would leave it at 3.
                    if (formatCount == 4)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x10, true);
                    }
                }
                catch { }
                try
                {
                    // The first form is closed before the second opens. acSavePrompt is passed,
                    // and any error, including the form not being open, is ignored.
                    Validation.DynamicCallSites3.Application2.DoCmd.Close(AcObjectType.acForm, StringTable.Decode(38254), AcCloseSave.acSavePrompt);
                }
                catch { }
                try
                {
                    // The second form opens in design view under the second table's decoded name.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(38365), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form secondForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(38365)];
                    // Starts the second form's field tally one above its value after the first
                    // form, normally 0 + 1 = 1. The eight bound text boxes below then bring it to
                    // 1 + 8 = 9, the value finding 7 needs. If the first form block threw before
                    // its reset, the start is whatever the table scan left.
                    fieldCount++;
                    try
                    {
                        // formatCount restarts for this form and accumulates across both the
                        // header scan and the detail scan. The two scans together are compared
                        // with 0x11.
                        formatCount = 0;
                        // Header controls: an image whose Name contains the decoded text and whose
                        // Picture equals the decoded value earns finding 8. A label whose Caption
                        // equals the form's decoded name gets four independent checks.
                        enumerator = secondForm.get_Section(1).Controls.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                Control control = (Control)enumerator.Current;
                                try
                                {
                                    Microsoft.Office.Interop.Access.ImageClass image = (Microsoft.Office.Interop.Access.ImageClass)control;
                                    // Contains matches the decoded text anywhere in the image
                                    // name, so extra characters around it still pass. The Picture
                                    // comparison is exact.
                                    if (image.Name.Contains(StringTable.Decode(133614)))
                                    {
                                        if (image.Picture == StringTable.Decode(133631))
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(index, 8, true);
                                        }
                                    }
                                }
                                catch { }
                                try
                                {
                                    Microsoft.Office.Interop.Access.LabelClass label = (Microsoft.Office.Interop.Access.LabelClass)control;
                                    // The caption must equal the same decoded name used to open
                                    // this form. Each check on the label sits in its own try, so a
                                    // property that fails to read does not block the others.
                                    if (label.Caption == StringTable.Decode(38365))
                                    {
                                        try
                                        {
                                            // Finding 12 needs the label anchored right
                                            // horizontally and both vertically. The nested ifs
                                            // require both conditions.
                                            if (label.HorizontalAnchor == AcHorizontalAnchor.acHorizontalAnchorRight)
                                            {
                                                if (label.VerticalAnchor == AcVerticalAnchor.acVerticalAnchorBoth)
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 12, true);
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // All four margins must be exactly 90 for finding 13.
                                            if ((label.BottomMargin == 90) && (label.TopMargin == 90))
                                            {
                                                if ((label.LeftMargin == 90) && (label.RightMargin == 90))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 13, true);
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // A bold, italic caption label whose ForeColor is
                                            // either 0xFF or 0x241CED earns no finding of its own.
                                            // It adds one to formatCount, which counts toward
                                            // finding 14 below.
                                            if (label.FontBold >= 1)
                                            {
                                                if (label.FontItalic)
                                                {
                                                    if ((label.ForeColor == 0xFF) || (label.ForeColor == 0x241CED))
                                                    {
                                                        formatCount++;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // The header section's BackColor is read inside the
                                            // label loop, so finding 10 is only possible when the
                                            // caption label exists. It also needs the decoded font
                                            // name on that label.
                                            if (secondForm.get_Section(1).BackColor == 0xDBE3E5)
                                            {
                                                if (label.FontName == StringTable.Decode(116541))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 10, true);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                        }
                        finally
                        {
                            disposable = enumerator as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        // Section 4 is the page footer (acPageFooter). A text box there earns
                        // finding 0x17 when its ControlSource, with every occurrence of one
                        // decoded substring removed, equals the decoded expression. Because of the
                        // removal, those characters can appear anywhere in the source without
                        // changing the result.
                        enumerator = secondForm.get_Section(4).Controls.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                Control control = (Control)enumerator.Current;
                                try
                                {
                                    // Controls that are not text boxes fail the cast and are
                                    // skipped by the empty catch.
                                    if (((Microsoft.Office.Interop.Access.TextBoxClass)control).ControlSource.Replace(StringTable.Decode(20656), "") == StringTable.Decode(133648))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 0x17, true);
                                    }
                                }
                                catch { }
                            }
                        }
                        finally
                        {
                            disposable = enumerator as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    catch { }
                    // count restarts to tally tab-order matches in the detail section.
                    count = 0;
                    enumerator = secondForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                // The subform cast comes first. A control that is not a subform
                                // skips straight to the label and text box tests.
                                Microsoft.Office.Interop.Access.SubFormClass subForm = (Microsoft.Office.Interop.Access.SubFormClass)control;
                                try
                                {
                                    // Finding 0x15 needs a subform named after the first form,
                                    // with that form as SourceObject and with the decoded child
                                    // and master link fields. The master field is the same decoded
                                    // name as one of the bound text boxes counted below.
                                    if (subForm.Name == StringTable.Decode(38254))
                                    {
                                        if (subForm.SourceObject == StringTable.Decode(38254))
                                        {
                                            if (subForm.LinkChildFields == StringTable.Decode(118178))
                                            {
                                                if (subForm.LinkMasterFields == StringTable.Decode(117044))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 0x15, true);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                                try
                                {
                                    if (subForm.Name == StringTable.Decode(38254))
                                    {
                                        // DefaultView 2 is Datasheet. subForm.Form reaches the
                                        // embedded form, and if reading it throws, only finding
                                        // 0x16 is lost.
                                        if (subForm.Form.DefaultView == 2)
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(index, 0x16, true);
                                        }
                                    }
                                }
                                catch { }
                            }
                            catch { }
                            try
                            {
                                Microsoft.Office.Interop.Access.LabelClass label = (Microsoft.Office.Interop.Access.LabelClass)control;
                                // Detail labels and text boxes each add one to formatCount when
                                // they use the decoded font at size 12.
                                if (label.FontName == StringTable.Decode(133709))
                                {
                                    if (label.FontSize == 12)
                                    {
                                        formatCount++;
                                    }
                                }
                            }
                            catch { }
                            try
                            {
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                if (textBox.FontName == StringTable.Decode(133709))
                                {
                                    if (textBox.FontSize == 12)
                                    {
                                        formatCount++;
                                    }
                                }
                                // Each of eight decoded control sources adds one to fieldCount
                                // when present, and one to count when its TabIndex is the expected
                                // position. The positions 0 to 7 are each used once, so a fully
                                // correct tab order gives count 8.
                                if (textBox.ControlSource == StringTable.Decode(117044))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 7)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(117071))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 2)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(117127))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 0)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115917))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 1)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115936))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 3)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115945))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 4)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115972))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 5)
                                    {
                                        count++;
                                    }
                                }
                                // This source is the same decoded field whose DefaultValue the
                                // table scan checked.
                                if (textBox.ControlSource == StringTable.Decode(115991))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 6)
                                    {
                                        count++;
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    try
                    {
                        // Finding 9 compares the second form's own Picture property with a decoded
                        // value, which differs from the value the header image is compared with.
                        if (secondForm.Picture == StringTable.Decode(133720))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 9, true);
                        }
                    }
                    catch { }
                    // Worked example: the caption label adds 1 and sixteen detail controls in the
                    // decoded font at size 12 add 16, giving 0x11 (17). Any other split between
                    // header and detail that sums to 17 passes too.
                    if (formatCount == 0x11)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 14, true);
                    }
                    // The eight bound sources found once each, on top of the starting 1, give 9. A
                    // duplicated source would reach 10 and fail.
                    if (fieldCount == 9)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 7, true);
                    }
                    // Only exactly 8 passes. A duplicated source with a correct tab index would
                    // also add to count and push it past 8.
                    if (count == 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 11, true);
                    }
                }
                catch { }
                try
                {
                    // The third form opens in design view under its own decoded name. This form is
                    // not closed before Access quits later.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(37899), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form thirdForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(37899)];
                    count = 0;
                    // Detail section scan: seven decoded text box sources and one toggle button
                    // source each add one to count.
                    enumerator = thirdForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                if (textBox.ControlSource == StringTable.Decode(48207))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118606))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(37127))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(133729))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(37942))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(133758))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(48222))
                                {
                                    count++;
                                }
                            }
                            catch { }
                            try
                            {
                                // A toggle button bound to the decoded source also earns finding
                                // 0x1b by itself, besides counting toward the total.
                                if (((Microsoft.Office.Interop.Access.ToggleButtonClass)control).ControlSource == StringTable.Decode(133791))
                                {
                                    count++;
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(index, 0x1b, true);
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // Worked example: seven matched text boxes plus the toggle button give 7 + 1 =
                    // 8 for finding 0x1a. Without the toggle the count is 7 and the finding is
                    // lost.
                    if (count == 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x1a, true);
                    }
                }
                catch { }
                try
                {
                    // Finding 1 depends on the findings before it. A successful first open already
                    // set score to 1, so that path always reaches it, while after the fallback
                    // open it needs at least one passed check.
                    if (score > 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 1, true);
                    }
                }
                catch { }
                try
                {
                    // Opens a recordset from a decoded source, then a second one by appending the
                    // first row's decoded field value to a decoded query prefix. If the first
                    // recordset has no current row, the field read throws and the catch forfeits
                    // finding 0x1c.
                    Recordset recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(133810), Type.Missing, Type.Missing, Type.Missing);
                    recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(133948) + recordset.Fields[StringTable.Decode(26957)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                    recordset.MoveLast();
                    recordset.MoveFirst();
                    count = 0;
                    // The loop stops after RecordCount rows. Moving to the last row first makes
                    // DAO report the full row count before the loop starts.
                    while (count < recordset.RecordCount)
                    {
                        // When the current row's decoded field equals the decoded value, a third
                        // recordset is opened, keyed by that row's value. Its first two rows are
                        // each looked up through another decoded prefix, and both lookups must
                        // return the second or the third form's decoded name for finding 0x1c,
                        // after which the loop stops.
                        if (recordset.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(134125))
                        {
                            recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(114703) + recordset.Fields[StringTable.Decode(26957)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                            recordset.MoveFirst();
                            // related is keyed by the current row's decoded field value, and its
                            // first row's name field is the value compared.
                            Recordset related = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(134156) + recordset.Fields[StringTable.Decode(114812)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                            if ((related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(38365)) || (related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(37899)))
                            {
                                // Moves to the second row of the keyed recordset. If there is
                                // none, the next field read throws and the catch ends the search
                                // without the finding.
                                recordset.MoveNext();
                                related = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(134156) + recordset.Fields[StringTable.Decode(114812)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                                if ((related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(38365)) || (related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(37899)))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(index, 0x1c, true);
                                    break;
                                }
                            }
                        }
                        count++;
                    }
                }
                catch { }
                try
                {
                    count = 0;
                    // Reads StateHolder.TempPath through RegistryHelper with decoded key and value
                    // names. This shared path locates the template file that is used and then
                    // deleted below.
                    StateHolder.TempPath = RegistryHelper.ReadValue(StringTable.Decode(134229), StringTable.Decode(115696), false, StateHolder.UseSecureMode);
                    // Quits Access without saving, which discards the design-view forms still
                    // open. It then clears Application2 and restarts it, so the next step runs in
                    // a new instance and earlier form objects are no longer usable.
                    Validation.DynamicCallSites3.Application2.Quit(AcQuitOption.acQuitSaveNone);
                    Validation.DynamicCallSites3.Application2 = null;
                    Validation.DynamicCallSites3.StartApplication();
                    // Creates a new database in Access 2007 format under DatabasePath with a
                    // decoded name, using the file at TempPath plus a decoded name as its
                    // template, with an empty site address and list id.
                    Validation.DynamicCallSites3.Application2.NewCurrentDatabase(StateHolder.DatabasePath + StringTable.Decode(115743), AcNewDatabaseFormat.acNewDatabaseFormatAccess2007, StateHolder.TempPath + StringTable.Decode(134359), "", "");
                    // CurrentProject.AccessConnection is an ADO connection to the database just
                    // created, so the query runs against it and not against the file checked
                    // earlier.
                    ADODB.Connection accessConnection = Validation.DynamicCallSites3.Application2.CurrentProject.AccessConnection;
                    ADODB.Recordset result = null;
                    object affected = null;
                    try
                    {
                        // If Execute throws, result stays null, and the field read below then
                        // throws into the enclosing catch. That forfeits finding 0x1d and skips
                        // the template deletion.
                        result = accessConnection.Execute(StringTable.Decode(133035), out affected, -1);
                    }
                    catch { }
                    // MaintenanceRunner.ToInt parses the decoded field of the first result row.
                    // Finding 0x1d needs that value to be exactly 0.
                    count = MaintenanceRunner.ToInt(result.Fields[StringTable.Decode(114482)].Value.ToString());
                    if (count == 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x1d, true);
                        result = null;
                        accessConnection.Close();
                        accessConnection = null;
                    }
                    // Runs whether or not the branch above already closed the connection. When it
                    // did, accessConnection is null, the Close call throws, and the empty catch
                    // absorbs it.
                    try
                    {
                        result = null;
                        accessConnection.Close();
                        accessConnection = null;
                    }
                    catch { }
                    try
                    {
                        // Deletes the template file named by TempPath and the decoded suffix once
                        // the new database exists. Errors are ignored.
                        if (File.Exists(StateHolder.TempPath + StringTable.Decode(134359)))
                        {
                            File.Delete(StateHolder.TempPath + StringTable.Decode(134359));
                        }
                    }
                    catch { }
                }
                catch { }
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                try
                {
                    fieldCount = 0;
                    // Scans the table definitions of the database open in Application2, as in the
                    // first branch.
                    enumerator = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            TableDef table = (TableDef)enumerator.Current;
                            // The same linked-or-local decision applies with this branch's table
                            // name and Connect marker. A non-empty Connect without the marker
                            // leaves fieldCount at 0 and earns finding 4 after the loop.
                            if (table.Name == StringTable.Decode(38243))
                            {
                                try
                                {
                                    if (table.Connect.Contains(StringTable.Decode(134404)))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 4, true);
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 5, true);
                                        fieldCount++;
                                    }
                                    else if (table.Connect == "")
                                    {
                                        fieldCount++;
                                    }
                                }
                                catch
                                {
                                    fieldCount++;
                                }
                            }
                            if (table.Name == StringTable.Decode(38319))
                            {
                                try
                                {
                                    // The decoded field name matches the one in the first branch,
                                    // but the expected DefaultValue text is this branch's own
                                    // decoded value.
                                    if (table.Fields[StringTable.Decode(115991)].DefaultValue.ToString() == StringTable.Decode(134441))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 6, true);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // As before, finding 4 is recorded here only when the loop left fieldCount at
                    // 0.
                    if (fieldCount == 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 4, true);
                    }
                }
                catch { }
                try
                {
                    // This branch's first form shares the decoded name of its first table, and its
                    // RecordSource is compared with that same name.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(38243), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form firstForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(38243)];
                    try
                    {
                        // Header control count must again be exactly 0x11 (17).
                        if (firstForm.get_Section(1).Controls.Count == 0x11)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 3, true);
                        }
                    }
                    catch { }
                    try
                    {
                        if (firstForm.RecordSource.ToString() == StringTable.Decode(38243))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 15, true);
                        }
                    }
                    catch { }
                    formatCount = 0;
                    fieldCount = 0;
                    // Detail scan with this branch's combo box name and row source. The
                    // format-counting sources differ, while the decoded format is shared with the
                    // first branch.
                    enumerator = firstForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                Microsoft.Office.Interop.Access.ComboBoxClass comboBox = (Microsoft.Office.Interop.Access.ComboBoxClass)control;
                                if (comboBox.Name == StringTable.Decode(118223))
                                {
                                    if (comboBox.ControlSource == StringTable.Decode(118223))
                                    {
                                        if (comboBox.RowSource == StringTable.Decode(134458))
                                        {
                                            if (comboBox.BoundColumn == 1)
                                            {
                                                if (comboBox.ColumnCount == 2)
                                                {
                                                    if (comboBox.RowSourceType == StringTable.Decode(96999))
                                                    {
                                                        score++;
                                                        Diagnostics2.FindingRecorder.Record(index, 0x11, true);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                            try
                            {
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                // Worked example as before: two plain matches and a third with the
                                // decoded format give 1 + 1 + 2 = 4.
                                if (textBox.ControlSource == StringTable.Decode(118296))
                                {
                                    formatCount++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118354))
                                {
                                    formatCount++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118388))
                                {
                                    formatCount++;
                                    if (textBox.Format == StringTable.Decode(133565))
                                    {
                                        formatCount++;
                                    }
                                }
                                // Same entry rule as the first branch: a matching Name or
                                // ControlSource gets the text box into the checks for 0x12, 0x13
                                // and 20.
                                if (textBox.Name == StringTable.Decode(134573) || textBox.ControlSource == StringTable.Decode(134598))
                                {
                                    if (textBox.Name == StringTable.Decode(134573))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 0x12, true);
                                    }
                                    if (textBox.ControlSource.ToLower() == StringTable.Decode(134598).ToLower())
                                    {
                                        if (textBox.Format == StringTable.Decode(133565))
                                        {
                                            if (textBox.DecimalPlaces == 2)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(index, 0x13, true);
                                            }
                                        }
                                    }
                                    // The condition expression and colour are the same decoded
                                    // value and number used in the first branch.
                                    if (textBox.FormatConditions.Count == 1)
                                    {
                                        if (textBox.FormatConditions[0].Operator == AcFormatConditionOperator.acLessThanOrEqual)
                                        {
                                            if (textBox.FormatConditions[0].ForeColor == 0x241CED)
                                            {
                                                if (textBox.FormatConditions[0].Expression1 == StringTable.Decode(16172))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 20, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    try
                    {
                        // The form-level colour and split-form printing checks use the same values
                        // as the first branch.
                        if (firstForm.DatasheetAlternateBackColor == 0xEFB700)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 0x18, true);
                        }
                    }
                    catch { }
                    try
                    {
                        if (firstForm.SplitFormPrinting == AcSplitFormPrinting.acDatasheetOnly)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 0x19, true);
                        }
                    }
                    catch { }
                    // Exactly 4 is required here too.
                    if (formatCount == 4)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x10, true);
                    }
                }
                catch { }
                try
                {
                    // Closes this branch's first form before its second opens, ignoring any error.
                    Validation.DynamicCallSites3.Application2.DoCmd.Close(AcObjectType.acForm, StringTable.Decode(38243), AcCloseSave.acSavePrompt);
                }
                catch { }
                try
                {
                    // This branch's second form opens in design view under its second table's
                    // name.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(38319), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form secondForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(38319)];
                    // Normally raises fieldCount from 0 to 1, so the eight bound sources below
                    // give 9.
                    fieldCount++;
                    try
                    {
                        formatCount = 0;
                        // Header scan for the image, the caption label and the section colour,
                        // with the decoded names of this branch.
                        enumerator = secondForm.get_Section(1).Controls.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                Control control = (Control)enumerator.Current;
                                try
                                {
                                    Microsoft.Office.Interop.Access.ImageClass image = (Microsoft.Office.Interop.Access.ImageClass)control;
                                    if (image.Name.Contains(StringTable.Decode(134627)))
                                    {
                                        if (image.Picture == StringTable.Decode(133631))
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(index, 8, true);
                                        }
                                    }
                                }
                                catch { }
                                try
                                {
                                    Microsoft.Office.Interop.Access.LabelClass label = (Microsoft.Office.Interop.Access.LabelClass)control;
                                    // The caption must equal this branch's second form name.
                                    if (label.Caption == StringTable.Decode(38319))
                                    {
                                        try
                                        {
                                            // Both anchors are tested in one condition here, which
                                            // has the same effect as the nested test in the first
                                            // branch.
                                            if ((label.HorizontalAnchor == AcHorizontalAnchor.acHorizontalAnchorRight) && (label.VerticalAnchor == AcVerticalAnchor.acVerticalAnchorBoth))
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(index, 12, true);
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            if ((label.BottomMargin == 90) && (label.TopMargin == 90))
                                            {
                                                if ((label.LeftMargin == 90) && (label.RightMargin == 90))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 13, true);
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // Contributes at most one to formatCount per matching
                                            // caption label, toward the 0x11 total.
                                            if (label.FontBold >= 1)
                                            {
                                                if (label.FontItalic)
                                                {
                                                    if ((label.ForeColor == 0xFF) || (label.ForeColor == 0x241CED))
                                                    {
                                                        formatCount++;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                        try
                                        {
                                            // As in the first branch, finding 10 needs both the
                                            // header BackColor 0xDBE3E5 and the decoded font name
                                            // on the caption label.
                                            if (secondForm.get_Section(1).BackColor == 0xDBE3E5)
                                            {
                                                if (label.FontName == StringTable.Decode(116541))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 10, true);
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                catch { }
                            }
                        }
                        finally
                        {
                            disposable = enumerator as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    catch { }
                    try
                    {
                        // Page footer check with the same removed substring and this branch's
                        // decoded expression.
                        enumerator = secondForm.get_Section(4).Controls.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                Control control = (Control)enumerator.Current;
                                try
                                {
                                    // Text boxes only; other control types fail the cast and are
                                    // skipped.
                                    if (((Microsoft.Office.Interop.Access.TextBoxClass)control).ControlSource.Replace(StringTable.Decode(20656), "") == StringTable.Decode(134636))
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(index, 0x17, true);
                                    }
                                }
                                catch { }
                            }
                        }
                        finally
                        {
                            disposable = enumerator as IDisposable;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    catch { }
                    count = 0;
                    // count restarts for the tab-order tally in this form's detail section.
                    enumerator = secondForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                Microsoft.Office.Interop.Access.SubFormClass subForm = (Microsoft.Office.Interop.Access.SubFormClass)control;
                                try
                                {
                                    // The subform must carry this branch's first form name, both
                                    // as Name and as SourceObject.
                                    if (subForm.Name == StringTable.Decode(38243))
                                    {
                                        if (subForm.SourceObject == StringTable.Decode(38243))
                                        {
                                            // The master link field is the same decoded name as
                                            // the first bound source tallied below.
                                            if (subForm.LinkChildFields == StringTable.Decode(118193))
                                            {
                                                if (subForm.LinkMasterFields == StringTable.Decode(73295))
                                                {
                                                    score++;
                                                    Diagnostics2.FindingRecorder.Record(index, 0x15, true);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch { }
                                try
                                {
                                    if (subForm.Name == StringTable.Decode(38243))
                                    {
                                        // DefaultView 2 (Datasheet) on the embedded form earns
                                        // finding 0x16.
                                        if (subForm.Form.DefaultView == 2)
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(index, 0x16, true);
                                        }
                                    }
                                }
                                catch { }
                            }
                            catch { }
                            try
                            {
                                Microsoft.Office.Interop.Access.LabelClass label = (Microsoft.Office.Interop.Access.LabelClass)control;
                                // Same font rule as the first branch: the decoded font at size 12
                                // adds one per label or text box.
                                if (label.FontName == StringTable.Decode(133709))
                                {
                                    if (label.FontSize == 12)
                                    {
                                        formatCount++;
                                    }
                                }
                            }
                            catch { }
                            try
                            {
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                if (textBox.FontName == StringTable.Decode(133709))
                                {
                                    if (textBox.FontSize == 12)
                                    {
                                        formatCount++;
                                    }
                                }
                                // The first source is the same decoded name that the subform's
                                // LinkMasterFields must match. Its expected TabIndex is 7, as in
                                // the first branch.
                                if (textBox.ControlSource == StringTable.Decode(73295))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 7)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(117116))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 2)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(117154))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 0)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(116094))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 1)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(116109))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 3)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115945))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 4)
                                    {
                                        count++;
                                    }
                                }
                                if (textBox.ControlSource == StringTable.Decode(115972))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 5)
                                    {
                                        count++;
                                    }
                                }
                                // The last source is the same field whose DefaultValue the table
                                // scan checked.
                                if (textBox.ControlSource == StringTable.Decode(115991))
                                {
                                    fieldCount++;
                                    if (textBox.TabIndex == 6)
                                    {
                                        count++;
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    try
                    {
                        // The form Picture is compared with the same decoded value as in the first
                        // branch.
                        if (secondForm.Picture == StringTable.Decode(133720))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(index, 9, true);
                        }
                    }
                    catch { }
                    // Header and detail formatting matches together must total exactly 0x11 (17).
                    if (formatCount == 0x11)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 14, true);
                    }
                    // 1 plus eight bound sources gives 9.
                    if (fieldCount == 9)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 7, true);
                    }
                    // Eight correct tab positions give 8.
                    if (count == 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 11, true);
                    }
                }
                catch { }
                try
                {
                    // This branch's third form opens in design view. Seven text box sources and
                    // one toggle source are counted in its detail section.
                    Validation.DynamicCallSites3.Application2.DoCmd.OpenForm(StringTable.Decode(37875), AcFormView.acDesign, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    Microsoft.Office.Interop.Access.Form thirdForm = Validation.DynamicCallSites3.Application2.Forms[StringTable.Decode(37875)];
                    count = 0;
                    // count restarts before the third form's detail scan.
                    enumerator = thirdForm.get_Section(0).Controls.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            Control control = (Control)enumerator.Current;
                            try
                            {
                                Microsoft.Office.Interop.Access.TextBoxClass textBox = (Microsoft.Office.Interop.Access.TextBoxClass)control;
                                if (textBox.ControlSource == StringTable.Decode(118449))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(118677))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(134691))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(134714))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(71364))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(134737))
                                {
                                    count++;
                                }
                                if (textBox.ControlSource == StringTable.Decode(48196))
                                {
                                    count++;
                                }
                            }
                            catch { }
                            try
                            {
                                // The toggle source earns 0x1b and adds to the total for 0x1a.
                                if (((Microsoft.Office.Interop.Access.ToggleButtonClass)control).ControlSource == StringTable.Decode(134752))
                                {
                                    count++;
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(index, 0x1b, true);
                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                    // 7 text boxes + 1 toggle = 8 earns finding 0x1a.
                    if (count == 8)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x1a, true);
                    }
                }
                catch { }
                try
                {
                    // Same rule as the first branch: score already above 0 earns finding 1.
                    if (score > 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 1, true);
                    }
                }
                catch { }
                try
                {
                    // Same recordset chain as the first branch, with this branch's decoded query
                    // prefix, matching value and form names.
                    Recordset recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(133810), Type.Missing, Type.Missing, Type.Missing);
                    recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(134771) + recordset.Fields[StringTable.Decode(26957)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                    recordset.MoveFirst();
                    count = 0;
                    while (count < recordset.RecordCount)
                    {
                        // Only a row whose decoded field equals this branch's decoded value starts
                        // the lookup of the two keyed rows.
                        if (recordset.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(134931))
                        {
                            recordset = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(114703) + recordset.Fields[StringTable.Decode(26957)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                            recordset.MoveFirst();
                            Recordset related = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(134156) + recordset.Fields[StringTable.Decode(114812)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                            // Each of the two looked-up names must be this branch's second or
                            // third form name.
                            if ((related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(38319)) || (related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(37875)))
                            {
                                recordset.MoveNext();
                                related = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].OpenRecordset(StringTable.Decode(134156) + recordset.Fields[StringTable.Decode(114812)].Value.ToString(), Type.Missing, Type.Missing, Type.Missing);
                                if ((related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(38319)) || (related.Fields[StringTable.Decode(134116)].Value.ToString() == StringTable.Decode(37875)))
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(index, 0x1c, true);
                                    break;
                                }
                            }
                        }
                        count++;
                    }
                }
                catch { }
                try
                {
                    count = 0;
                    // Reads the same registry value into StateHolder.TempPath as the first branch.
                    StateHolder.TempPath = RegistryHelper.ReadValue(StringTable.Decode(134229), StringTable.Decode(115696), false, StateHolder.UseSecureMode);
                    // Quits without saving, then restarts Access for the new-database step. Forms
                    // opened above are discarded.
                    Validation.DynamicCallSites3.Application2.Quit(AcQuitOption.acQuitSaveNone);
                    Validation.DynamicCallSites3.Application2 = null;
                    Validation.DynamicCallSites3.StartApplication();
                    // Creates the new database from the same template path and name as the first
                    // branch.
                    Validation.DynamicCallSites3.Application2.NewCurrentDatabase(StateHolder.DatabasePath + StringTable.Decode(115743), AcNewDatabaseFormat.acNewDatabaseFormatAccess2007, StateHolder.TempPath + StringTable.Decode(134359), "", "");
                    ADODB.Connection accessConnection = Validation.DynamicCallSites3.Application2.CurrentProject.AccessConnection;
                    ADODB.Recordset result = null;
                    object affected = null;
                    try
                    {
                        // Runs this branch's own decoded query. A throw leaves result null, and
                        // the field read after it then ends the step in the outer catch.
                        result = accessConnection.Execute(StringTable.Decode(133114), out affected, -1);
                    }
                    catch { }
                    // The parsed field must be exactly 0 for finding 0x1d.
                    count = MaintenanceRunner.ToInt(result.Fields[StringTable.Decode(114482)].Value.ToString());
                    if (count == 0)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(index, 0x1d, true);
                        result = null;
                        accessConnection.Close();
                        accessConnection = null;
                    }
                    // As before, the connection may already be closed and null here, and the empty
                    // catch absorbs the resulting error.
                    try
                    {
                        result = null;
                        accessConnection.Close();
                        accessConnection = null;
                    }
                    catch { }
                    try
                    {
                        // Removes the template file from TempPath, ignoring any error.
                        if (File.Exists(StateHolder.TempPath + StringTable.Decode(134359)))
                        {
                            File.Delete(StateHolder.TempPath + StringTable.Decode(134359));
                        }
                    }
                    catch { }
                }
                catch { }
            }
            // ResultReporter.Report receives the score both as a number and as text. When it
            // returns true, the value returned is the Score stored at StateHolder.ResultIndex in
            // DynamicBinder.Entries. Otherwise the local score is returned.
            if (ResultReporter.Report(index, score, score.ToString()))
            {
                // StateHolder.ResultIndex selects the entry, not index, so the returned value
                // comes from whichever entry that shared state points at.
                score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return score;
            }
            return score;
        }
    }
}
