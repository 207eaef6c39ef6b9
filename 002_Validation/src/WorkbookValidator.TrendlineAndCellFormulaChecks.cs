/*
 * Checks cells and a chart on the first worksheet of the active workbook against expected results,
 * with one public method per question. Each method turns a single compound condition into a score
 * of 0 or 1 and passes it to ResultReporter.Report with the question id and a code string. It
 * returns 1 only when Report returns true. Expected formulas, substrings and digit prefixes all
 * come from StringTable.Decode, and many checks remove one table entry from the formula text
 * before comparing. The methods share no state and read the workbook through ExcelHost each time
 * they are called.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        public static int CheckRow14Values(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[14, 1];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[14, 10];
            // Cells takes row then column, so these are A14 and J14 on the first sheet.
            // Convert.ToString turns a null Value2 into an empty string, so an empty cell fails
            // the comparison instead of throwing. In both cells one table entry is replaced by
            // another before comparing, so either spelling of that part is accepted.
            if ((Convert.ToString((object)range.Value2).Replace(StringTable.Decode(33192), StringTable.Decode(1005)) == StringTable.Decode(410853) && Convert.ToString((object)range2.Value2).Replace(StringTable.Decode(33192), StringTable.Decode(1005)) == StringTable.Decode(410860)))
            {
                num++;
            }
            // The third argument is num plus a fixed offset that differs per method. Here it is
            // "56" when the check fails and "57" when it passes. The method's return value follows
            // Report's result, not num directly.
            if (ResultReporter.Report(questionId, num, (num + 56).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckTrendlinePeriod(int questionId)
        {
            int num = 0;
            // Shapes.Item(1) and SeriesCollection(1) are read inside the try, so errors reading
            // the chart or the trendline are caught below.
            // Any COM error reading the chart or first trendline leaves num at 0, so the task is
            // reported as failed rather than the exception escaping.
            try
            {
                Series series = (Series)ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Chart.SeriesCollection(1);
                // Both conditions must hold: the first trendline must be a moving average, and its
                // Period, the number of points averaged, must be exactly 4. A moving average of
                // any other period still scores 0.
                if (series.Trendlines(1).Type == XlTrendlineType.xlMovingAvg && series.Trendlines(1).Period == 4)
                {
                    num++;
                }
            }
            catch
            {
            }
            // Same reporting pattern as above, with an offset of 10, so the code is "10" or "11".
            if (ResultReporter.Report(questionId, num, (num + 10).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckRows3To6Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[3, 7];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 8];
            // This checks G3 and H6, and both must match after the table entry is removed from
            // each formula. Because && short-circuits, H6 is not read when G3 already fails.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(410867) && range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(410924))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 55).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckRows4To8Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 5];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 6];
            Range range3 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[3, 8];
            Range range4 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[3, 9];
            Range range5 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[7, 8];
            // E4 and F5 are compared exactly, with nothing removed. H3 and I3 are compared after
            // removing the entry. H7 is only checked for three required substrings anywhere in its
            // formula, plus the start of its computed value's text, so the argument order and
            // extra text in H7 do not matter.
            if (range.Formula.ToString() == StringTable.Decode(410963) && range2.Formula.ToString() == StringTable.Decode(410994) && range3.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411025) && range4.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411068) && range5.Formula.ToString().Contains(StringTable.Decode(365989)) && range5.Formula.ToString().Contains(StringTable.Decode(411119)) && range5.Formula.ToString().Contains(StringTable.Decode(411124)) && range5.Value2.ToString().StartsWith(StringTable.Decode(411129)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 94).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellA2Formula(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 1];
            // A2 passes if, after removal, its formula equals either of two accepted forms.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411138) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411183))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 81).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellC6Formula(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 3];
            // C6 accepts any one of four formula forms. Each alternative removes the same entry
            // before comparing.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411236) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411283) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411330) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411375))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 45).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellB4Formula(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 2];
            // && binds tighter than ||, so the third alternative needs both the substring in the
            // formula and the value prefix. The value is scaled by 10000 before its text is
            // checked. For example, 0.12345 becomes "1234.5", so trailing digits beyond the prefix
            // are ignored. float.Parse is only reached when the first two exact matches fail and
            // the substring is present.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411420) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411483) || range.Formula.ToString().Contains(StringTable.Decode(411538)) && (float.Parse(range.get_Value(Type.Missing).ToString()) * 10000f).ToString().StartsWith(StringTable.Decode(394548)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 27).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellB3Formula(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[3, 2];
            // B3 passes on either of two forms once the entry is removed.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411565) || range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(411624))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 17).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckColumnBRowsPrefixes(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 2];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 2];
            Range range3 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 2];
            // B4 and B5 must start with the same formula prefix, and B6 must start with a
            // different one. Each cell's value is multiplied by 1000, and only the leading digits
            // of the result's text are compared, which allows rounding in later digits. Every
            // condition must hold, in order from B4 to B6.
            if (range.Formula.ToString().StartsWith(StringTable.Decode(411675)) && (float.Parse(range.Value2.ToString()) * 1000f).ToString().StartsWith(StringTable.Decode(411708)) && range2.Formula.ToString().StartsWith(StringTable.Decode(411675)) && (float.Parse(range2.Value2.ToString()) * 1000f).ToString().StartsWith(StringTable.Decode(411715)) && range3.Formula.ToString().StartsWith(StringTable.Decode(411720)) && (float.Parse(range3.Value2.ToString()) * 1000f).ToString().StartsWith(StringTable.Decode(411753)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 64).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellB4Contains(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 2];
            // B4 must contain one substring, and its value times 10000 must start with the
            // expected digits. For example, 0.01234 gives "123.4".
            if (range.Formula.ToString().Contains(StringTable.Decode(411760)) && (float.Parse(range.Value2.ToString()) * 10000f).ToString().StartsWith(StringTable.Decode(411787)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 48).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckB4B5Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 2];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 2];
            // These formulas are compared exactly, without removing the entry. B4 and B5 each
            // accept either of two forms, and both cells must match.
            if ((range.Formula.ToString() == StringTable.Decode(411794) || range.Formula.ToString() == StringTable.Decode(411849)) && (range2.Formula.ToString() == StringTable.Decode(411898) || range2.Formula.ToString() == StringTable.Decode(411953)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 34).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellB5Formula(int questionId)
        {
            int num = 0;
            // B5 must equal a single expected formula exactly.
            if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 2].Formula.ToString() == StringTable.Decode(412014))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 39).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckCellE11Value(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[11, 5];
            // E11 uses the same contains-plus-scaled-value pattern as B4 above, with a scale
            // factor of 10000.
            if (range.Formula.ToString().Contains(StringTable.Decode(412053)) && (float.Parse(range.Value2.ToString()) * 10000f).ToString().StartsWith(StringTable.Decode(412080)))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 93).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckB9B10Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[9, 2];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[10, 2];
            // B9 accepts either of two exact forms. In B10 one table entry is replaced with
            // another before a single comparison, so both spellings of that part pass.
            if ((range.Formula.ToString() == StringTable.Decode(412087) || range.Formula.ToString() == StringTable.Decode(412142)) && range2.Formula.ToString().Replace(StringTable.Decode(412203), StringTable.Decode(410860)) == StringTable.Decode(412210))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 33).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckB9B44Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[9, 2];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[44, 2];
            // B9 and B44 must both reduce to the same expected formula after the entry is removed.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412257) && range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412257))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 87).ToString()))
            {
                return 1;
            }
            return 0;
        }
        public static int CheckB4B13Formulas(int questionId)
        {
            int num = 0;
            Range range = ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 2];
            Range range2 = ExcelHost.ActiveWorkbook.Sheets[1].Cells[13, 2];
            // B4 and B13 must both match one shared expected formula after the same removal.
            if (range.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412304) && range2.Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(412304))
            {
                num++;
            }
            if (ResultReporter.Report(questionId, num, (num + 85).ToString()))
            {
                return 1;
            }
            return 0;
        }
    }
}
