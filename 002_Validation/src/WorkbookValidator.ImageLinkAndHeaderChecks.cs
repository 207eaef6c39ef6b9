/*
 * Grades four workbook tasks by inspecting the Excel instance held in ExcelHost and passing each
 * score to ResultReporter.Report, whose answer decides whether the method returns 1 or 0.
 * ValidateImageLinks takes one of two paths. It either unpacks the saved workbook package into a
 * folder under the user's application-data directory and compares hashes of embedded images with
 * reference files under StateHolder.DatabasePath, or it inspects the picture fills of a chart's
 * series in the live workbook. The other three methods read formulas from fixed cells of the
 * active sheet and compare them with expected text built from StringTable pieces, after removing
 * one decoded substring. Every method needs at least one open workbook and a non-null active
 * workbook; otherwise it returns 0 without reporting, and each passes Report a second string that
 * is a fixed multiple of its score.
 */
using System;
using System.IO;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Scores image use in the active workbook in one of two ways, chosen by the four
        /// ExtendedCheck flags, then reports the score. It returns 1 only when
        /// ResultReporter.Report accepts the score, and 0 on every early exit; none of the early
        /// exits report anything. In the package mode the method saves, closes the workbook and
        /// calls Quit on the application, so callers should not expect the workbook to be open
        /// afterwards.
        /// </summary>
        public static int ValidateImageLinks(int questionIndex)
        {
            int score = 0;
            // Extraction target: the user's roaming application-data directory with a decoded
            // suffix appended by plain string concatenation.
            string extractFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            extractFolder += StringTable.Decode(339851);
            // The folder is deleted recursively and recreated empty, so files from an earlier run
            // cannot be hashed as if they came from this workbook. Failures of either step are
            // swallowed, and a failed delete leaves the old contents in place.
            MaintenanceRunner.PrepareFolder(extractFolder);
            try
            {
                System.IO.Directory.Delete(extractFolder, true);
            }
            catch
            {
            }

            try
            {
                System.IO.DirectoryInfo createdFolder = System.IO.Directory.CreateDirectory(extractFolder);
            }
            catch
            {
            }

            // document and node are reused for both XML parts loaded below. i, j and pointIndex
            // are loop indexes, and i also counts passing point checks in the chart branch.
            MSXML.DOMDocument document = null;
            MSXML.IXMLDOMNode node = null;
            int i = 0;
            int pointIndex = 0;
            int j = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Any one of the four flags selects the package-inspection path; with all four
                    // false, the chart on a named sheet is inspected instead.
                    if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        // Saving first makes the file on disk hold the current state. The workbook
                        // is then closed without saving again and Excel is quit. The one-second
                        // pause and MemoryCleaner.Refresh run before the package is read from
                        // disk.
                        ExcelHost.ActiveWorkbook.Save();
                        string workbookPath = ExcelHost.ActiveWorkbook.FullName;
                        ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);
                        ExcelHost.Application2.Quit();
                        System.Threading.Thread.Sleep(1000);
                        MemoryCleaner.Refresh();
                        // When extraction fails, nothing below runs and a score of 0 is still
                        // reported at the end.
                        if (DynamicCallSites.ExtractPackage(workbookPath, extractFolder))
                        {
                            // First XML part, read from a decoded path inside the extraction
                            // folder. A missing document or a missing selected node ends the
                            // method with 0 and no report.
                            document = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(
                                360318));
                            if (document == null)
                                return 0;
                            node = document.selectSingleNode(StringTable.Decode(118519));
                            if (node == null)
                                return 0;
                            // ids and fileNames are parallel arrays that start with one empty slot
                            // at index 0, and entries are appended after it. As a result
                            // UpperBound equals the number of collected entries, and the matching
                            // loop below starts at 1.
                            string imageId = "";
                            string fileName = "";
                            string[] ids = null;
                            string[] fileNames = null;
                            string kind = "";
                Array.Resize< string >(ref
                            ids, 1);
                Array.Resize< string >(ref                            fileNames, 1);
                            i = 0;
                            // Each child element gets three passes over its attributes. The first
                            // pass takes the id, the second the file name, and the third appends
                            // the pair when a third decoded attribute name is present. Because the
                            // pair is complete before the append pass runs, attribute order inside
                            // the element does not matter.
                            while (i <= node.childNodes.length - 1)
                            {
                                // Cleared for each element, so an element lacking the id or
                                // file-name attribute appends empty strings rather than values
                                // left over from the previous element.
                                imageId = "";
                                fileName = "";
                                j = 0;
                                while (j <= node.childNodes.item[i].attributes.length - 1)
                                {
                                    if (MaintenanceRunner.StrComp(node.childNodes.item[i].attributes.item[j].nodeName,
                                        StringTable.Decode(
                                        26957), 1) == 0)
                                    {
                                        imageId = node.childNodes.item[i].attributes.item[j].nodeValue.ToString();
                                    }

                                    j = j + 1;
                                }

                                j = 0;
                                while (j <= node.childNodes.item[i].attributes.length - 1)
                                {
                                    if (MaintenanceRunner.StrComp(node.childNodes.item[i].attributes.item[j].nodeName,
                                            StringTable.Decode(
                                            321415), 1) == 0)
                                    {
                                        // Only the last path segment is kept. The file is later
                                        // looked up in a fixed decoded subfolder of the extraction
                                        // folder, whatever directory the attribute named.
                                        fileName = Path.GetFileName(node.childNodes.item[i].attributes.item[j].nodeValue.ToString());
                                    }

                                    j = j + 1;
                                }

                                j = 0;
                                while (j <= node.childNodes.item[i].attributes.length - 1)
                                {
                                    if (MaintenanceRunner.StrComp(node.childNodes.item[i].attributes.item[j].nodeName,
                                            StringTable.Decode(
                                            321478), 1) == 0)
                                    {
                    // Each array grows by one slot and the new last slot receives the current
                    // pair. Example: after two appends, ids is {"", id1, id2} and UpperBound is 2.
                    Array.Resize<string>(ref ids, (ids.GetUpperBound(0))+2);
                    Array.Resize<string>(ref fileNames, (fileNames.GetUpperBound(0))+2);
                                        ids[MaintenanceRunner.UpperBound(ids)] = imageId;
                                        fileNames[MaintenanceRunner.UpperBound(fileNames)] = fileName;
                                    }

                                    j = j + 1;
                                }

                                i = i + 1;
                            }

                            // The required entry count depends on StateHolder.AccessVersion: 5
                            // entries when it equals one decoded value, 3 otherwise. Any other
                            // count ends the method with 0 and no report, so one extra or missing
                            // entry fails the whole question.
                            if (StateHolder.AccessVersion.Equals(
                                StringTable.Decode(17179)))
                            {
                                if (MaintenanceRunner.UpperBound(ids) != 5)
                                    return 0;
                            }
                            else
                            {
                                if (MaintenanceRunner.UpperBound(ids) != 3)
                                    return 0;
                            }

                            // Second XML part, from another decoded path. Its matching children
                            // name the ids to look up and the kind of reference image each must
                            // equal.
                            document = null;
                            node = null;
                            document = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(360394));
                            if (document == null)
                                return 0;
                            node = document.selectSingleNode(StringTable.Decode(
                                371208));
                            // A missing document or node again ends the method with 0 and no
                            // report; score is reset to count only hash matches.
                            if (node == null)
                                return 0;
                            string actualHash = "";
                            string expectedHash = "";
                            score = 0;
                            for (i = 0; i <= node.childNodes.length - 1; i++)
                            {
                                // A child is considered only when its element name and the value
                                // read through GetNodeValue both equal decoded strings. kind then
                                // picks the reference file, and imageId is the id searched for
                                // among the collected entries.
                                if (node.childNodes.item[i].nodeName == StringTable.Decode(
                                        371293))
                                {
                                    if (DynamicCallSites.GetNodeValue(
                                            node.childNodes.item[i],
                                            StringTable.Decode(
                                            371304),
                                            StringTable.Decode(
                                            360770)) ==
                                        StringTable.Decode(
                                        360777))
                                    {
                                        kind = DynamicCallSites.GetAttributeValue(
                                            node.childNodes.item[i],
                                            StringTable.Decode(
                                            371369));
                                        imageId = "";
                                        fileName = "";
                                        imageId = DynamicCallSites.GetNodeValue(
                                            node.childNodes.item[i],
                                            StringTable.Decode(
                                            402515),
                                            StringTable.Decode(
                                            360587));
                                        // Index 0 is skipped because it is the empty starting
                                        // slot. Every collected entry with the same id is
                                        // compared, so duplicate ids can each add a point.
                                        for (j = 1; j <= MaintenanceRunner.UpperBound(ids); j++)
                                        {
                                            if (imageId == ids[j])
                                            {
                                                actualHash = "";
                                                expectedHash = "";
                                                // A new AuditSession supplies ComputeHash for both
                                                // sides. actualHash stays empty when the extracted
                                                // file is absent.
                                                AuditSession hasher = new AuditSession();
                                                if (System.IO.File.Exists(
                                                        extractFolder + StringTable.Decode(360788) + fileNames[j]))
                                                {
                                                    actualHash = hasher.ComputeHash(
                                                        extractFolder + StringTable.Decode(
                                                        360788) + fileNames[j]);
                                                }

                                                // kind values fall into three groups, each mapped to
                                                // one reference file under StateHolder.DatabasePath.
                                                // The same three files are the texture paths
                                                // expected on chart series 1, 2 and 3 in the other
                                                // branch. A missing reference file aborts the whole
                                                // method with 0 and no report, even if points were
                                                // already earned.
                                                if (kind == StringTable.Decode(
                                                        402564) ||
                                                    kind == StringTable.Decode(
                                                        402571) ||
                                                    kind == StringTable.Decode(
                                                        402578))
                                                {
                                                    if (!System.IO.File.Exists(
                                                            StateHolder.DatabasePath +
                                                            StringTable.Decode(
                                                            402585)))
                                                    {
                                                        return 0;
                                                    }

                                                    expectedHash = hasher.ComputeHash(
                                                        StateHolder.DatabasePath +
                                                        StringTable.Decode(
                                                        402585));
                                                }
                                                else if (kind == StringTable.Decode(
                                                             402634) ||
                                                         kind == StringTable.Decode(
                                                             402641))
                                                {
                                                    if (!System.IO.File.Exists(
                                                            StateHolder.DatabasePath +
                                                            StringTable.Decode(
                                                            402648)))
                                                    {
                                                        return 0;
                                                    }

                                                    expectedHash = hasher.ComputeHash(
                                                        StateHolder.DatabasePath +
                                                        StringTable.Decode(
                                                        402648));
                                                }
                                                else if (kind == StringTable.Decode(
                                                             402697) ||
                                                         kind == StringTable.Decode(
                                                             402704) ||
                                                         kind == StringTable.Decode(
                                                             402711))
                                                {
                                                    if (!System.IO.File.Exists(
                                                            StateHolder.DatabasePath +
                                                            StringTable.Decode(
                                                            402718)))
                                                    {
                                                        return 0;
                                                    }

                                                    expectedHash = hasher.ComputeHash(
                                                        StateHolder.DatabasePath +
                                                        StringTable.Decode(
                                                        402718));
                                                }

                                                // A point needs equal, non-empty hashes. A kind
                                                // outside the three groups leaves expectedHash
                                                // empty, and a missing extracted file leaves
                                                // actualHash empty, so neither case can score.
                                                if (actualHash == expectedHash && actualHash != null)
                                                {
                                                    if (actualHash != "")
                                                    {
                                                        score = score + 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        ((Excel._Workbook)ExcelHost.Application2.Workbooks[1]).Activate();
                        ((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[
                            StringTable.Decode(402767)])
                            .Select(Type.Missing);
                        ((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[
                                StringTable.Decode(402767)])
                            .Shapes.Item(1).Select(Type.Missing);
                        // Reached when all four flags are false. The first workbook is activated,
                        // the named sheet and its first shape are selected, and the chart is then
                        // read as the active chart of the first window, so the selection is what
                        // makes that chart available here.
                        Excel.Chart chart = ExcelHost.Application2.Windows[1]
                            .ActiveChart;
                        Excel.SeriesCollection series =
                            chart.SeriesCollection(Type.Missing) as Excel.SeriesCollection;
                        // Nothing scores unless the chart is a clustered column chart with exactly
                        // three series.
                        if (chart.ChartType == Excel.XlChartType.xlColumnClustered && series.Count == 3)
                        {
                            // Each point of series 1 can pass three checks: picture fill, texture
                            // path equal to the first reference file ignoring case, and stacked
                            // picture placement. The series earns one point only if every point
                            // passes all three. Example: 4 points need i to reach 12, and 11 earns
                            // nothing.
                            Excel.Points points = (Excel.Points)series.Item(1).Points(Type.Missing);
                            for (pointIndex = 1; pointIndex <= points.Count; pointIndex++)
                            {
                                if (points.Item(pointIndex).Fill.Type == MsoFillType.msoFillPicture)
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).Fill.TextureName.ToString().ToLower() ==
                                    (StateHolder.DatabasePath + StringTable.Decode(402585))
                                        .ToLower())
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).PictureType == Excel.XlChartPictureType.xlStack)
                                {
                                    i = i + 1;
                                }
                            }

                            // i equals points.Count times 3 only when no check failed, because
                            // each point adds at most 3. A series with no points gives 0 == 0 and
                            // earns the point.
                            if (i == points.Count * 3)
                            {
                                score = score + 1;
                            }

                            // i is reset so series 2 is judged only on its own points; its
                            // textures must match the second reference file.
                            i = 0;
                            points = (Excel.Points)series.Item(2).Points(Type.Missing);
                            for (pointIndex = 1; pointIndex <= points.Count; pointIndex++)
                            {
                                if (points.Item(pointIndex).Fill.Type == MsoFillType.msoFillPicture)
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).Fill.TextureName.ToString().ToLower() ==
                                    (StateHolder.DatabasePath + StringTable.Decode(402648)).ToLower())
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).PictureType == Excel.XlChartPictureType.xlStack)
                                {
                                    i = i + 1;
                                }
                            }

                            if (i == points.Count * 3)
                            {
                                score = score + 1;
                            }

                            // Same test for series 3 against the third reference file, so the
                            // chart branch scores at most 3.
                            i = 0;
                            points = (Excel.Points)series.Item(3).Points(Type.Missing);
                            for (pointIndex = 1; pointIndex <= points.Count; pointIndex++)
                            {
                                if (points.Item(pointIndex).Fill.Type == MsoFillType.msoFillPicture)
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).Fill.TextureName.ToString().ToLower() ==
                                    (StateHolder.DatabasePath + StringTable.Decode(402718)).ToLower())
                                {
                                    i = i + 1;
                                }

                                if (points.Item(pointIndex).PictureType == Excel.XlChartPictureType.xlStack)
                                {
                                    i = i + 1;
                                }
                            }

                            if (i == points.Count * 3)
                            {
                                score = score + 1;
                            }
                        }
                    }

                    // The score is reported together with its double as text, for example 3 and
                    // "6". Both branches reach this call unless they returned early.
                    if (ResultReporter.Report(questionIndex, score, (score + score).ToString().Trim()))
                        return 1;
                }
            }

            // Reached when no workbook is open, no workbook is active, or Report returns false.
            return 0;
        }

        /// <summary>
        /// Checks the A1 and B1 formulas of the active sheet against expected text assembled from
        /// decoded pieces joined by double-quote characters, and reports a score of 0 to 2.
        /// </summary>
        public static int ValidateHeaderCells(int questionIndex)
        {
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Both sides have every occurrence of one decoded substring removed before the
                    // comparison, so the cell may differ from the expected text only in that
                    // substring. A1 may end in either of two decoded tails, giving two accepted
                    // forms. Formula is read in A1-style notation, and the comparison is otherwise
                    // exact and case-sensitive.
                    if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 1]).Formula.ToString().Replace(
                            StringTable.Decode(20656), "") ==
                        StringTable.Decode(402778).Replace(
                            StringTable.Decode(20656), "") + '"' +
                        StringTable.Decode(402809)
                            .Replace(StringTable.Decode(20656), "") +
                        '"' +
                        StringTable.Decode(16030).Replace(
                            StringTable.Decode(20656), "") ||
                        ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 1]).Formula.ToString().Replace(
                            StringTable.Decode(20656), "") ==
                        StringTable.Decode(402778).Replace(
                            StringTable.Decode(20656), "") + '"' +
                        StringTable.Decode(402809)
                            .Replace(StringTable.Decode(20656), "") +
                        '"' +
                        StringTable.Decode(402822).Replace(
                            StringTable.Decode(20656), ""))
                    {
                        score = score + 1;
                        // B1 is examined only after A1 matches, using the same prefix with a third
                        // tail, so a correct B1 with a wrong A1 still scores 0.
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 2]).Formula.ToString().Replace(
                                StringTable.Decode(20656), "") ==
                            StringTable.Decode(402778).Replace(
                                StringTable.Decode(20656),
                                "") + '"' +
                            StringTable.Decode(402809)
                                .Replace(StringTable.Decode(20656),
                                    "") + '"' +
                            StringTable.Decode(402841).Replace(
                                StringTable.Decode(20656), ""))
                        {
                            score = score + 1;
                        }
                    }

                    // The reported text is six times the score, so 0, 1 and 2 give "0", "6" and
                    // "12".
                    if (ResultReporter.Report(questionIndex, score, (score + score + score + score + score + score).ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Checks the R1C1 formulas in columns B, C and D of rows 1 through 50 on the active sheet
        /// against one expected string per column.
        /// </summary>
        public static int ValidateFormulaRows2(int questionIndex)
        {
            int score = 0;
            int row = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    row = 1;
                    // R1C1 notation writes relative references as offsets, so a formula filled
                    // down a column reads the same in every row. That is why one expected string
                    // per column covers all 50 rows. Each matching cell adds a point on its own,
                    // giving 0 to 150.
                    for (row = 1; row <= 50; row++)
                    {
                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 2]).FormulaR1C1.ToString()
                                .Replace(StringTable.Decode(20656), "") ==
                            StringTable.Decode(402860).Replace(
                                StringTable.Decode(20656), ""))
                        {
                            score = score + 1;
                        }

                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 3]).FormulaR1C1.ToString()
                                .Replace(StringTable.Decode(20656), "") ==
                            StringTable.Decode(402893).Replace(
                                StringTable.Decode(20656), ""))
                        {
                            score = score + 1;
                        }

                        if (((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 4]).FormulaR1C1.ToString()
                                .Replace(StringTable.Decode(20656), "") ==
                            StringTable.Decode(402926).Replace(
                                StringTable.Decode(20656), ""))
                        {
                            score = score + 1;
                        }
                    }

                    // The reported text is twice the score, so a full 150 gives "300".
                    if (ResultReporter.Report(questionIndex, score, (score + score).ToString().Trim()))
                        return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Checks the A1 and B1 R1C1 formulas without regard to case. Only a B1 match adds to the
        /// score, so the result is 0 or 1.
        /// </summary>
        public static int ValidateHeaderFormula(int questionIndex)
        {
            int score = 0;
            string formula = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The cell text has the decoded substring removed and is lower-cased. The
                    // expected strings are only lower-cased, not stripped.
                    formula = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 1]).FormulaR1C1.ToString();
                    formula = formula.Replace(StringTable.Decode(20656), "")
                        .ToLower();
                    // A1 is accepted in two forms that differ in the prefix and the quoted middle
                    // but share the tail. A1 only gates the B1 check and earns nothing itself.
                    if (formula == (StringTable.Decode(402961) + '"' +
                        StringTable.Decode(403006) + '"' +
                        StringTable.Decode(16030)).ToLower() ||
                        formula == (StringTable.Decode(403013) + '"' +
                        StringTable.Decode(403058) + '"' +
                        StringTable.Decode(16030)).ToLower())
                    {
                        formula = ((Excel.Range)((Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 2]).FormulaR1C1.ToString();
                        formula = formula.Replace(StringTable.Decode(
                                20656), "").ToLower();
                        // B1 must equal the prefix of the second A1 form with a different quoted
                        // middle and the same tail.
                        if (formula == (StringTable.Decode(
                                403013) +
                            '"' +
                            StringTable.Decode(403067) +
                            '"' +
                            StringTable.Decode(
                                16030)).ToLower())
                        {
                            score = score + 1;
                        }
                    }

                    // The reported text is four times the score: "0" or "4".
                    if (ResultReporter.Report(questionIndex, score, (score + score + score + score).ToString().Trim())) return 1;
                }
            }

            return 0;
        }
    }
}
