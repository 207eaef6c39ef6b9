/*
 * Grades one practical exam attempt by opening the candidate's output files in Word, Excel,
 * PowerPoint and Outlook through COM interop and checking them property by property. Each check
 * has a numeric id. MaintenanceRunner.MarkPassed records a pass, and the method then increments a
 * local score. MaintenanceRunner.FailMessage returns text that is appended to a single error
 * string. File paths are built from StateHolder.DatabasePath plus decoded names, and
 * StateHolder.State chooses between two sets of file names and expected values. The Office
 * application objects live in shared static fields, so a document already open there is taken as
 * it is, and CloseOfficeSessions and OutlookConfigurator.Close run before the result is returned.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;

using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Outlook;

using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.PowerPoint;

using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;

using Word = Microsoft.Office.Interop.Word;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Validation
{    
    partial class DocumentValidator
    {
        /// <summary>
        /// Runs every check for one exam attempt in a fixed order: word-processing document,
        /// workbook, slide deck, entry file, then mail. Each passed check adds one to the score and
        /// each failed one appends its message to the error text. The index parameter is the entry
        /// id that an error-free run saves its full score under.
        /// </summary>
        public static int RunChecks(int index)
        {
            // The scratch folder is OutputFolder plus a decoded name. PrepareFolder runs on it
            // first; the folder is then deleted and created again, so the grading starts from a
            // folder that exists.
            string workFolder = "";
            workFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(workFolder);

            // The delete is tried a second time if the first attempt throws. A second failure is
            // swallowed, and the method goes on with whatever the folder still holds.
            try
            {
                MaintenanceRunner.DeleteFolder(workFolder, false);
            }
            catch
            {
                try
                {
                    MaintenanceRunner.DeleteFolder(workFolder, false);
                }
                catch { }
            }
            // Directory.CreateDirectory does nothing when the folder already exists, so this line
            // does not throw even if both delete attempts failed.
            System.IO.Directory.CreateDirectory(workFolder);
            // score counts passed checks that carry a point. errors gathers failure text in the
            // order the checks run, one FailMessage per failed check.
            int score = 0;
            // k is the 1-based loop index shared by the chart, picture, text-line, mail and close
            // loops. Each loop sets it again before starting.
            int k = 0;
            int matchCount = 0;
            int pictureCount = 0;
            string errors = "";
            bool isAlternate = false;
            // Every file and expected-value choice below tests "isAlternate || isExtended". Both
            // of these states therefore share one set of names, and every other state uses the
            // second set.
            isAlternate = StateHolder.State == Difficulty.PrinterStates.Alternate;
            bool isExtended = false;
            isExtended = StateHolder.State == Difficulty.PrinterStates.Extended;
            // The array starts with length 1 so that slot 0 stays unused and pictures can be
            // stored from index 1.
            PowerPoint.Shape[] shapes = new PowerPoint.Shape[1];
            // found serves as the "file opened" flag for each section and as a scratch flag in the
            // border and shape checks. It is reset to false before each new use.
            bool found = false;
            AuditSession cErrors = new AuditSession();
            // bControlResult, cErrors and isAlternate's default are assigned but never read
            // after this point in this method.
            bool[] bControlResult = new bool[7];
            string message = "";
            // Holds the first chart found on the first worksheet, or null when the sheet has none.
            Excel._Chart cChart = null;



            // oType is passed by ref to every TrackFile call, so a value set by one call is what
            // the next call receives.
            Object oType = null;
            // ActiveWorkbook is a static field of this class rather than a local. Clearing it and
            // the Word document here means only an open attempt below, or the earlier state that
            // IsWordOpen and IsWorkbookOpen test, can give them a value.
            MissingArgs.ActiveDocument = null;
            ActiveWorkbook = null;

            score = 0;
            errors = "";
            // If the document is already open it is taken as found without being reopened. This
            // relies on MissingArgs.ActiveDocument being set elsewhere, because it was cleared just
            // above.
            if (!IsWordOpen())
            {
                // The two states choose between two document file names. The same pairing is
                // tested again in the entry-file section further down.
                if (isAlternate || isExtended)
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(258154)))
                    {
                        // TrackFile runs before the open attempt, so the file is registered even
                        // when Documents.Open then throws.
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.Word, ref oType, StateHolder.DatabasePath + StringTable.Decode(258154));
                        try
                        {
                            // All optional arguments of Documents.Open are System.Type.Missing.
                            // Any exception from the open is swallowed, found stays false, and the
                            // whole document section fails as 1321.
                            MissingArgs.ActiveDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(
                                     StateHolder.DatabasePath + StringTable.Decode(258154), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                            // found is set only after Open has returned a document, and the Word
                            // window is made visible after that.
                            found = true;
                            ((Word._Application)MissingArgs.WordApplication).Visible = true;
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(258207)))
                    {
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.Word, ref oType, StateHolder.DatabasePath + StringTable.Decode(258207));
                        try
                        {
                            MissingArgs.ActiveDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(
                                     StateHolder.DatabasePath + StringTable.Decode(258207), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                            found = true;
                            ((Word._Application)MissingArgs.WordApplication).Visible = true;
                        }
                        catch
                        {

                        }
                    }
                }
            }
            else
            {
                found = true;
            }
            // When no document was opened, only 1321 is reported. None of 1306 to 1320 is marked
            // or messaged, and this section adds nothing to the score.
            if (found)
            {


                try
                {
                    // Check 1321 is marked as passed before any property is read. An exception
                    // thrown later inside this try block skips the checks that come after the
                    // failing line; the catch fails 1321, the document as a whole, in their place.
                    MaintenanceRunner.MarkPassed(1321, true, false);
                    // Paragraph 1's shading colour is read as an int up to three times. Matching
                    // any one of the three accepted values passes 1306.
                    if ((int)((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Format.Shading.BackgroundPatternColor == 16711680 ||
                       (int)((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Format.Shading.BackgroundPatternColor == 12611584
                       || (int)((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Format.Shading.BackgroundPatternColor == -738131969)
                    {
                        MaintenanceRunner.MarkPassed(1306, true, false);
                        score++;
                    }
                    else
                    {
                        message = "";
                        // On a failed colour check, two detail entries come before the message:
                        // one built from the expected colour and one from the actual value read
                        // back from paragraph 1. The FailMessage call for 1306 is also the only
                        // one here that passes true as its second argument.
                        MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(16711680, false));
                        MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Format.Shading.BackgroundPatternColor, false));
                        message = MaintenanceRunner.FailMessage(1306, true, false, -1);
                        errors = errors + message + System.Environment.NewLine;
                    }



                    // FirstLineIndent is compared with 28.35 using a tolerance of 0.5. For
                    // example, 27.9 passes because the difference is 0.45, and 28.9 fails because
                    // the difference is 0.55.
                    if (Math.Abs(((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].FirstLineIndent - 28.35) < 0.5)
                    {
                        MaintenanceRunner.MarkPassed(1307, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(1307, false, false, -1);
                    }


                    // The Underline of paragraph 1's whole range must equal wdUnderlineSingle. A
                    // paragraph with mixed underline reports an undefined value in Word and
                    // therefore fails.
                    if (((Word.Font)((Word._Document)MissingArgs.ActiveDocument).Paragraphs[1].Range.Font).Underline == WdUnderline.wdUnderlineSingle)
                    {
                        MaintenanceRunner.MarkPassed(1308, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(1308, false, false, -1);
                    }



                    // found is reset here so that the border check below starts from false.
                    found = false;

                    // All four borders of paragraph 3 must be visible. The nested tests stop at
                    // the first side that is not visible, and found stays false.
                    if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Format.Borders[Word.WdBorderType.wdBorderTop].Visible == true)
                    {
                        if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible == true)
                        {
                            if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible == true)
                            {
                                if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Format.Borders[Word.WdBorderType.wdBorderRight].Visible == true)
                                {
                                    found = true;
                                }
                            }
                        }
                    }
                    if (found)
                    {
                        MaintenanceRunner.MarkPassed(1309, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(1309, false, false, -1);
                    }





                    // Paragraph 3 must be aligned left. Justified or centred text fails 1310.
                    if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Alignment == Word.WdParagraphAlignment.wdAlignParagraphLeft)
                    {
                        MaintenanceRunner.MarkPassed(1310, true, false);
                        score++;
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(1310, false, false, -1);
                    }


                    // The number of lists selects one of three branches. Exactly one list marks
                    // 1314 and 1315 and runs checks 1311 to 1313. More than one list fails 1314.
                    // No list fails 1315. In the failing branches the other ids are marked with a
                    // third argument of true and add no score.
                    int listCount = 0;
                    listCount = ((Word._Document)MissingArgs.ActiveDocument).Lists.Count;
                    if (listCount == 1)
                    {
                        MaintenanceRunner.MarkPassed(1314, true, true);
                        MaintenanceRunner.MarkPassed(1315, true, true);

                        // The single list must contain exactly four paragraphs. Three or five fail
                        // 1311.
                        if (((Word._Document)MissingArgs.ActiveDocument).Lists[1].ListParagraphs.Count == 4)
                        {
                            MaintenanceRunner.MarkPassed(1311, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1311, false, false, -1);
                        }

                        // Both simple numbering and outline numbering are accepted. Bulleted lists
                        // fail 1312.
                        if (((Word._Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering
                           || ((Word._Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering)
                        {
                            MaintenanceRunner.MarkPassed(1312, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(1312, false, false, -1);
                        }


                        // The list text is passed through CleanText, every space (char 32) is
                        // removed by Replace, and the result is lowercased before it is compared
                        // with the lowercased decoded text. Because of this, "Item One" and
                        // "itemone" compare equal.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((Word._Document)MissingArgs.ActiveDocument).Lists[1].Range.Text, false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(258258).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(1313, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(1313, false, false, -1);
                        }
                    }
                    else if (listCount > 1)
                    {
                        MaintenanceRunner.MarkPassed(1311, true, true);
                        MaintenanceRunner.MarkPassed(1312, true, true);
                        MaintenanceRunner.MarkPassed(1313, true, true);
                        MaintenanceRunner.MarkPassed(1315, true, true);
                        errors = errors + MaintenanceRunner.FailMessage(1314, false, false, -1);
                    }
                    else
                    {
                        MaintenanceRunner.MarkPassed(1311, true, true);
                        MaintenanceRunner.MarkPassed(1312, true, true);
                        MaintenanceRunner.MarkPassed(1313, true, true);
                        MaintenanceRunner.MarkPassed(1314, true, true);
                        errors = errors + MaintenanceRunner.FailMessage(1315, false, false, -1);
                    }




                    // 1319 is marked as soon as at least one table exists. Only the first table is
                    // examined, so any further tables are ignored.
                    if (((Word._Document)MissingArgs.ActiveDocument).Tables.Count >= 1)
                    {
                        MaintenanceRunner.MarkPassed(1319, true, false);
                        // The first table must have exactly five rows for 1316 and exactly two
                        // columns for 1317. Each is judged on its own.
                        if (((Word._Document)MissingArgs.ActiveDocument).Tables[1].Rows.Count == 5)
                        {
                            MaintenanceRunner.MarkPassed(1316, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1316, false, false, -1);
                        }


                        if (((Word._Document)MissingArgs.ActiveDocument).Tables[1].Columns.Count == 2)
                        {
                            MaintenanceRunner.MarkPassed(1317, true, false);
                            score++;
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(1317, false, false, -1);
                        }


                        // The text of the whole table range is normalised the same way as the list
                        // text, removing spaces and case, before it is compared.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((Word._Document)MissingArgs.ActiveDocument).Tables[1].Range.Text.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(259044).ToLower())


                        {
                            MaintenanceRunner.MarkPassed(1318, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1318, false, false, -1);
                        }
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1319, false, false, -1);
                    }


                    // Floating shapes and inline shapes both count. A count above zero in either
                    // collection passes 1320.
                    found = false;

                    if (((Word._Document)MissingArgs.ActiveDocument).Shapes.Count > 0)
                    {
                        found = true;
                    }
                    if (((Word._Document)MissingArgs.ActiveDocument).InlineShapes.Count > 0)
                    {
                        found = true;
                    }

                    if (found)
                    {
                        MaintenanceRunner.MarkPassed(1320, true, false);
                        score++;
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1320, false, false, -1);
                    }



                     
                }
                catch { errors = errors + MaintenanceRunner.FailMessage(1321, false, false, -1); }
            }
            else
            {

                errors = errors + MaintenanceRunner.FailMessage(1321, false, false, -1);
            }

            



            // found is reset so that the workbook section starts from "not opened".
            found = false;
            //////////////////////////////////////////Excel Belgesi Detay Kontrolleri/////////////////////////////////////////////////////
            if (!IsWorkbookOpen())
            {
                // When no workbook is open, a new Excel application is created and stored in
                // ExcelHost.Application2 before the open attempt.
                ActiveWorkbook = null;
                ExcelHost.Application2 = null;
                ExcelHost.Application2 = new Excel.ApplicationClass();

                if (isAlternate || isExtended)
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259153)))
                    {
                        // TrackFile runs before the try block, so the workbook is registered even
                        // when Workbooks.Open throws.
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.Excel, ref oType, StateHolder.DatabasePath + StringTable.Decode(259153)); try
                        {
                            ActiveWorkbook = ((Excel._Application)ExcelHost.Application2).Workbooks.Open(
                                StateHolder.DatabasePath + StringTable.Decode(259153), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                            found = true;
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259206)))
                    {
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.Excel, ref oType, StateHolder.DatabasePath + StringTable.Decode(259206)); try
                        {
                            ActiveWorkbook = ((Excel._Application)ExcelHost.Application2).Workbooks.Open(
                                StateHolder.DatabasePath + StringTable.Decode(259206), System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                            found = true;
                        }
                        catch
                        {

                        }
                    }
                }
            }
            else
            {
                found = true;
            }


            if (found)
            {

                // ActiveWorkbook is passed by ref, so PrepareWorkbook can replace the reference
                // that the checks below read.
                WorkbookValidator.PrepareWorkbook(ref ActiveWorkbook);

                // 1328 is marked before any cell is read. Unlike the document and deck sections,
                // the workbook checks below are not inside a try block.
                MaintenanceRunner.MarkPassed(1328, true, false);

                // Cell C6 (row 6, column 3) is checked first, and E5 (row 5, column 5) only if C6
                // matches. A mismatch in either cell fails 1322 once. Convert.ToString turns an
                // empty cell's null into "".
                if (Convert.ToString(((Excel.Range)((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Cells[6, 3]).get_Value(Type.Missing)) == StringTable.Decode(96965))
                {
                    if (Convert.ToString(((Excel.Range)((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Cells[5, 5]).get_Value(Type.Missing)) == StringTable.Decode(259257))
                    {
                        MaintenanceRunner.MarkPassed(1322, true, false);
                        score++;
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1322, false, false, -1);
                    }
                }
                else
                {
                    errors = errors + MaintenanceRunner.FailMessage(1322, false, false, -1);
                }



                // Shapes on the first sheet are scanned from index 1, and the loop stops at the
                // first shape of type msoChart. GetProperty reads a property named by a decoded
                // string from that shape's OLE object to get the chart.
                if (((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Shapes.Count >= 1)
                {
                    cChart = null;
                    k = 1;
                    while (k <= ((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Shapes.Count)
                    {
                        if (((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Shapes.Item(k).Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                        {
                            cChart = (Excel._Chart)MaintenanceRunner.GetProperty(((Excel.Worksheet)ActiveWorkbook.Sheets[1]).Shapes.Item(k).OLEFormat.Object, StringTable.Decode(259264));
                            break;
                        }
                        k++;
                    }


                    // When no chart is found, 1326 fails, and 1323 and 1324 are neither marked nor
                    // messaged.
                    if (cChart != (Excel.Chart)null)
                    {
                        MaintenanceRunner.MarkPassed(1326, true, false);
                        // The chart type must be exactly xlColumnClustered. Stacked or bar
                        // variants fail 1323.
                        if (cChart.ChartType == Excel.XlChartType.xlColumnClustered)
                        {
                            MaintenanceRunner.MarkPassed(1323, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1323, false, false, -1);
                        }

                        // The chart needs exactly three series, and their formulas must match the
                        // three decoded texts in order, ignoring case. Swapping two series, or
                        // having a fourth one, fails 1324 with a single message.
                        if (((Excel.SeriesCollection)cChart.SeriesCollection(System.Type.Missing)).Count == 3)
                        {
                            if (((Excel.Series)cChart.SeriesCollection(1)).Formula.ToString().ToLower() == (StringTable.Decode(259275)).ToLower())
                            {
                                if (((Excel.Series)cChart.SeriesCollection(2)).Formula.ToString().ToLower() == StringTable.Decode(259388).ToLower())
                                {
                                    if (((Excel.Series)cChart.SeriesCollection(3)).Formula.ToString().ToLower() == StringTable.Decode(259501).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1324, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        errors = errors + MaintenanceRunner.FailMessage(1324, false, false, -1);
                                    }
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(1324, false, false, -1);
                                }
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(1324, false, false, -1);
                            }
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1324, false, false, -1);
                        }
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1326, false, false, -1);
                    }

                }
                else
                {
                    // A first sheet with no shapes at all reports 1326, the same id used when
                    // shapes exist but none is a chart.
                    errors = errors + MaintenanceRunner.FailMessage(1326, false, false, -1);
                }


            }
            else
            {
                // A workbook that could not be opened fails 1328 and skips 1322 to 1326.
                errors = errors + MaintenanceRunner.FailMessage(1328, false, false, -1);
            }

            /////////////////////////////////// POWERPOINT BELGESİ KONTROLLERİ ///////////////////////////////////////////////////////
            found = false;
            // As in the workbook section, a new PowerPoint application is created whenever no deck
            // is open. Its window is made visible both before and after the open call.
            if (!IsPresentationOpen())
            {

                SlideColorizer.Presentation = null;
                SlideColorizer.PowerPointApp = null;
                SlideColorizer.PowerPointApp = new PowerPoint.ApplicationClass();

                if (isAlternate || isExtended)
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259614)))
                    {
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.PowerPoint, ref oType, StateHolder.DatabasePath + StringTable.Decode(259614));
                        ((PowerPoint._Application)SlideColorizer.PowerPointApp).Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                        try
                        {


                            // The arguments open the file read-write (ReadOnly false), under its
                            // own name (Untitled false), and in a window (WithWindow true).
                            SlideColorizer.Presentation = ((PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open(
                                                                   StateHolder.DatabasePath + StringTable.Decode(259614),
                                                                   MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

                            found = true;
                            ((PowerPoint._Application)SlideColorizer.PowerPointApp).Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259667)))
                    {
                        MaintenanceRunner.TrackFile(Difficulty.FileKinds.PowerPoint, ref oType, StateHolder.DatabasePath + StringTable.Decode(259667));
                        ((PowerPoint._Application)SlideColorizer.PowerPointApp).Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                        try
                        {

                            SlideColorizer.Presentation = ((PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open(
                                                                   StateHolder.DatabasePath + StringTable.Decode(259667),
                                                                   MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

                            found = true;
                            ((PowerPoint._Application)SlideColorizer.PowerPointApp).Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                        }
                        catch
                        {

                        }
                    }
                }

            }
            else
            {
                found = true;
            }


            if (found)
            {

                try
                {
                    // The picture slide, title slide and text slide are fixed by slide index. A deck
                    // with fewer than 4 slides throws here; the catch below fails 1338, the deck as a
                    // whole, and the checks go on.
                    int pictureSlide = 2;
                    int titleSlide = 3;
                    int textSlide = 4;

                    // 1338 is marked before any slide is read, so it stands unless the catch below
                    // adds its failure text.
                    MaintenanceRunner.MarkPassed(1338, true, false);
                    pictureCount = 0;
                    shapes = new PowerPoint.Shape[1];
                    k = 1;
                    // Only shapes of type msoPicture on slide 2 are counted. A picture held in a
                    // placeholder has a different shape type and is not counted.
                    while (k <= ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[pictureSlide]).Shapes.Count)
                    {
                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[pictureSlide]).Shapes[k].Type == MsoShapeType.msoPicture)
                        {
                            pictureCount++;
                            // The array grows by one for each picture so that pictures sit at indices
                            // 1..pictureCount. With two pictures the array has length 3 and an upper bound of 2.
                            Array.Resize(ref shapes, pictureCount + 1);
                            shapes[pictureCount] = ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[pictureSlide]).Shapes[k];
                        }
                        k++;
                    }
                    // Exactly two pictures give an upper bound of 2. None or three pictures give 0
                    // or 3, which fail 1337 and skip every check from 1329 to 1336.
                    if (MaintenanceRunner.UpperBound(shapes) == 2)
                    {
                        MaintenanceRunner.MarkPassed(1337, true, false);
                        // SortShapes reorders slots 1 and 2 by a key given as a decoded string, so
                        // the position checks below always see the pictures in a fixed order.
                        SlideChecker.SortShapes(ref shapes, StringTable.Decode(26632), false);

                        // Two layouts are accepted, and both pictures must fit the same one within
                        // 10 points. For example, lefts of 110 and 390 match the first pair
                        // (106.75, 386), but 110 and 440 match neither pair.
                        if ((Math.Abs(shapes[1].Left - 106.75f) < 10 && Math.Abs(shapes[2].Left - 386f) < 10) || (Math.Abs(shapes[1].Left - 135.125f) < 10 && Math.Abs(shapes[2].Left - 443f) < 10))
                        {
                            MaintenanceRunner.MarkPassed(1329, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1329, false, false, -1);
                        }
                        // Either both tops are near 157.5, or the first top is near 157.5 and the
                        // second near 199.875, each within 10 points.
                        if ((Math.Abs(shapes[1].Top - 157.5f) < 10 && Math.Abs(shapes[2].Top - 157.5f) < 10) || (Math.Abs(shapes[1].Top - 157.5f) < 10 && Math.Abs(shapes[2].Top - 199.875f) < 10))
                        {
                            MaintenanceRunner.MarkPassed(1330, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1330, false, false, -1);
                        }
                        // Only the second picture's size is checked, with a tolerance of 3. Width
                        // and height must both match the same pair, so 229 by 224 passes the first
                        // pair while 229 by 140 fails.
                        if ((Math.Abs(shapes[2].Width - 227.25f) < 3 && Math.Abs(shapes[2].Height - 225f) < 3) || (Math.Abs(shapes[2].Width - 141.875f) < 3 && Math.Abs(shapes[2].Height - 140.375f) < 3))
                        {
                            MaintenanceRunner.MarkPassed(1331, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1331, false, false, -1);
                        }
                        // The text of slide 3's first shape is normalised like the document texts
                        // and may match either of two decoded strings. The text is read twice from
                        // the slide, once for each comparison.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[titleSlide]).Shapes[1].TextFrame.TextRange.Text.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(259718).ToLower() || MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[titleSlide]).Shapes[1].TextFrame.TextRange.Text.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(259747).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(1332, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1332, false, false, -1);
                        }
                        // The same normalisation applies to slide 4's second shape, which also has
                        // two accepted texts.
                        if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[textSlide]).Shapes[2].TextFrame.TextRange.Text.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(259919).ToLower() || MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[textSlide]).Shapes[2].TextFrame.TextRange.Text.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260123).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(1333, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1333, false, false, -1);
                        }
                        // TemplateName is compared, ignoring case, with a different decoded name
                        // for each state group. Only one of the two branches can add the 1334
                        // point.
                        if (isAlternate || isExtended)
                        {
                            if (((PowerPoint._Presentation)SlideColorizer.Presentation).TemplateName.ToString().ToLower() == StringTable.Decode(260325).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(1334, true, false);
                                score++;
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(1334, false, false, -1);
                            }
                        }

                        else if (((PowerPoint._Presentation)SlideColorizer.Presentation).TemplateName.ToString().ToLower() == StringTable.Decode(141541).ToLower())
                        {
                            MaintenanceRunner.MarkPassed(1334, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1334, false, false, -1);
                        }

                        // The paragraph alignment of slide 3's second shape must be ppAlignLeft
                        // for 1336.
                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.Presentation).Slides[titleSlide]).Shapes[2].TextFrame.TextRange.ParagraphFormat.Alignment == PowerPoint.PpParagraphAlignment.ppAlignLeft)
                        {
                            MaintenanceRunner.MarkPassed(1336, true, false);
                            score++;
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(1336, false, false, -1);
                        }
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1337, false, false, -1);
                    }

                }
                catch { errors = errors + MaintenanceRunner.FailMessage(1338, false, false, -1); }
            }
            else
            {
                errors = errors + MaintenanceRunner.FailMessage(1338, false, false, -1);
            }



            // 1341 requires that each of the three documents exists under at least one of its two
            // names, whichever state is active. For example, the alternate document name together
            // with the standard workbook and deck names passes.
            found = false;
            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(258207)) || System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(258154)))
            {
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259667)) || System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259614)))
                {
                    if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259206)) || System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(259153)))
                    {
                        found = true;
                    }
                }
            }
            if (found)
            {
                MaintenanceRunner.MarkPassed(1341, true, false);
                score++;
                // ReadLines fills this array by ref. The loop below starts at 1 and runs to
                // GetUpperBound(0), so slot 0 is never examined.
                DocumentValidator.ParsedLine[] textLines = new DocumentValidator.ParsedLine[1];
                // 1340 depends only on the text file existing. 1339, which needs three matches, is
                // judged only when the file is present.
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(260336)))
                {
                    MaintenanceRunner.TrackFile(Difficulty.FileKinds.Text, ref oType, StateHolder.DatabasePath + StringTable.Decode(260336));
                    MaintenanceRunner.MarkPassed(1340, true, false);
                    ReadLines(StateHolder.DatabasePath + StringTable.Decode(260336), ref textLines);

                    matchCount = 0;

                    k = 1;
                    while (k <= textLines.GetUpperBound(0))
                    {
                        textLines[k].Key = textLines[k].Key;
                        textLines[k].Kind = textLines[k].Kind;
                        // A null Note is replaced by an empty string before the line is tested.
                        textLines[k].Note = textLines[k].Note == null ? "" : textLines[k].Note;
                        // The memory refresh runs once for every line read from the file.
                        MemoryCleaner.Refresh();

                        // Each state group has three rules. Because && binds tighter than ||, a
                        // rule passes when the whole line equals its decoded text, or when the
                        // first six characters have the listed codes and the decoded suffix
                        // matches.
                        if (isAlternate || isExtended)
                        {


                            // In this state group the suffix is the last five characters. The
                            // other states compare the last four.
                            if (textLines[k].Text.ToLower() == StringTable.Decode(260387).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && (MaintenanceRunner.Right(textLines[k].Text, 5).ToLower() == StringTable.Decode(178284).ToLower()))
                            {
                                matchCount++;
                            }
                            if (textLines[k].Text.ToLower() == StringTable.Decode(260410).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && MaintenanceRunner.Right(textLines[k].Text, 5).ToLower() == StringTable.Decode(260433).ToLower())
                            {
                                matchCount++;
                            }
                            if (textLines[k].Text.ToLower() == StringTable.Decode(260444).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && MaintenanceRunner.Right(textLines[k].Text, 5).ToLower() == StringTable.Decode(80728).ToLower())
                            {
                                matchCount++;
                            }

                        }
                        else
                        {
                            if (textLines[k].Text.ToLower() == StringTable.Decode(260467).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && MaintenanceRunner.Right(textLines[k].Text, 4).ToLower() == StringTable.Decode(178275).ToLower())
                            {
                                matchCount++;
                            }

                            if (textLines[k].Text.ToLower() == StringTable.Decode(260488).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && MaintenanceRunner.Right(textLines[k].Text, 4).ToLower() == StringTable.Decode(260509).ToLower())
                            {
                                matchCount++;
                            }

                            if (textLines[k].Text.ToLower() == StringTable.Decode(260518).ToLower() || (MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 1, 1)) == 234 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 2, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 3, 1)) == 161 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 4, 1)) == 158 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 5, 1)) == 169 && MaintenanceRunner.Asc(MaintenanceRunner.Mid(textLines[k].Text, 6, 1)) == 158) && MaintenanceRunner.Right(textLines[k].Text, 4).ToLower() == StringTable.Decode(80739).ToLower())
                            {
                                matchCount++;
                            }
                        }
                        k++;
                    }
                    // Exactly three matches are needed to pass. A line that satisfies more than
                    // one rule, or the same entry appearing twice, increases matchCount more than once and
                    // can make the count miss 3.
                    if (matchCount == 3)
                    {
                        MaintenanceRunner.MarkPassed(1339, true, false);
                        score++;
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1339, false, false, -1);
                    }
                }
                else
                {
                    errors = errors + MaintenanceRunner.FailMessage(1340, false, false, -1);
                }
            }
            else
            {
                errors = errors + MaintenanceRunner.FailMessage(1341, false, false, -1);
            }

            //EMAİL KONTROLLERİ//
            found = false;
            // The Outlook reference is cleared first. GetActiveObject attaches to a running
            // instance, and if it throws, a new Outlook application is created instead.
            OutlookConfigurator.Application2 = null;

            // The tracked Outlook path is built from LocalRootPath, not DatabasePath like the
            // other files.
            MaintenanceRunner.TrackFile(Difficulty.FileKinds.Outlook, ref oType, StateHolder.LocalRootPath + StringTable.Decode(258092));
            try
            {
                OutlookConfigurator.Application2 = (Outlook.Application)System.Runtime.InteropServices.Marshal.GetActiveObject(StringTable.Decode(260539));
            }

            catch
            {
                OutlookConfigurator.Application2 = new Microsoft.Office.Interop.Outlook.ApplicationClass();
            }

            if (OutlookConfigurator.Application2 != null)
            {

                // Logon uses a decoded profile name, no password, no dialog, and a new session.
                OutlookConfigurator.NameSpace = OutlookConfigurator.Application2.GetNamespace(StringTable.Decode(260578));
                OutlookConfigurator.Application2.Session.Logon(StringTable.Decode(260587), null, false, true);

                // The folder that is searched is chosen by position: the third subfolder of the
                // first store, using 1-based indices. It therefore depends on the order of the
                // stores and folders.
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.Folders[1].Folders[3];


                InboxVerifier.PrepareCurrentMail();


                // A non-mail item makes the MailItem cast throw. The catch skips it and k still
                // advances. Items with a null subject are skipped as well.
                k = 1;
                while (k <= OutlookConfigurator.CurrentFolder.Items.Count)
                {
                    try
                    {
                        if (((MailItem)OutlookConfigurator.CurrentFolder.Items[k]).Subject != null)
                        {
                            OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[k];

                            if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(OutlookConfigurator.CurrentMailItem.Subject.ToString(), false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260604).ToLower())
                            {
                                found = true;
                                // The loop stops at the first matching subject, so CurrentMailItem
                                // stays on that item for the body and recipient checks.
                                break;
                            }
                        }
                    }
                    catch { }
                    k++;
                }

                if (found)
                {
                    MaintenanceRunner.MarkPassed(1344, true, false);
                    score++;

                    // The body must match either of two decoded texts after the same
                    // normalisation, with spaces removed and case ignored.
                    if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(OutlookConfigurator.CurrentMailItem.Body, false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260617).ToLower() || MaintenanceRunner.Replace(MaintenanceRunner.CleanText(OutlookConfigurator.CurrentMailItem.Body, false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260744).ToLower())
                    {
                        MaintenanceRunner.MarkPassed(1342, true, false);
                        score++;
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1342, false, false, -1);
                    }
                    // The To field is normalised the same way and compared with two accepted
                    // recipient texts.
                    if (MaintenanceRunner.Replace(MaintenanceRunner.CleanText(OutlookConfigurator.CurrentMailItem.To, false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260874).ToLower() || MaintenanceRunner.Replace(MaintenanceRunner.CleanText(OutlookConfigurator.CurrentMailItem.To, false), ((Char)(32)).ToString(), "", 1, -1, 1).ToLower() == StringTable.Decode(260919).ToLower())
                    {
                        MaintenanceRunner.MarkPassed(1343, true, false);
                        score++;
                    }
                    else
                    {
                        errors = errors + MaintenanceRunner.FailMessage(1343, false, false, -1);
                    }

                }
                else
                {
                    // When no mail item matches, 1342 and 1343 are neither marked nor messaged,
                    // and only 1344 fails.
                    errors = errors + MaintenanceRunner.FailMessage(1344, false, false, -1);
                }


                // CloseProcess is called ten times for the same decoded name, for k from 1 to 10.
                // Each exception is swallowed, so the loop always completes.
                for (k = 1; k < 10 + 1; k++)
                {
                    try
                    {
                        MaintenanceRunner.CloseProcess(StringTable.Decode(260960));

                    }
                    catch { }
                }




                MemoryCleaner.Refresh();


                // The entry name is composed from two decoded parts around SessionName and is
                // added with Normal importance for StateHolder.Recipient. It is reached only
                // inside the Outlook branch.
                RegistryHelper.AddEntry(StringTable.Decode(93165) + StateHolder.SessionName + StringTable.Decode(231107), StringTable.Decode(260983), MessageImportance.Normal, StateHolder.Recipient);


            }



            // A decoded subfolder of DatabasePath is deleted when it exists. This happens after
            // every check that reads files from DatabasePath.
            if (System.IO.Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(260998)))
            {
                MaintenanceRunner.DeleteFolder(StateHolder.DatabasePath + StringTable.Decode(260998), false);
            }

            // PerformanceMode forces the score to 0 before the sessions close. It also blocks the
            // full-score path further down.
            if (ExcelHost.RunOptions.PerformanceMode) score = 0;

            // CloseOfficeSessions runs both before and after OutlookConfigurator.Close.
            MaintenanceRunner.CloseOfficeSessions();
            OutlookConfigurator.Close();
            MaintenanceRunner.CloseOfficeSessions();


            // This branch is taken when Kind2 equals a decoded value or when the run is a batch.
            // Other runs go straight to the final FinalizeErrors call.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch == true)
            {
                if (errors == "")
                {
                    if (ExcelHost.RunOptions.PerformanceMode == false)
                    {
                        // The counted passes are replaced by MaxScore of the entry at ResultIndex,
                        // so a run with no errors returns that maximum and not the number of
                        // passed checks.
                        score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                        // The full score is saved as the other graders save it; a failed save
                        // returns 0.
                        if (ResultReporter.Report(index, score, score + errors)) { return score; }
                        return 0;
                    }
                }

                // In this branch the error text goes through FinalizeErrors here and once more
                // below, with SharedFlags passed by ref both times.
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);

            }

            // SharedFlags is passed by ref, so FinalizeErrors can change it. The finalised text
            // stays in the local errors variable.
            errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
            // Each score++ belongs to a different check, so the counted score runs from 0 to 27:
            // twelve from the document, three from the workbook, seven from the deck, two from the
            // entry file and three from mail.
            return score;
        }

    }
}
