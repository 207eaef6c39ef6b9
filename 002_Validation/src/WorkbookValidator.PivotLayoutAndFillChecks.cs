/*
 * Grades a spreadsheet task by inspecting the Excel workbook open through ExcelHost: pivot table
 * layout, the text of fixed cells, cell fill colors and the contents of fixed columns. Each public
 * method follows the same path. It checks that a workbook is open and active, then picks the
 * expected sheet, range or field names by StateHolder.AccessVersion ("cst", "gfs" or any other
 * value). It then builds a score s and passes questionIndex, s and a text value built from the
 * outcome to ResultReporter.Report. The method returns 1 when Report returns true and 0 otherwise,
 * and Report is not called at all when no workbook is open or active. The two pivot checks share
 * FirstPivotTable to find the table.
 */
using System;
namespace Validation {
    partial class WorkbookValidator {
        /// <summary>
        /// Scores 2 when the first pivot table has the expected source range, exactly three visible
        /// fields, one column field, one row field and one data field with the expected names, and
        /// a data number format of 0.000%. Any failed condition leaves s at 0. The expected names
        /// and ranges differ per AccessVersion.
        /// </summary>
        public static int ValidatePivotTableLayout(int questionIndex) {
            int s = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // The pivot is looked up only after the workbook checks pass, and a first
                    // worksheet without a pivot table yields null here rather than an exception.
                    Microsoft.Office.Interop.Excel.PivotTable Pivot = FirstPivotTable();
                    if (Pivot == null) {
                        // A missing pivot table is reported with score 0 and text "0", the same
                        // pair a failed layout produces below, so Report cannot tell the two cases
                        // apart.
                        return ResultReporter.Report(questionIndex, 0, "0") ? 1 : 0;
                    }
                    // The four collections are read once and reused by whichever version branch
                    // runs.
                    Microsoft.Office.Interop.Excel.PivotFields fields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.VisibleFields;
                    Microsoft.Office.Interop.Excel.PivotFields colFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.ColumnFields;
                    Microsoft.Office.Interop.Excel.PivotFields rowFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.RowFields;
                    Microsoft.Office.Interop.Excel.PivotFields dataFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.DataFields;
                    // Only this branch requires the number format to equal 0.000% exactly. The gfs
                    // and fallback branches accept any format text that contains 0.000%, so a
                    // format such as "0.000%;-0.000%" passes there but not here.
                    if (StateHolder.AccessVersion == "cst") {
                        // SourceData is compared as text to one exact range string, so a source
                        // covering one more or one fewer row fails the whole branch.
                        if (Pivot.SourceData.ToString() == "'Average of Deviation'!$B$4:$C$23") {
                            if (fields.Count == 3 && colFields.Count == 1) {
                                if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "Shift") {
                                    if (rowFields.Count == 1) {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "BGRS_AGL") {
                                            if (dataFields.Count == 1) {
                                                if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).Name.ToString() == "Average of Normalized STR") {
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).NumberFormat.ToString() == "0.000%") {
                                                        s++;
                                                        // Two increments give s = 2 on a full match, which
                                                        // Report below receives with the text "10".
                                                        s++;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (StateHolder.AccessVersion == "gfs") {
                        // Either of two source ranges is accepted for gfs, and all other
                        // conditions in this branch are the same for both.
                        if (Pivot.SourceData.ToString() == "'Old Test'!$A$4:$C$24" || Pivot.SourceData.ToString() == "'2 Weeks Customer Response'!$G$4:$I$25") {
                            if (fields.Count == 3 && colFields.Count == 1) {
                                if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "GFAB_PRODUCT_GROUP") {
                                    if (rowFields.Count == 1) {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "UNIT") {
                                            if (dataFields.Count == 1) {
                                                if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).Name.ToString() == "Deviation %") {
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).NumberFormat.ToString().Contains("0.000%")) {
                                                        s++;
                                                        s++;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (Pivot.SourceData.ToString() == "'Matrix RAW'!$A$4:$C$28") {
                        // Reached for any AccessVersion other than cst or gfs, but only when the
                        // source range matches; otherwise s stays 0. The visible-field and
                        // column-field counts are tested in separate ifs here, with the same
                        // effect as the combined test in the other branches.
                        if (fields.Count == 3) {
                            if (colFields.Count == 1) {
                                if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "Answer Group") {
                                    if (rowFields.Count == 1) {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "Block Number") {
                                            if (dataFields.Count == 1) {
                                                if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).Name.ToString() == "BGRS Score") {
                                                    if (((Microsoft.Office.Interop.Excel.PivotField)dataFields.Item(1)).NumberFormat.ToString().Contains("0.000%")) {
                                                        s++;
                                                        s++;

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The text passed with the score is five times s. A full match sends s = 2
                    // with "10", and any failure sends s = 0 with "0". The method returns 1 only
                    // if Report accepts the pair.
                    if (ResultReporter.Report(questionIndex, s, (s + s + s + s + s).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            // Also reached when Report returns false, not only when no workbook is open or active.
            return 0;
        }
        // The first pivot table on the first worksheet, or null when that sheet has none.
        private static Microsoft.Office.Interop.Excel.PivotTable FirstPivotTable() {
            try {
                // Application.Worksheets is the active workbook's collection, and chart sheets do
                // not count toward index 1. Any exception here, not only a missing pivot table, is
                // turned into null.
                return (Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Worksheets[1]).PivotTables(1);
            } catch {
                return null;
            }
        }
        /// <summary>
        /// Scores 3 when the pivot table has the expected source, four visible fields, one column
        /// field, two row fields and one data field, and two fixed cells hold the expected label
        /// text. Unlike ValidatePivotTableLayout, only the column field and the first row field are
        /// checked by name, and the data field is checked by count alone.
        /// </summary>
        public static int ValidatePivotWithCellChecks(int questionIndex) {
            int s = 0;
            string cellText = "";
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    Microsoft.Office.Interop.Excel.PivotTable Pivot = FirstPivotTable();
                    if (Pivot == null) {
                        return ResultReporter.Report(questionIndex, 0, "0") ? 1 : 0;
                    }
                    Microsoft.Office.Interop.Excel.PivotFields fields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.VisibleFields;
                    Microsoft.Office.Interop.Excel.PivotFields colFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.ColumnFields;
                    Microsoft.Office.Interop.Excel.PivotFields rowFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.RowFields;
                    Microsoft.Office.Interop.Excel.PivotFields dataFields = (Microsoft.Office.Interop.Excel.PivotFields)Pivot.DataFields;
                    // Each version reads its label cells from a different place. The cst branch
                    // uses the sheet named Summary, the gfs branch uses the first sheet, and the
                    // fallback uses Old Test.
                    if (StateHolder.AccessVersion == "cst") {
                        if (Pivot.SourceData.ToString() == "'Store Data'!$A$4:$D$24") {
                            if (fields.Count == 4 && colFields.Count == 1) {
                                if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "Shift") {
                                    // Two row fields are required, yet only Item(1) is compared by
                                    // name below, so the second row field may be anything.
                                    if (rowFields.Count == 2) {
                                        if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "BGRS_AGL") {
                                            if (dataFields.Count == 1) {
                                                // Value is null on an empty cell, so an empty S47 or
                                                // P48 reads as empty text and the check simply
                                                // fails.
                                                if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets["Summary"]).Range["S47"].Value) == "Sum of Bonus Q3") {
                                                    // Reached only when S47 matched, so both labels must
                                                    // be present. A match on only one of them still
                                                    // scores 0.
                                                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets["Summary"]).Range["P48"].Value) == "Baseline (STR 78%)") {
                                                        s++;
                                                        s++;
                                                        // Three increments give s = 3, reported with the
                                                        // text "15".
                                                        s++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (StateHolder.AccessVersion == "gfs") {
                        if (Pivot.SourceData.ToString() == "'new test'!$A$4:$C$25" || Pivot.SourceData.ToString() == "'2 Weeks Customer Response'!$A$4:$C$26") {
                            if (fields.Count == 4) {
                                if (colFields.Count == 1) {
                                    if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "GFAB_PRODUCT_GROUP") {
                                        if (rowFields.Count == 2) {
                                            if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "UNIT") {
                                                if (dataFields.Count == 1) {
                                                    // Reads are wrapped so that an empty or missing cell
                                                    // leaves cellText unchanged. The following equality check
                                                    // then simply fails instead of throwing.
                                                    try {
                                                        cellText = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[1]).Range["V37"].Value.ToString();
                                                    } catch {
                                                    }
                                                    // V38 is read only after V37 matches, and cellText is
                                                    // reused for it. Each check sees only the value read
                                                    // just before it.
                                                    if (cellText == "Bonus Q1") {
                                                        try {
                                                            cellText = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[1]).Range["V38"].Value.ToString();
                                                        } catch {
                                                        }
                                                        if (cellText == "Bonus Q2") {
                                                            s++;
                                                            s++;
                                                            s++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (Pivot.SourceData.ToString() == "'GFS'!$A$4:$D$25" && fields.Count == 4) {
                        // The fallback folds the source and visible-field tests into one
                        // condition. Any version other than cst or gfs with a different source or
                        // field count leaves s at 0.
                        if (colFields.Count == 1) {
                            if (((Microsoft.Office.Interop.Excel.PivotField)colFields.Item(1)).Name.ToString() == "Answer Group") {
                                if (rowFields.Count == 2) {
                                    if (((Microsoft.Office.Interop.Excel.PivotField)rowFields.Item(1)).Name.ToString() == "Block Number") {
                                        if (dataFields.Count == 1) {
                                            // The labels for this branch are in column W of the
                                            // sheet named Old Test, one row lower than the gfs
                                            // labels in column V, and must read Bonus Q2 then
                                            // Bonus Q3.
                                            try {
                                                cellText = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets["Old Test"]).Range["W38"].Value.ToString();
                                            } catch {

                                            }
                                            if (cellText == "Bonus Q2") {
                                                try {
                                                    cellText = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets["Old Test"]).Range["W39"].Value.ToString();
                                                } catch {
                                                }
                                                if (cellText == "Bonus Q3") {
                                                    s++;
                                                    s++;
                                                    s++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reported the same way as the layout check, with five times s as text: "15"
                    // for a full match and "0" otherwise.
                    if (ResultReporter.Report(questionIndex, s, (s + s + s + s + s).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks, the same way for every AccessVersion, that the first sheet's O48 reads Original
        /// and P48 reads Baseline (STR 78%). Both must match for s = 2.
        /// </summary>
        public static int ValidateSheetCellPair(int questionIndex) {
            int s = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // Value is null on an empty cell, so it reads as empty text and the check
                    // simply fails, like the guarded reads in the methods above.
                    if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[1]).Range["O48"].Value) == "Original") {
                        // P48 is read only after O48 matches, so a correct P48 alone scores
                        // nothing.
                        if (Convert.ToString((object)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[1]).Range["P48"].Value) == "Baseline (STR 78%)") {
                            s++;
                            s++;
                        }
                    }
                    // Here the text is four times s rather than five: "8" for a match and "0"
                    // otherwise.
                    if (ResultReporter.Report(questionIndex, s, (s + s + s + s).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Scores 1 when D27 on the version's data sheet has a fill color and D10 on the same sheet
        /// does not. Because of the order of the two tests, D10 is read only when D27 is colored.
        /// </summary>
        public static int ValidateCellInteriorColor(int questionIndex) {
            int s = 0;
            string sheetName = "";
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {

                    // CountUncoloredRows and ValidateFormulaRows make the same three-way sheet
                    // choice. Unlike the pivot checks, the fallback here is the sheet Old Test.
                    if (StateHolder.AccessVersion == "cst") {
                        sheetName = "Store Data";
                    } else if (StateHolder.AccessVersion == "gfs") {
                        sheetName = "GFS";
                    } else {
                        sheetName = "Old Test";
                    }
                    // Cells takes row then column, so [27, 4] is D27. 16777215 is 0xFFFFFF, the
                    // value Excel reports for a white or unfilled cell, so any other fill color
                    // passes. Sheets is taken from ActiveWorkbook here rather than from
                    // Application2.
                    if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[sheetName]).Cells[27, 4]).Interior.Color != 16777215.0) {
                        // Cells[10, 4] is D10, which must be white or unfilled. A pass gives s =
                        // 1, reported below with the text "4".
                        if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[sheetName]).Cells[10, 4]).Interior.Color == 16777215.0) {
                            s++;
                        }
                    }
                    if (ResultReporter.Report(questionIndex, s, (s + s + s + s).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Adds the row number of each cell in D5:D27 whose fill is not 16777215, so the score
        /// reflects which rows are colored rather than how many. For example, coloring rows 5 and 7
        /// gives s = 12 and the text "48".
        /// </summary>
        public static int CountUncoloredRows(int questionIndex) {
            int s = 0;
            string sheetName = "";
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    if (StateHolder.AccessVersion == "cst") {
                        sheetName = "Store Data";
                    } else if (StateHolder.AccessVersion == "gfs") {
                        sheetName = "GFS";
                    } else {
                        sheetName = "Old Test";
                    }
                    s = 0;
                    // Rows 5 through 27 inclusive are 23 cells. If all are colored, the sum is 368
                    // and the text sent is "1472".
                    for (int r = 5; r <= 27; r++) {
                        if ((double)((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel.Workbook)ExcelHost.ActiveWorkbook).Sheets[sheetName]).Cells[r, 4]).Interior.Color != 16777215.0) {
                            s = s + r;
                        }
                    }
                    // The reported text is four times the row sum. A column with no colored cells
                    // gives s = 0 and "0".
                    if (ResultReporter.Report(questionIndex, s, (s + s + s + s).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Walks V5:V16 on the version's data sheet and reports whether any cell there holds
        /// something other than the five accepted labels. The score only records whether the walk
        /// finished: 1 normally and 2 when it threw.
        /// </summary>
        public static int ValidateFormulaRows(int questionIndex) {
            int s = 0;
            int r = 0;
            string sheetName = "";
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    // foundMismatch starts false and is only ever set to true, so one bad cell
                    // anywhere in the range decides the result. The loop does not stop early.
                    bool foundMismatch = false;
                    sheetName = "";
                    if (StateHolder.AccessVersion == "cst") {
                        sheetName = "Store Data";
                    } else if (StateHolder.AccessVersion == "gfs") {
                        sheetName = "GFS";
                    } else {
                        sheetName = "Old Test";
                    }
                    try {
                        // Each comparison looks up the sheet and reads FormulaR1C1 again, so a
                        // cell can be read up to five times. An empty cell gives empty text, which
                        // matches no label and sets foundMismatch.
                        for (r = 5; r <= 16; r++) {
                            // FormulaR1C1 returns a constant's own text when the cell holds no
                            // formula. Any cell in V5:V16 whose text is not one of these fixed
                            // labels sets foundMismatch, so foundMismatch ends up true when something else, such as a
                            // formula, appears there.
                            if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[sheetName]).Range["V" + r.ToString()].FormulaR1C1.ToString() != "0%" && ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[sheetName]).Range["V" + r.ToString()].FormulaR1C1.ToString() != "STR EC =< 0%") {
                                if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[sheetName]).Range["V" + r.ToString()].FormulaR1C1.ToString() != "STR 79% to 95%") {
                                    if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[sheetName]).Range["V" + r.ToString()].FormulaR1C1.ToString() != "STR 96% to 100%") {
                                        if (((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[sheetName]).Range["V" + r.ToString()].FormulaR1C1.ToString() != "STR Greater THAN 100%") {
                                            foundMismatch = true;
                                        }
                                    }
                                }
                            }
                        }
                    } catch {
                        // Any exception, such as no sheet existing under the chosen name, adds an
                        // extra point and forces foundMismatch to true, so Report sees s = 2 with
                        // "True".
                        s++;
                        foundMismatch = true;
                    }
                    // This increment runs on every path, so s is 1 after a walk without an
                    // exception and 2 after one, whatever the cells contain.
                    s++;
                    // Here the expected string is foundMismatch as text ("True" or "False"), not a multiple of
                    // the score.
                    if (ResultReporter.Report(questionIndex, s, foundMismatch.ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Compares columns L and M on rows 2 to 201 of the first sheet. It reports True when some
        /// row differs or L holds a formula, and False when all 200 rows match as plain values. As
        /// in ValidateFormulaRows, the score only records whether an exception occurred, 1 or 2.
        /// </summary>
        public static int ValidateFormulaMismatch(int questionIndex) {
            int s = 0;
            int r = 0;
            // The clipboard is cleared on every call, before the workbook checks, so this happens
            // even when no workbook is open. System.Windows.Clipboard must be called from a
            // single-threaded apartment thread.
            System.Windows.Clipboard.Clear();
            if (ExcelHost.Application2.Workbooks.Count > 0) {
                if (ExcelHost.ActiveWorkbook != null) {
                    bool foundMismatch = false;
                    try {
                        Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.Application2.Sheets[1];
                        // Values are compared as ToString text, so L holding the number 1 and M
                        // holding the text 1 count as equal.
                        for (r = 2; r <= 201; r++) {
                            // A row counts as wrong if column L holds a formula or its value text
                            // differs from column M. The loop stops at the first such row in 2 to
                            // 201. An empty L or M cell makes Value null and throws, which lands
                            // in the catch and also sets foundMismatch.
                            if ((bool)ws.Range["L" + r.ToString()].HasFormula == true || ws.Range["L" + r.ToString()].Value.ToString() != ws.Range["M" + r.ToString()].Value.ToString()) {
                                foundMismatch = true;
                                break;
                            }
                        }
                    } catch {
                        // As in ValidateFormulaRows, an exception, including the one from an empty
                        // L or M cell, leads to s = 2 with "True".
                        s++;
                        foundMismatch = true;
                    }
                    // s ends at 1 whenever the loop finished without an exception, whether it
                    // stopped at a break or ran through row 201.
                    s++;
                    // For example, Report receives s = 1 with "False" when all 200 rows matched,
                    // and s = 1 with "True" when the loop stopped at a bad row.
                    if (ResultReporter.Report(questionIndex, s, foundMismatch.ToString().Trim())) {
                        return 1;
                    }
                }
            }
            return 0;
        }

    }
}
