/*
 * Scores an open workbook against one of five expected table layouts, chosen by
 * StateHolder.AccessVersion, and passes the score to ResultReporter.Report. The layouts are held
 * in a table that maps each version key to twelve expected strings: header texts, one text prefix
 * and several fill colours. StateHolder.ChartType decides where the scored table is read. It is
 * either the second sheet of the active workbook or the first sheet of another open workbook,
 * which is stored in ExcelHost.TargetWorkbook. Both paths also add points for cells that are empty
 * or filled as required on the active workbook's first sheet.
 */
using System;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns 1 only when a score was computed and ResultReporter.Report returned true for it.
        /// Every other outcome returns 0.
        /// </summary>
        public static int MatchWorkbook(int taskNumber)
        {
            // d is the running score, starting at zero. k and e are loop counters that are reused
            // by each of the loops below.
            int d = 0, e = 0, k = 0;
            // Layout of each twelve-entry array: [0] and [2] are the exact texts for A1 and B1,
            // and [1] is the fill colour both header cells share. [3] is the prefix that each of
            // A2 to A7 must start with, and [4] is their fill colour. [5] and [7] to [11] are the
            // exact texts for B2 to B7, and [6] is their fill colour. Looking up a key that is not
            // in the table throws KeyNotFoundException, so AccessVersion must be one of these five
            // keys.
            System.Collections.Generic.Dictionary<string, string[]> q = new System.Collections.Generic.Dictionary<string, string[]>();
            q.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(271601), StringTable.Decode(354646), StringTable.Decode(352916), StringTable.Decode(347127), StringTable.Decode(351800), StringTable.Decode(350498), StringTable.Decode(351896), StringTable.Decode(350519), StringTable.Decode(184035), StringTable.Decode(354657), StringTable.Decode(350563), StringTable.Decode(354674) });
            // This key carries the same expected list as the one above, so both versions are
            // scored identically.
            q.Add(StringTable.Decode(2416), new string[] { StringTable.Decode(271601), StringTable.Decode(354646), StringTable.Decode(352916), StringTable.Decode(347127), StringTable.Decode(351800), StringTable.Decode(350498), StringTable.Decode(351896), StringTable.Decode(350519), StringTable.Decode(184035), StringTable.Decode(354657), StringTable.Decode(350563), StringTable.Decode(354674) });
            q.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(271601), StringTable.Decode(354646), StringTable.Decode(353002), StringTable.Decode(347127), StringTable.Decode(351800), StringTable.Decode(346930), StringTable.Decode(354697), StringTable.Decode(346864), StringTable.Decode(346893), StringTable.Decode(346975), StringTable.Decode(346949), StringTable.Decode(346904) });
            q.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(354712), StringTable.Decode(354646), StringTable.Decode(353030), StringTable.Decode(347134), StringTable.Decode(351800), StringTable.Decode(347076), StringTable.Decode(354697), StringTable.Decode(347021), StringTable.Decode(347042), StringTable.Decode(347110), StringTable.Decode(350574), StringTable.Decode(347057) });
            q.Add(StringTable.Decode(2012), new string[] { StringTable.Decode(354717), StringTable.Decode(354646), StringTable.Decode(353057), StringTable.Decode(354722), StringTable.Decode(351800), StringTable.Decode(354727), StringTable.Decode(351896), StringTable.Decode(354750), StringTable.Decode(347042), StringTable.Decode(354771), StringTable.Decode(350585), StringTable.Decode(354786) });
            // With no workbook open, or no active workbook, nothing is read and the method falls
            // through to return 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // The value 10001 selects the single-workbook case. Here the scored table is
                    // on the second sheet of the active workbook, and the emptiness checks use its
                    // first sheet.
                    if (StateHolder.ChartType == 10001)
                    {
                        d = 0;
                        // Each matching value scores 2 and each matching colour scores 1. Values
                        // are compared as text, so an empty cell whose Value is null reads as ""
                        // and scores zero. Header and body checks total 21
                        // points for values and colours across rows 1 to 7, giving 14 x 2 + 14 x 1
                        // = 42.
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[1, 1].Value) == q[StateHolder.AccessVersion][0]) d += 2;
                        // The colour is compared as the text form of Interior.Color, so an
                        // expected entry matches only if it equals that text exactly.
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[1, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][1]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[1, 2].Value) == q[StateHolder.AccessVersion][2]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[1, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][1]) d += 1;
                        // Column A cells only need to begin with the shared prefix at index 3, so
                        // any text after the prefix still scores. Column B cells must match their
                        // own entry exactly.
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[2, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[2, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[2, 2].Value) == q[StateHolder.AccessVersion][5]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[2, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[3, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[3, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[3, 2].Value) == q[StateHolder.AccessVersion][7]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[3, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[4, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[4, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[4, 2].Value) == q[StateHolder.AccessVersion][8]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[4, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[5, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[5, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[5, 2].Value) == q[StateHolder.AccessVersion][9]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[5, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[6, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[6, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[6, 2].Value) == q[StateHolder.AccessVersion][10]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[6, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[7, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[7, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[2].Cells[7, 2].Value) == q[StateHolder.AccessVersion][11]) d += 2;
                        if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[7, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        // The 14 cells in A2:B8 of the first sheet score 1 each when empty, adding
                        // up to 14.
                        for (k = 2; k <= 8; k++) for (e = 1; e <= 2; e++) { if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[k, e].Value == null) d += 1; }
                        // In rows 1 to 10 of column C, each blank cell on the scored sheet and
                        // each filled cell on the first sheet scores 1, adding up to 20.
                        for (e = 1; e <= 10; e++) { if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[e, 3].Value == null) d += 1; if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[e, 3].Value != null) d += 1; }
                        // A1:E8 row 8 on the scored sheet scores 1 per blank cell, and row 9
                        // columns A to E on the first sheet scores 1 per filled cell, adding up to
                        // 10. A full score is therefore 42 + 14 + 20 + 10 = 86.
                        for (e = 1; e <= 5; e++) { if (ExcelHost.ActiveWorkbook.Sheets[2].Cells[8, e].Value == null) d += 1; if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[9, e].Value != null) d += 1; }
                        // Report receives the score and, as text, twice the score. For example, a
                        // full score of 86 is sent with "172". If Report returns false, control
                        // falls through to return 0.
                        if (ResultReporter.Report(taskNumber, d, (d + d).ToString().Trim())) return (1);
                    }
                    else
                    {
                        // Workbooks are matched by FullName. If the first workbook is the active
                        // one, the second becomes the target; otherwise the first does. For
                        // example, with the third workbook active, the target is the first. The
                        // choice is written to ExcelHost.TargetWorkbook, so it stays set after
                        // this method returns.
                        if (ExcelHost.Application2.Workbooks[1].FullName == ExcelHost.ActiveWorkbook.FullName) ExcelHost.TargetWorkbook = ExcelHost.Application2.Workbooks[2];
                        else ExcelHost.TargetWorkbook = ExcelHost.Application2.Workbooks[1];
                        d = 0;
                        // These are the same fourteen value and colour checks as in the other
                        // branch, with the same array indices, but they read the target workbook's
                        // first sheet.
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[1, 1].Value) == q[StateHolder.AccessVersion][0]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[1, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][1]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[1, 2].Value) == q[StateHolder.AccessVersion][2]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[1, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][1]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[2, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[2, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[2, 2].Value) == q[StateHolder.AccessVersion][5]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[2, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[3, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[3, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[3, 2].Value) == q[StateHolder.AccessVersion][7]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[3, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[4, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[4, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[4, 2].Value) == q[StateHolder.AccessVersion][8]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[4, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[5, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[5, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[5, 2].Value) == q[StateHolder.AccessVersion][9]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[5, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[6, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[6, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[6, 2].Value) == q[StateHolder.AccessVersion][10]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[6, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[7, 1].Value).StartsWith(q[StateHolder.AccessVersion][3])) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[7, 1].Interior.Color.ToString() == q[StateHolder.AccessVersion][4]) d += 1;
                        if (Convert.ToString((object)ExcelHost.TargetWorkbook.Sheets[1].Cells[7, 2].Value) == q[StateHolder.AccessVersion][11]) d += 2;
                        if (ExcelHost.TargetWorkbook.Sheets[1].Cells[7, 2].Interior.Color.ToString() == q[StateHolder.AccessVersion][6]) d += 1;
                        // The emptiness checks here still read the active workbook's first sheet.
                        // The column C and row 8 checks read the target's first sheet instead, so
                        // the two sheets being compared live in different workbooks.
                        for (k = 2; k <= 8; k++) for (e = 1; e <= 2; e++) { if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[k, e].Value == null) d += 1; }
                        for (e = 1; e <= 10; e++) { if (ExcelHost.TargetWorkbook.Sheets[1].Cells[e, 3].Value == null) d += 1; if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[e, 3].Value != null) d += 1; }
                        for (e = 1; e <= 5; e++) { if (ExcelHost.TargetWorkbook.Sheets[1].Cells[8, e].Value == null) d += 1; if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[9, e].Value != null) d += 1; }
                        // The scoring and return rule match the other branch, so the maximum here
                        // is also 86.
                        if (ResultReporter.Report(taskNumber, d, (d + d).ToString().Trim())) return (1);
                    }
                }
            }
            // Reached when no workbook or active workbook exists, or when Report returned false in
            // either branch.
            return 0;
        }

    }
}
