/*
 * Scores the active Excel sheet against an expected filtered layout and passes the result to
 * ResultReporter.Report. Scoring runs only when a workbook is open and active, and a sheet that is
 * not in filter mode scores 0 but is still reported. The score builds in two stages. First, five
 * header cells (A50, B50, C50, A51, B51) are compared in a chain against strings chosen by
 * StateHolder.AccessVersion. Only if all five match are C51 and the hidden or visible state of
 * rows 1 to 43 then checked. A full pass scores 5 + 1 + 43 = 49.
 */
using System.Collections.Generic;

namespace Validation
{
    partial class WorkbookValidator
    {
        #region
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true, and 0 in every other case,
        /// including when no workbook is open. The return value therefore reflects the report call
        /// rather than the score. taskId is handed to Report unchanged.
        /// </summary>
        public static int CheckActiveSheet(int taskId)
        {
            // Running total of passed checks, from 0 up to 49. Each check adds exactly 1, so
            // header, C51 and row checks all weigh the same.
            int score = 0;
            // With no open workbooks the method goes straight to returning 0, and Report is never
            // called.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                // A null ActiveWorkbook likewise skips both the scoring and the report.
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // FilterMode is true while the sheet is in filter mode. Without it every check
                    // below is skipped, and Report then receives score 0 and the string "0".
                    if (ExcelHost.ActiveWorkbook.ActiveSheet.FilterMode)
                    {
                        // The header lookups go through this local, while the C51 and row checks
                        // below read ExcelHost.ActiveWorkbook.ActiveSheet again directly. Both
                        // name the active sheet.
                        Microsoft.Office.Interop.Excel.Worksheet sheet = ExcelHost.ActiveWorkbook.ActiveSheet;//HARDCODED
                        // Maps a StateHolder.AccessVersion value to the five header strings
                        // expected for that version, in the order A50, B50, C50, A51, B51.
                        Dictionary<string, string[]> expected = new Dictionary<string, string[]>();//HARDCODED
                        // Dictionary.Add throws if a key is already present, so the four decoded
                        // keys must be distinct for this table to be built.
                        expected.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(222125), StringTable.Decode(377025), StringTable.Decode(135139), StringTable.Decode(341286), StringTable.Decode(394882) });
                        // This entry and the next hold the same five decoded strings at every
                        // index, so those two versions expect an identical header.
                        expected.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(340411), StringTable.Decode(281320), StringTable.Decode(135420), StringTable.Decode(394893), StringTable.Decode(33326) });
                        expected.Add(StringTable.Decode(2416), new string[] { StringTable.Decode(340411), StringTable.Decode(281320), StringTable.Decode(135420), StringTable.Decode(394893), StringTable.Decode(33326) });
                        // The lookups below use the Dictionary indexer, which throws
                        // KeyNotFoundException when the key is absent. StateHolder.AccessVersion
                        // must therefore equal one of these four keys before this method runs.
                        expected.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(151622), StringTable.Decode(394912), StringTable.Decode(348260), StringTable.Decode(394923), StringTable.Decode(394940) });

                        // Cells is indexed row first, then column, both starting at 1, so [50, 1]
                        // is A50.
                        Microsoft.Office.Interop.Excel.Range cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[50, 1];//HARDCODED
                        // Becomes true only after all five header cells have matched. It gates
                        // every later check, so any header mismatch caps the score at 4.
                        bool headerMatches = false;//HARDCODED
                        // The header checks are nested, so a mismatch stops all later header
                        // checks. For example, if A50 and B50 match but C50 does not, the header
                        // part scores 2. The comparison ignores case, and an empty cell is read
                        // as an empty string, so it scores as a mismatch.
                        if (string.Compare(expected[StateHolder.AccessVersion][0], System.Convert.ToString((object)cell.Value), true) == 0)//HARDCODED
                        {
                            // First header point, earned when A50 matches index 0 of the version's
                            // array.
                            score += 1;
                            // B50 is read only after A50 passed, and is compared with index 1.
                            cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[50, 2];
                            if (string.Compare(expected[StateHolder.AccessVersion][1], System.Convert.ToString((object)cell.Value), true) == 0)
                            {
                                // Second header point. With A50 and B50 matched, the chain moves
                                // on to C50 and index 2.
                                score += 1;
                                cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[50, 3];
                                if (string.Compare(expected[StateHolder.AccessVersion][2], System.Convert.ToString((object)cell.Value), true) == 0)
                                {
                                    score += 1;
                                    // The header wraps onto a second row. After three cells on row
                                    // 50 the chain moves to A51 for index 3, then to B51 for index
                                    // 4.
                                    cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[51, 1];
                                    if (string.Compare(expected[StateHolder.AccessVersion][3], System.Convert.ToString((object)cell.Value), true) == 0)
                                    {
                                        // Fourth header point. Only B51 is left before the later
                                        // checks are unlocked.
                                        score += 1;
                                        cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[51, 2];
                                        if (string.Compare(expected[StateHolder.AccessVersion][4], System.Convert.ToString((object)cell.Value), true) == 0)
                                        {
                                            // Fifth header point. With all five, the score is 5
                                            // before C51 and the rows are examined.
                                            score += 1;
                                            headerMatches = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Everything in this block runs only with a complete header. Its 44 checks
                        // (C51 plus rows 1 to 43) therefore never add to a partial header score.
                        if (headerMatches)
                        {
                            // Unlike the header checks, C51 is compared with == as strings, so
                            // case and exact formatting must match. An empty C51 is read as an
                            // empty string and scores as a mismatch.
                            if (System.Convert.ToString((object)((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Cells[51, 3]).Value) == StringTable.Decode(394955))
                            {
                                // One point for C51. A mismatch here does not stop the row checks
                                // that follow.
                                score += 1;
                            }
                            //Row 1 Visible
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[1, System.Type.Missing]).Height > 0)
                            {
                                // Each row is read whole through Rows[n, Type.Missing], where
                                // Type.Missing fills the optional second index for COM. Every row
                                // check stands alone, so a failure on one row still lets the rest
                                // score. A row counts as hidden when its Height is exactly 0 and
                                // as visible when its Height is above 0.
                                score += 1;
                            }
                            //Row 2 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[2, System.Type.Missing]).Height == 0)
                            {
                                // Of rows 1 to 43, five must stay visible (1, 21, 24, 31 and 43).
                                // The other 38 must be hidden: 2 to 20, 22 to 23, 25 to 30 and 32
                                // to 42.
                                score += 1;
                            }
                            //Row 3 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[3, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 4 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[4, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 5 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[5, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 6 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[6, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 7 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[7, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 8 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[8, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 9 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[9, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 10 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[10, System.Type.Missing]).Height == 0)
                            {
                                // Worked example: if everything matches except that row 10 still
                                // shows, the total is 5 + 1 + 42 = 48.
                                score += 1;
                            }
                            //Row 11 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[11, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 12 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[12, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 13 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[13, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 14 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[14, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 15 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[15, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 16 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[16, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 17 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[17, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 18 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[18, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 19 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[19, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 20 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[20, System.Type.Missing]).Height == 0)
                            {
                                // Row 20 ends the first hidden run of 19 rows, 2 to 20.
                                score += 1;
                            }
                            //Row 21 Visible
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[21, System.Type.Missing]).Height > 0)
                            {
                                // Row 21 is the first row required to stay visible after that run,
                                // so a filter that also hides it loses this point.
                                score += 1;
                            }
                            //Row 22 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[22, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 23 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[23, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 24 Visible
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[24, System.Type.Missing]).Height > 0)
                            {
                                // Row 24 is visible between the short hidden run 22 to 23 and the
                                // run 25 to 30.
                                score += 1;
                            }
                            //Row 25 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[25, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 26 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[26, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 27 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[27, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 28 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[28, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 29 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[29, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 30 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[30, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 31 Visible
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[31, System.Type.Missing]).Height > 0)
                            {
                                // Row 31 must show, separating the hidden run 25 to 30 from the
                                // eleven hidden rows 32 to 42.
                                score += 1;
                            }
                            //Row 32 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[32, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 33 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[33, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 34 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[34, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 35 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[35, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 36 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[36, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 37 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[37, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 38 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[38, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 39 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[39, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 40 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[40, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 41 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[41, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 42 Hidden
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[42, System.Type.Missing]).Height == 0)
                            {
                                score += 1;
                            }
                            //Row 43 Visible
                            if (((Microsoft.Office.Interop.Excel.Range)ExcelHost.ActiveWorkbook.ActiveSheet.Rows[43, System.Type.Missing]).Height > 0)
                            {
                                // Row 43 is the last row checked. Rows after it add nothing, which
                                // caps the score at 49.
                                score += 1;
                            }
                        }
                    }
                    // Report receives the raw score and, as its third argument, three times the
                    // score as a string. A full pass of 49 sends "147", and a sheet not in filter
                    // mode sends 0 and "0". Report is called whenever an active workbook exists,
                    // whatever the score.
                    if (ResultReporter.Report(taskId, score, (score + score + score).ToString().Trim()))
                    {
                        // The value 1 is returned only when Report returns true.
                        return 1;
                    }
                }
            }
            // Reached when there is no open or active workbook, or when Report returns false.
            return 0;
        }
        #endregion
    }
}
