/*
 * Runs two grading checks on the active Excel workbook. Each check scores 0 or 1 for a question
 * and passes that score to ResultReporter.Report, and the method returns 1 or 0 from Report's
 * boolean result. CheckNumberFormat2 compares cell number formats with version-specific expected
 * strings. CheckFormulaTolerance requires each of a fixed block of rows to hold a formula whose
 * result lies within 0.1 of a percentage uplift of a reference cell. Both choose their sheet from
 * StateHolder.AccessVersion, and both return 0 without reporting when no workbook is open or none
 * is active.
 */
namespace Validation
{
    using System;
    using Microsoft.Office.Interop.Excel;

    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Scores 1 when a number format matches. All comparisons are case-insensitive, so a format
        /// that differs only in letter case still passes.
        /// </summary>
        public static int CheckNumberFormat2(int questionNumber)
        {
            int score = 0;
            string expectedFormat = "";
            string actualFormat = "";
            // Both guards return 0 before Report is called, so no result is recorded for the
            // question when Excel has nothing open.
            if (ExcelHost.Application2.Workbooks.Count <= 0)
                return 0;
            if ((object)ExcelHost.ActiveWorkbook == null)
                return 0;
            string alternateFormat = "";
            string sheetName = "";
            // AccessVersion selects the sheet and the format pair. Any value other than the three
            // tested strings takes the final else branch, so it still gets a sheet name and
            // formats.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                sheetName = StringTable.Decode(404727);
                // Each format is built from decoded segments with a double-quote character
                // (Chr(34)) before and after each one. The alternate format uses different
                // segments, so either of two spellings can match.
                expectedFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417256) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(417278) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(417289) + MaintenanceRunner.Chr(34);
                alternateFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417300) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(417322) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(417289) + MaintenanceRunner.Chr(34);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                sheetName = StringTable.Decode(278457);
                expectedFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417331) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(417342) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(393634) + MaintenanceRunner.Chr(34);
                alternateFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417355) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(28925) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(393634) + MaintenanceRunner.Chr(34);
                // The same decoded substring is later removed from the read format, so both sides
                // are compared without it. In this branch and the next two, only expectedFormat is
                // stripped; alternateFormat is left as built.
                expectedFormat = expectedFormat.Replace(StringTable.Decode(20656), "");
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(2012))
            {
                sheetName = StringTable.Decode(350635);
                expectedFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417364) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(417373) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(393832) + MaintenanceRunner.Chr(34);
                alternateFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417386) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(417393) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(393832) + MaintenanceRunner.Chr(34);
                expectedFormat = expectedFormat.Replace(StringTable.Decode(20656), "");
            }
            else
            {
                sheetName = StringTable.Decode(278474);
                expectedFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417331) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(417342) + MaintenanceRunner.Chr(34) + StringTable.Decode(417265) + MaintenanceRunner.Chr(34) + StringTable.Decode(393971) + MaintenanceRunner.Chr(34);
                alternateFormat = MaintenanceRunner.Chr(34) + StringTable.Decode(417355) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(28925) + MaintenanceRunner.Chr(34) + StringTable.Decode(417307) + MaintenanceRunner.Chr(34) + StringTable.Decode(393971) + MaintenanceRunner.Chr(34);
                expectedFormat = expectedFormat.Replace(StringTable.Decode(20656), "");
            }
            // The sheet is looked up by name. If that lookup throws, the exception leaves the
            // method, because this method has no try block.
            actualFormat = ((object)((_Worksheet)(Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)sheetName])
                .get_Range((object)StringTable.Decode(417404)).NumberFormat)
                .ToString();
            // This strip mirrors the Replace on expectedFormat, so the third comparison below
            // holds when the two formats differ only by that substring.
            actualFormat = actualFormat.Replace(StringTable.Decode(20656), "");
            // Any one of three tests is enough. The second range's raw format can equal the
            // expected or the alternate format, or the first range's stripped format can equal the
            // expected one. If the second range matches neither but the first range matches after
            // stripping, the score is still 1.
            if (((object)((_Worksheet)(Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)sheetName])
                .get_Range((object)StringTable.Decode(417419)).NumberFormat)
                .ToString().ToLower() == expectedFormat.ToLower() || 
                ((object)((_Worksheet)(Worksheet)ExcelHost.ActiveWorkbook.Sheets[(object)sheetName])
                .get_Range((object)StringTable.Decode(417419)).NumberFormat)
                .ToString().ToLower() == alternateFormat.ToLower() || actualFormat.ToLower() == expectedFormat.ToLower())
            {
                ++score;
            }
            // The third argument is the score tripled as text: "0" on a miss and "3" on a match.
            return ResultReporter.Report(questionNumber, score, (score + score + score).ToString().Trim()) ? 1
                : 0;
        }

        /// <summary>
        /// Passes only if every row from 5 to 16 holds a numeric formula result close to an uplift
        /// of the reference cell in the same row. The first failing row stops the loop.
        /// </summary>
        public static int CheckFormulaTolerance(int questionNumber)
        {
            int score = 0;
            string sheetName = "";
            if (ExcelHost.Application2.Workbooks.Count <= 0)
                return 0;
            if ((object)ExcelHost.ActiveWorkbook == null)
                return 0;
            // This flag is set by any failing row or by any exception, and the score becomes 1
            // only if it stays false.
            bool failed = false;
            // Only one version value uses the first sheet name; every other version, including
            // unknown ones, uses the second.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                sheetName = StringTable.Decode(323613);
            }
            else
            {
                sheetName = StringTable.Decode(230423);
            }
            try
            {
                // Covers twelve rows, 5 to 16 inclusive. Each address joins a decoded column
                // string with the row number, and the reference cell uses another decoded column
                // on the same row.
                for (int index = 5; index <= 16; ++index)
                {
                    // A row without a formula, or with a non-numeric value, skips both tolerance
                    // tests and falls to the failure at the end of the loop body.
                    if ((bool)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                        .get_Range((object)string.Concat((object)StringTable.Decode(2038), (object)index), Type.Missing).HasFormula)
                    {
                        if (MaintenanceRunner.IsNumeric(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                            .get_Range((object)string.Concat((object)StringTable.Decode(2038), (object)index), Type.Missing).get_Value(Type.Missing))
                            .ToString()))
                        {
                            // References above 50000 expect a 2 percent uplift, and all others
                            // expect 3 percent. For example, a reference of 60000 gives 61200, so
                            // values from 61199.9 to 61200.1 pass. A reference of exactly 50000 is
                            // not above the limit, so it expects 51500.
                            if (double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                .get_Range((object)string.Concat((object)StringTable.Decode(1707), 
                                (object)index), Type.Missing).get_Value(Type.Missing)).ToString()) > 50000.0)
                            {
                                // The absolute difference from the reference is compared with 0.1.
                                // A difference of 0.1 or less moves on to the next row. Any larger
                                // difference sets the failure flag and ends the loop.
                                if (Math.Abs(double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                    .get_Range((object)string.Concat((object)StringTable.Decode(2038), (object)index), Type.Missing).get_Value(Type.Missing))
                                    .ToString()) - (double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                    .get_Range((object)string.Concat((object)StringTable.Decode(1707), (object)index), Type.Missing).get_Value(Type.Missing))
                                    .ToString()) + double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                    .get_Range((object)string.Concat((object)StringTable.Decode(1707), (object)index), Type.Missing).get_Value(Type.Missing))
                                    .ToString()) * 0.02)) <= 0.1)
                                    continue;
                                failed = true;
                                break;
                            }
                            // The same test with a 3 percent uplift. A reference of 40000 gives
                            // 41200, so 41200.05 passes and 41200.2 fails.
                            if (Math.Abs(double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                .get_Range((object)string.Concat((object)StringTable.Decode(2038), 
                                (object)index), Type.Missing).get_Value(Type.Missing)).ToString()) - (double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                .get_Range((object)string.Concat((object)StringTable.Decode(1707), (object)index), Type.Missing).get_Value(Type.Missing))
                                .ToString()) + double.Parse(((object)((_Worksheet)(Worksheet)ExcelHost.Application2.Sheets[(object)sheetName])
                                .get_Range((object)string.Concat((object)StringTable.Decode(1707), 
                                (object)index), Type.Missing).get_Value(Type.Missing)).ToString()) * 0.03)) <= 0.1)
                                continue;
                            failed = true;
                            break;
                        }
                    }
                    // Reached only for a row with no formula or a non-numeric value, because both
                    // tolerance tests either continue or break before this point.
                    failed = true;
                    break;
                }
            }
            catch
            {
                // Any exception while reading or parsing counts as a failure instead of leaving
                // the method. One example is double.Parse on a reference cell that holds text.
                failed = true;
            }
            if (!failed)
                ++score;
            // Report receives the flag as text, "False" on success and "True" on failure.
            return ResultReporter.Report(questionNumber, score, 
                failed.ToString().Trim()) ? 
                1 : 0;
        }
    }
}
