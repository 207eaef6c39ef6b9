/*
 * Grades an exercise workbook in Excel, adding a point to a running score for each saved state it
 * finds and recording each hit with FindingRecorder under a finding number. The first phase saves,
 * closes and reopens the workbook named in the expected table for the StateHolder.AccessVersion
 * key. It then reads window, connection, cell, name, validation, header picture, VBA and password
 * settings, saves again, quits Excel and inspects parts of the extracted file package. The second
 * phase restarts Excel, opens a workbook chosen from the layout table and checks fills, fonts,
 * SmartArt, alignment, merging and protection. Each check has its own try block, so a failing call
 * loses only that check's points, and the local index is shared between checks, so their order
 * matters.
 */
namespace Validation
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using Microsoft.Vbe.Interop;

    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns the number of checks passed for taskIndex, or the configured maximum when
        /// ResultReporter.Report accepts the result. Finding 14 can be recorded several times, so
        /// its points can add up to more than one.
        /// </summary>
        public static int VerifyWorkbook(int taskIndex)
        {
            int score = 0;
            // The folder path is ApplicationData plus a decoded suffix; PrepareFolder runs before
            // the folder is deleted and created again.
            string tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            tempFolder += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(tempFolder);
            try
            {
                // The delete is recursive, and any error, such as a missing folder, is ignored so
                // that the create below still runs.
                System.IO.Directory.Delete(tempFolder, true);
            }
            catch
            {
            }
            try
            {
                System.IO.Directory.CreateDirectory(tempFolder);
            }
            catch
            {
            }
            // index has several jobs: loop counter, registry value, procedure line count, and the
            // value 50 that marks finding 14 as earned from VBA. styledCount counts header cells
            // A1 to C1 that are both bold and italic, and linkCount counts a matching hyperlink in
            // A1.
            int index = 0, styledCount = 0, linkCount = 0;
            string text = "";
            Microsoft.Office.Interop.Excel.Worksheet sheet = null;
            Microsoft.Office.Interop.Excel.Range cell = null;
            // Saving and closing first makes the later checks read the stored file and not unsaved
            // edits; the errors ignored include the case where no workbook is open.
            try
            {
                ExcelHost.ActiveWorkbook.Save();
                ExcelHost.ActiveWorkbook.Close();
            }
            catch
            {
            }
            // The table is keyed by StateHolder.AccessVersion, and each array holds 8 strings: [0]
            // file name, [1] connection name, [2] to [4] formulas of A1 to C1 ([2] is also the
            // lowercased defined name), [5] lowercased validation error text, [6] procedure name
            // and [7] an XML attribute value. A key that is not in the table throws inside each
            // try, so those checks score nothing.
            Dictionary<string, string[]> expected = new Dictionary<string, string[]>();
            expected.Add(StringTable.Decode(1986), new string[]
            {
                StringTable.Decode(368434), StringTable.Decode(80671),
                StringTable.Decode(47483), StringTable.Decode(48222), StringTable.Decode(368465), StringTable.Decode(368480), StringTable.Decode(363836),
                StringTable.Decode(368525)
            });
            // This key and the next one map to identical arrays.
            expected.Add(StringTable.Decode(36425), new string[]
            {
                StringTable.Decode(368434), StringTable.Decode(80671),
                StringTable.Decode(47443), StringTable.Decode(48196), StringTable.Decode(368534), StringTable.Decode(368551),
                StringTable.Decode(363836), StringTable.Decode(368525)
            });
            expected.Add(StringTable.Decode(2416), new string[]
            {
                StringTable.Decode(368434), StringTable.Decode(80671),
                StringTable.Decode(47443), StringTable.Decode(48196), StringTable.Decode(368534), StringTable.Decode(368551),
                StringTable.Decode(363836), StringTable.Decode(368525)
            });
            expected.Add(StringTable.Decode(17179), new string[]
            {
                StringTable.Decode(368592), StringTable.Decode(184483), StringTable.Decode(47519),
                StringTable.Decode(48236), StringTable.Decode(368615), StringTable.Decode(368628), StringTable.Decode(368663),
                StringTable.Decode(368682)
            });
            try
            {
                // After the Close above, the application may have no active workbook, and then
                // Worksheets[1] throws and control passes to the catch, which opens the file
                // itself.
                ExcelHost.ActiveWorkbook = ExcelHost.Application2.ActiveWorkbook;
                sheet = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
                if (ExcelHost.ActiveWorkbook != null)
                {
                    Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
                    score++;
                }
            }
            catch
            {
                try
                {
                    // The path is DatabasePath, a decoded separator and expected[0], the same
                    // suffix that finding 16 checks below.
                    text = StateHolder.DatabasePath + StringTable.Decode(80699) +
                        expected[StateHolder.AccessVersion][0];
                    // The fifth positional argument of Workbooks.Open is the password, and here it
                    // is a decoded string. Finding 1 is credited once, on whichever branch gets a
                    // workbook.
                    ExcelHost.ActiveWorkbook = ExcelHost.Application2.Workbooks.Open(text, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        StringTable.Decode(365860), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                    Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
                    score++;
                }
                catch
                {
                }
            }
            try
            {
                // The full path must end with the separator plus expected[0], so a workbook saved
                // under any other name fails finding 16.
                if (ExcelHost.ActiveWorkbook.FullName.EndsWith(StringTable.Decode(80699) + expected[StateHolder.AccessVersion][0]))
                {
                    Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                    score++;
                }
            }
            catch
            {
            }
            try
            {
                if (ExtendedCheckThree)
                {
                    // Only with ExtendedCheckThree is the value read from a key built from
                    // OfficeVersion, and it is then overwritten with 16. Without the flag, index
                    // stays 0 and the test below cannot pass.
                    index = RegistryHelper.ReadValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(277218), StringTable.Decode(119239), StateHolder.RegistryRoot);
                    RegistryHelper.WriteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(277218), StringTable.Decode(119239), 16, StateHolder.RegistryRoot);
                }
                // An example: a stored value of 4 passes, and so does 20 or 1301 when
                // ExtendedCheckThree is set; the value 16 written just above does not pass.
                if (index == 4 || (ExtendedCheckThree && (index == 20 || index == 1301)))
                {
                    score++;
                    index = 4;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
                }
            }
            catch
            {
            }
            if (ExtendedCheckThree)
            {
                // The key is deleted and the value is written again as 16 whatever happened in the
                // try above, so the next run starts from the same setting.
                RegistryHelper.DeleteKey(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(277218), StateHolder.RegistryRoot);
                RegistryHelper.WriteValue(StringTable.Decode(202406) + StateHolder.OfficeVersion + StringTable.Decode(277218), StringTable.Decode(119239), 16, StateHolder.RegistryRoot);
            }
            try
            {
                // Finding 4 reads DisplayFormulas from the application's active window, not from a
                // particular sheet.
                if (ExcelHost.Application2.ActiveWindow.DisplayFormulas)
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
                // Finding 5 needs exactly one connection, named expected[1], whose first range has
                // an A1-style address equal to one of four decoded strings. get_Address is called
                // again for each comparison.
                if (ExcelHost.ActiveWorkbook.Connections.Count == 1)
                {
                    if (ExcelHost.ActiveWorkbook.Connections[1].Name == expected[StateHolder.AccessVersion][1])
                    {
                        if ((ExcelHost.ActiveWorkbook.Connections[1].Ranges[1].get_Address(System.Type.Missing, System.Type.Missing,
                            Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing) == StringTable.Decode(368695)
                            || ExcelHost.ActiveWorkbook.Connections[1].Ranges[1].get_Address(System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing) == StringTable.Decode(368716) || ExcelHost.ActiveWorkbook.Connections[1].Ranges[1].get_Address(System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1,
                                System.Type.Missing, System.Type.Missing) == StringTable.Decode(368737) || ExcelHost.ActiveWorkbook.Connections[1].Ranges[1].get_Address(System.Type.Missing, System.Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing) == StringTable.Decode(368758)))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // The header checks are nested: B1 is read only when A1 has the expected formula,
                // and C1 only when B1 does. Finding 6 needs all three formulas.
                cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[1, 1];
                if (cell.Formula.ToString() == expected[StateHolder.AccessVersion][2])
                {
                    // Bold and italic add to styledCount only for cells whose formula matched. If
                    // a font property does not unbox to bool, the cast throws and the rest of the
                    // block is skipped, including finding 6.
                    if ((bool)cell.Font.Bold)
                    {
                        if ((bool)cell.Font.Italic)
                        {
                            styledCount++;
                        }
                    }
                    // A1 counts for finding 9 only when it has exactly one hyperlink whose address
                    // contains the decoded text.
                    if (cell.Hyperlinks.Count == 1)
                    {
                        if (cell.Hyperlinks[1].Address.Contains(StringTable.Decode(368779)))
                        {
                            linkCount++;
                        }
                    }
                    cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[1, 2];
                    if (cell.Formula.ToString() == expected[StateHolder.AccessVersion][3])
                    {
                        if ((bool)cell.Font.Bold)
                        {
                            if ((bool)cell.Font.Italic)
                            {
                                styledCount++;
                            }
                        }
                        cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[1, 3];
                        if (cell.Formula.ToString() == expected[StateHolder.AccessVersion][4])
                        {
                            if ((bool)cell.Font.Bold)
                            {
                                if ((bool)cell.Font.Italic)
                                {
                                    styledCount++;
                                }
                            }
                            // An example: when A1 and B1 match but C1 does not, finding 6 fails
                            // and styledCount stops at 2 or less, so finding 13 fails too.
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // The name is looked up by the lowercased expected[2]; Names.Item throws when no
                // such name exists, and then no point is given.
                if (ExcelHost.ActiveWorkbook.Names.Item(expected[StateHolder.AccessVersion][2].ToLower(), System.Type.Missing, System.Type.Missing).RefersTo.ToString().EndsWith(StringTable.Decode(368812)))
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                }
            }
            catch
            {
            }
            try
            {
                bool mismatch = false;
                // Rows 2 to 29 of column C, 28 cells in all, must each have the lowercased error
                // message, Formula1 and Operator text that are expected. The first cell that
                // differs ends the loop, and a cell with no validation throws, which also means no
                // point.
                for (index = 2; index <= 29; index++)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Cells[index, 3];
                    if (!(cell.Validation.ErrorMessage.ToString().ToLower() != expected[StateHolder.AccessVersion][5] ||
                        cell.Validation.Formula1.ToString() != StringTable.Decode(16172) ||
                        cell.Validation.Operator.ToString() != StringTable.Decode(70787)))
                        continue;
                    mismatch = true;
                    break;
                }
                if (!mismatch)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
                }
            }
            catch
            {
            }
            try
            {
                // linkCount can only be 0 or 1, because A1 is the only cell whose hyperlinks are
                // counted.
                if (linkCount == 1)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                }
            }
            catch
            {
            }
            try
            {
                // The left header picture must be a watermark with a height of exactly 55.5 and a
                // width of exactly 75. The sizes are compared as exact floating-point values, so a
                // picture with slightly different dimensions fails.
                if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).PageSetup.LeftHeaderPicture.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureWatermark)
                {
                    if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).PageSetup.LeftHeaderPicture.Height == 55.5)
                    {
                        if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).PageSetup.LeftHeaderPicture.Width == 75f)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                if (ExcelHost.ActiveWorkbook.HasVBProject)
                {
                    // Reads the lines of the named procedure in the first VB component, starting
                    // at the procedure's start line and running for the procedure's line count.
                    // The text is compared after removing a fixed substring. Access to the VB
                    // project can be refused by Office settings, in which case the exception skips
                    // findings 12 and 14.
                    index = ((Microsoft.Vbe.Interop.CodeModule)((Microsoft.Vbe.Interop.VBComponent)((Microsoft.Vbe.Interop.VBComponents)((Microsoft.Vbe.Interop.VBProject)ExcelHost.ActiveWorkbook.VBProject).VBComponents).Item(1)).CodeModule).get_ProcCountLines(expected[StateHolder.AccessVersion][6], (Microsoft.Vbe.Interop.vbext_ProcKind.vbext_pk_Proc));
                    // get_Lines gets its start line from get_ProcStartLine and its line count from
                    // the index set above.
                    text = ((Microsoft.Vbe.Interop.CodeModule)((Microsoft.Vbe.Interop.VBComponent)((Microsoft.Vbe.Interop.VBComponents)((Microsoft.Vbe.Interop.VBProject)ExcelHost.ActiveWorkbook.VBProject).VBComponents).Item(1)).CodeModule).get_Lines(((Microsoft.Vbe.Interop.CodeModule)((Microsoft.Vbe.Interop.VBComponent)((Microsoft.Vbe.Interop.VBComponents)((Microsoft.Vbe.Interop.VBProject)ExcelHost.ActiveWorkbook.VBProject).VBComponents).Item(1)).CodeModule).get_ProcStartLine(expected[StateHolder.AccessVersion][6], (Microsoft.Vbe.Interop.vbext_ProcKind.vbext_pk_Proc)), index);
                    // The decoded substring is removed before each Contains test, so both findings
                    // are tested on the same text. Either one, or both, can score.
                    if (text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(368835)))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                    }
                    if (text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(368940)))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                        // The value 50 tells the package check below to skip its byte scan, so
                        // finding 14 is not scored again.
                        index = 50;
                    }
                }
            }
            catch
            {
            }
            try
            {
                // A password-protected workbook is saved, closed and reopened with the decoded
                // password, and a successful open gives finding 15. If the open fails,
                // ActiveWorkbook stays null and the later blocks that use it throw and score
                // nothing.
                if (ExcelHost.ActiveWorkbook.HasPassword)
                {
                    text = ExcelHost.ActiveWorkbook.FullName;
                    ExcelHost.Application2.Visible = false;
                    ExcelHost.ActiveWorkbook.Save();
                    ExcelHost.ActiveWorkbook.Close(true);
                    ExcelHost.ActiveWorkbook = null;
                    try
                    {
                        ExcelHost.ActiveWorkbook = ExcelHost.Application2.Workbooks.Open(text, System.Type.Missing, System.Type.Missing,
                            System.Type.Missing, StringTable.Decode(365860), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                        // Clearing the password makes the Save in the next stage write the file
                        // without protection.
                        ExcelHost.ActiveWorkbook.Password = "";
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
                // Finding 13 needs all three header cells to match and to be bold and italic.
                if (styledCount == 3)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                }
            }
            catch
            {
            }
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the
                // extracted XML refers to.
                document.XmlResolver = null;
                // The full name is read before Close; the method then quits Excel, waits one
                // second and calls MemoryCleaner.Refresh before the saved file is extracted.
                ExcelHost.ActiveWorkbook.Save();
                string fileName = ExcelHost.ActiveWorkbook.FullName;
                ExcelHost.ActiveWorkbook.Close(false);
                ExcelHost.Application2.Quit();
                System.Threading.Thread.Sleep(1000);
                MemoryCleaner.Refresh();
                // The file checks run only when ExtractPackage returns true; on false, findings 3,
                // 11 and the byte patterns score nothing.
                if (DynamicCallSites.ExtractPackage(fileName, StateHolder.LocalRootPath + StringTable.Decode(368957)))
                {
                    try
                    {
                        // Each of the three 5-byte patterns that appears in the extracted file
                        // adds a point and records finding 14 again, so this block can add up to
                        // three points. It is skipped when index is 50.
                        if (index != 50)
                        {
                            byte[] content = System.IO.File.ReadAllBytes(StateHolder.LocalRootPath + StringTable.Decode(368964));
                            byte[] pattern = { 0x63, 0x41, 0x01, 0x5e, 0x62 };
                            if (MaintenanceRunner.ContainsSequence(content, pattern))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                            }
                            pattern = new byte[5] {
                                0x6e, 0x63, 0x01, 0x90, 0x62
                            };
                            if (MaintenanceRunner.ContainsSequence(content, pattern))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                            }
                            pattern = new byte[5]
                            {
                                0x96, 0x20, 0x62, 0x5c, 0x6e
                            };
                            if (MaintenanceRunner.ContainsSequence(content, pattern))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
                            }
                        }
                    }
                    catch
                    {
                    }
                    try
                    {
                        document.LoadXml(System.IO.File.ReadAllText(StateHolder.LocalRootPath + StringTable.Decode(369007)));
                        // Finding 3 reads an attribute on the first child of the first element
                        // with the decoded tag name.
                        if (document.GetElementsByTagName(StringTable.Decode(369076))[0].ChildNodes[0].Attributes[StringTable.Decode(369117)].Value == StringTable.Decode(369124))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                        }
                        // The second part is read only if the first part loaded and was checked
                        // without an exception.
                        try
                        {
                            document.LoadXml(System.IO.File.ReadAllText(StateHolder.LocalRootPath + StringTable.Decode(369147)));
                            // Finding 11 compares an attribute of the first matching element with
                            // expected[7].
                            if (document.GetElementsByTagName(StringTable.Decode(369194))[0].Attributes[StringTable.Decode(369209)].Value == expected[StateHolder.AccessVersion][7])
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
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
            }
            catch
            {
            }
            // Each array holds 13 entries: [0] main file, [1] fallback file, [2] formula expected
            // in column B of row [3], [4] fill color as a float, [5] row whose columns C to H must
            // be empty, [6] to [8] SmartArt layout, color and style names, [9] row whose fills
            // must match row 24, [10] and [11] row and column of the vertical-alignment cell, [12]
            // first column of the header range.
            Dictionary<string, object[]> layout = new Dictionary<string, object[]>();
            layout.Add(StringTable.Decode(1986), new object[]
            {
                StringTable.Decode(369218), StringTable.Decode(260444), StringTable.Decode(353002), 24, 52479f, 22, StringTable.Decode(369241), StringTable.Decode(369278), StringTable.Decode(369333), 1, 1, 2, 2
            });
            // This key and the next differ only in the fallback file name [1].
            layout.Add(StringTable.Decode(36425), new object[]
            {
                StringTable.Decode(369218), StringTable.Decode(367823), StringTable.Decode(352916), 29, 0f, 25, StringTable.Decode(369348), StringTable.Decode(369383), StringTable.Decode(369432), 23, 24, 5, 1
            });
            layout.Add(StringTable.Decode(2416), new object[]
            {
                StringTable.Decode(369218), StringTable.Decode(367794), StringTable.Decode(352916), 29, 0f, 25, StringTable.Decode(369348), StringTable.Decode(369383), StringTable.Decode(369432), 23, 24, 5, 1
            });
            layout.Add(StringTable.Decode(17179), new object[]
            {
                StringTable.Decode(369447), StringTable.Decode(367775), StringTable.Decode(353030), 29, 0f, 25, StringTable.Decode(369474), StringTable.Decode(369517), StringTable.Decode(369432), 23, 24, 5, 1
            });
            // Excel is restarted because the earlier Quit ended the previous instance. Finding 29
            // is scored only if the primary workbook opens; otherwise the fallback file is opened
            // without scoring. If neither opens, sheet is left null and the checks below score
            // nothing.
            ExcelHost.StartApplication();
            if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath +
                StringTable.Decode(80699) + layout[StateHolder.AccessVersion][0].ToString()))
            {
                Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
                score++;
                sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
            }
            else
            {
                OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath +
                    StringTable.Decode(80699) + layout[StateHolder.AccessVersion][1].ToString());
                try
                {
                    sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet;
                }
                catch
                {
                    sheet = null;
                }
            }
            try
            {
                // When sheet is null, Cells throws here and in each check below, so none of them
                // scores.
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[7, 2];
                if (cell.Formula.ToString() == StringTable.Decode(345778))
                {
                    if ((double)cell.Interior.Color == 16763904.0d || (double)cell.Interior.Color == 16777215.0d)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                    }
                }
            }
            catch
            {
            }
            try
            {
                // L12 must be empty first. Then, for the first key, B24 must hold layout[2] with
                // fill 52479; for the other keys, B29 must hold it with fill 0.
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[12, 12];
                if (cell.Formula.ToString() == "")
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[(int)layout[StateHolder.AccessVersion][3], 2];
                    if (cell.Formula.ToString() == layout[StateHolder.AccessVersion][2].ToString())
                    {
                        // The stored float is unboxed and widened to double before it is compared
                        // with the double returned by Interior.Color.
                        if ((double)cell.Interior.Color == (float)layout[StateHolder.AccessVersion][4])
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                bool filled = false;
                // Columns C to H, 3 to 8, of row layout[5] are checked: row 22 for the first key
                // and row 25 for the others. Any cell with a formula fails the check.
                for (index = 3; index <= 8; index++)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[(int)layout[StateHolder.AccessVersion][5], index];
                    if (cell.Formula.ToString() != "")
                    {
                        filled = true;
                        break;
                    }
                }
                if (!filled)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                }
            }
            catch
            {
            }
            try
            {
                if (((Microsoft.Office.Interop.Excel.Worksheet)sheet).Shapes.Count == 1)
                {
                    Microsoft.Office.Interop.Excel.Shape shape = ((Microsoft.Office.Interop.Excel.Worksheet)sheet).Shapes.Item(1);
                    // HasSmartArt is a tri-state value in which -1 means true.
                    if ((int)shape.HasSmartArt == -1)
                    {
                        if (shape.SmartArt.Layout.Name == layout[StateHolder.AccessVersion][6].ToString())
                        {
                            if (shape.SmartArt.Color.Name == layout[StateHolder.AccessVersion][7].ToString())
                            {
                                if (shape.SmartArt.QuickStyle.Name == layout[StateHolder.AccessVersion][8].ToString())
                                {
                                    // The shape's top-left cell must be M1, row 1 and column 13.
                                    if (shape.TopLeftCell.Row == 1)
                                    {
                                        if (shape.TopLeftCell.Column == 13)
                                        {
                                            score++;
                                            Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
                                        }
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
                bool found = false;
                // None of the cells K5 to K9 may contain the decoded text; the test ignores case
                // because the formula is lowercased.
                for (index = 5; index <= 9; index++)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[index, 11];
                    if (cell.Formula.ToString().ToLower().Contains(StringTable.Decode(29712)))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                }
            }
            catch
            {
            }
            try
            {
                bool differs = false;
                // The fills of B24 to E24 must equal those of the same columns in row layout[9]:
                // row 1 for the first key and row 23 for the others.
                for (index = 2; index <= 5; index++)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[24, index];
                    Microsoft.Office.Interop.Excel.Range other = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[(int)layout[StateHolder.AccessVersion][9], index];
                    if ((double)cell.Interior.Color != (double)other.Interior.Color)
                    {
                        differs = true;
                        break;
                    }
                }
                if (!differs)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                }
            }
            catch
            {
            }
            try
            {
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[4, 2];
                // Finding 23 needs the fill of B4 to equal one exact color value.
                if ((double)cell.Interior.Color == 16777215.0d)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
                }
            }
            catch
            {
            }
            try
            {
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[17, 2];
                // The fill, font name, size and font color of B17 are checked in sequence, and the
                // first one that does not match ends the check.
                if ((double)cell.Interior.Color == 65535.0d)
                {
                    if (cell.Font.Name.ToString() == StringTable.Decode(133709))
                    {
                        if ((double)cell.Font.Size == 18.0d)
                        {
                            if ((double)cell.Font.Color == 255.0d)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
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
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[24, 2];
                // The vertical-alignment cell is B1 for the first key, from layout[10] and [11] as
                // 1 and 2, and E24 for the others.
                if (cell.Orientation.ToString() == StringTable.Decode(329078))
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[(int)layout[StateHolder.AccessVersion][10], layout[StateHolder.AccessVersion][11]];
                    if (cell.VerticalAlignment.ToString() == StringTable.Decode(351924))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                    }
                }
            }
            catch
            {
            }
            try
            {
                bool notCentered = false;
                // Four header cells are tested: B1 to E1 for the first key, where layout[12] is 2,
                // and A1 to D1 for the others, where it is 1.
                for (index = (int)layout[StateHolder.AccessVersion][12]; index <= (int)layout[StateHolder.AccessVersion][12] + 3; index++)
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, index];
                    if ((Microsoft.Office.Interop.Excel.XlHAlign)cell.HorizontalAlignment != Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenterAcrossSelection)
                    {
                        notCentered = true;
                        break;
                    }
                }
                if (!notCentered)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
                }
            }
            catch
            {
            }
            try
            {
                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[21, 2];
                // A merge area of 9 cells that starts at B21, or failing that at B19, earns
                // finding 27. Both cases give the same single point.
                if (cell.MergeArea.Count == 9)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
                }
                else
                {
                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[19, 2];
                    if (cell.MergeArea.Count == 9)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
                    }
                }
            }
            catch
            {
            }
            try
            {
                // A protected sheet is unprotected with a decoded password, and the point counts
                // only if Unprotect does not throw. The sheet is left unprotected afterwards.
                if (sheet.ProtectContents)
                {
                    sheet.Unprotect(StringTable.Decode(360873));
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
                }
            }
            catch
            {
            }
            // The score is passed to ResultReporter.Report as a number and as text. For example,
            // with a score of 20, a true result returns the MaxScore from the DynamicBinder entry
            // at StateHolder.ResultIndex, and a false result returns 20.
            if (ResultReporter.Report(taskIndex, score, score.ToString().Trim()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                return score;
            }
            return score;
        }
    }
}
