/*
 * Scores answers by reading the formula text of one fixed cell on the first worksheet of the
 * active Excel workbook, normalising it, and comparing it with expected strings from StringTable.
 * Every method takes the same path. It returns 0 at once when no workbook is open. It reads the
 * cell only when an active workbook exists, sets a score of 0 or 1, then passes the question id,
 * score and a detail string to ResultReporter.Report. The method's 1 or 0 mirrors Report's boolean
 * result, not the score directly. Several checks also read the shared StateHolder.AccessVersion
 * value, which chooses the set of answers accepted.
 */
using Validation;
using Microsoft.Office.Interop.Excel;
using System;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Reads F4 (row 4, column 6). It accepts either one of three fixed strings, or a prefix,
        /// one of 28 listed numbers and a suffix. With no workbook open, nothing is reported and 0
        /// is returned. With one open but none active, Report still runs with score 0.
        /// </summary>
        public static int CheckRowFourColumnSixStatus(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Range.Formula gives the formula text, or the constant for a non-formula
                    // cell, so an empty cell yields an empty string and scores 0.
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 6].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    // Each double quote is replaced with a decoded substitute, then two decoded
                    // substrings are removed. Because the removal of StringTable.Decode(20656)
                    // runs after the substitution, it also strips any occurrence the substitution
                    // produced.
                    text = text.Replace('"'.ToString(), StringTable.Decode(32127)).Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "");
                    // Comparison is ordinal and case-sensitive, as string == is used with no
                    // lowercasing here.
                    if (text == StringTable.Decode(423474) || text == StringTable.Decode(423535) || text == StringTable.Decode(423594))
                    {
                        score++;
                    }
                    else
                    {
                        // Consulted only when the three direct matches fail. The values form seven
                        // groups of four that repeat every 13: 3, 6, 8, 11, then 16, 19, 21, 24,
                        // up to 81, 84, 86, 89.
                        int[] array = new int[28]
                        {
                3, 6, 8, 11, 16, 19, 21, 24, 29, 32,
                34, 37, 42, 45, 47, 50, 55, 58, 60, 63,
                68, 71, 73, 76, 81, 84, 86, 89
                        };
                        for (int i = 0; i < array.Length; i++)
                        {
                            // The candidate is rebuilt for each number, for example prefix + "16"
                            // + suffix. The break stops at the first hit, so the score never
                            // exceeds 1.
                            if (text == StringTable.Decode(423643) + array[i].ToString() + StringTable.Decode(423674))
                            {
                                score++;
                                break;
                            }
                        }
                    }
                }
                // The detail string depends only on score. Each parenthesised sum is computed as
                // an integer first, and left-to-right concatenation then appends every later
                // integer as text instead of adding it. With score 0 this gives "000000000". With
                // score 1 the terms print 3, 4, 1, 1, 1, 1, 7, 5, 3, giving "341111753". Trim
                // changes nothing because no spaces occur.
                if (ResultReporter.Report(questionId, score, ((score + score + score).ToString() + (score + score + score + score).ToString() + score + score + score + score + (score + score + score + score + score + score + score) + (score + score + score + score + score) + (score + score + score)).Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads G12 (row 12, column 7), removes the StringTable.Decode(20656) substring, and
        /// scores only on an exact match. The detail reported is that normalised text, or an empty
        /// string when no workbook is active.
        /// </summary>
        public static int CheckRowTwelveColumnSevenMarker(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[12, 7].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    // The same expected string is used for J4 in CheckRowFourColumnTenMarker.
                    if (text == StringTable.Decode(423691))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Applies the G12 test to J4. CheckRowFourColumnTenLabel and CheckRowFourColumnTenTotal
        /// also read J4, each against its own expected string, and the three share no state.
        /// </summary>
        public static int CheckRowFourColumnTenMarker(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 10].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(423691))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Treats A8 as a keyword answer. The formula loses a decoded substring and all double
        /// quotes, is passed through MaintenanceRunner.CleanText, and is then lowercased before
        /// comparison.
        /// </summary>
        public static int CheckRowEightColumnOneType(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 1].Formula.ToString().Replace(StringTable.Decode(20656), "").Replace('"'.ToString(), "");
                    text = MaintenanceRunner.CleanText(text);
                    text = text.ToLower();
                    // The branches are tried in order, and the first one that matches sets the
                    // score to 1. The first, third and fourth accept their strings only when
                    // StateHolder.AccessVersion equals the paired decoded value. The second set is
                    // accepted under any version.
                    if ((text == StringTable.Decode(423724) || text == StringTable.Decode(423769) || text == StringTable.Decode(423816) || text == StringTable.Decode(423861)) && StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        score++;
                    }
                    else if (text == StringTable.Decode(423908) || text == StringTable.Decode(423951) || text == StringTable.Decode(423996) || text == StringTable.Decode(424039))
                    {
                        score++;
                    }
                    else if ((text == StringTable.Decode(424084) || text == StringTable.Decode(424133) || text == StringTable.Decode(424184) || text == StringTable.Decode(424233)) && StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        score++;
                    }
                    else if ((text == StringTable.Decode(424284) || text == StringTable.Decode(424333) || text == StringTable.Decode(424184) || text == StringTable.Decode(424384)) && StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        // StringTable.Decode(424184) appears in both the third and fourth sets, so
                        // that text passes under either of those two versions.
                        score++;
                    }
                }
                // The detail sent to Report is a fixed decoded string, so the text read from the
                // cell is not passed on.
                if (ResultReporter.Report(questionId, score, StringTable.Decode(424435)))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads C8, removes a decoded substring and all double quotes, then swaps every
        /// StringTable.Decode(1005) for StringTable.Decode(33192). Only after that is the text
        /// compared with the two accepted strings. The reported detail is fixed.
        /// </summary>
        public static int CheckRowEightColumnThreeCode(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 3].Formula.ToString().Replace(StringTable.Decode(20656), "").Replace('"'.ToString(), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192));
                    if (text == StringTable.Decode(424478) || text == StringTable.Decode(424525))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, StringTable.Decode(424570)))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads J4 and scores only when the normalised text exactly equals
        /// StringTable.Decode(424597). That text is reported as the detail.
        /// </summary>
        public static int CheckRowFourColumnTenLabel(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 10].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(424597))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads D12 (row 12, column 4) with the usual removal of StringTable.Decode(20656) and an
        /// exact, case-sensitive comparison.
        /// </summary>
        public static int CheckRowTwelveColumnFourLabel(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[12, 4].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(424622))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// A third independent check on J4, differing from the marker and label checks only in its
        /// expected string.
        /// </summary>
        public static int CheckRowFourColumnTenTotal(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 10].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(424647))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads G13 (row 13, column 7). If the workbook has unsaved changes and ChartType is any
        /// other value, the cell is skipped, and Report receives score 0 with an empty detail.
        /// </summary>
        public static int CheckRowThirteenColumnSevenStatus(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                // This reads as workbook present and (saved or ChartType equal to 10001). When
                // ChartType is 10001, the cell is read even if the workbook has unsaved changes.
                if (ExcelHost.ActiveWorkbook != null && (ExcelHost.ActiveWorkbook.Saved || StateHolder.ChartType == 10001))
                {
                    // Both branches read the same cell with the same normalisation. Only the
                    // expected string differs: StringTable.Decode(424672) for the version matched
                    // here, and StringTable.Decode(424697) for every other value, including a null
                    // AccessVersion.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 7].Formula.ToString().Replace(StringTable.Decode(20656), "");
                        if (text == StringTable.Decode(424672))
                        {
                            score++;
                        }
                    }
                    else
                    {
                        text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[13, 7].Formula.ToString().Replace(StringTable.Decode(20656), "");
                        if (text == StringTable.Decode(424697))
                        {
                            score++;
                        }
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads A8, the same cell as CheckRowEightColumnOneType, but keeps quotes and case. After
        /// removing one substring, it compares the formula text exactly and reports that text.
        /// </summary>
        public static int CheckRowEightColumnOneFormula(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 1].Formula.ToString();
                    text = text.Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(424722))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Normalises B10 (row 10, column 2) the way CheckRowEightColumnOneType treats A8: a
        /// decoded substring and the quotes are removed, CleanText is applied, and the text is
        /// lowercased.
        /// </summary>
        public static int CheckRowTenColumnTwoKeyword(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10, 2].Formula.ToString();
                    text = text.Replace(StringTable.Decode(20656), "");
                    text = text.Replace('"'.ToString(), "");
                    text = MaintenanceRunner.CleanText(text);
                    text = text.ToLower();
                    // Each of three four-string sets is paired with its own AccessVersion value. A
                    // text from a set whose version is not active fails here but can still score
                    // through the version-free else branch if it also appears there.
                    if (((text == StringTable.Decode(424749) || text == StringTable.Decode(424788) || text == StringTable.Decode(424829) || text == StringTable.Decode(424868)) && StateHolder.AccessVersion == StringTable.Decode(1986)) || ((text == StringTable.Decode(424909) || text == StringTable.Decode(424948) || text == StringTable.Decode(424989) || text == StringTable.Decode(425028)) && StateHolder.AccessVersion == StringTable.Decode(17179)) || ((text == StringTable.Decode(425069) || text == StringTable.Decode(425104) || text == StringTable.Decode(425141) || text == StringTable.Decode(425176)) && StateHolder.AccessVersion == StringTable.Decode(2012)))
                    {
                        score++;
                    }
                    else if (text == StringTable.Decode(425213) || text == StringTable.Decode(425250) || text == StringTable.Decode(425289) || text == StringTable.Decode(425326))
                    {
                        score++;
                    }
                }
                // As with the A8 keyword check, Report receives a fixed decoded detail instead of
                // the cell text.
                if (ResultReporter.Report(questionId, score, StringTable.Decode(425365)))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads H17 (row 17, column 8), removes one decoded substring, and requires an exact match
        /// with StringTable.Decode(425402).
        /// </summary>
        public static int CheckRowSeventeenColumnEightValue(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[17, 8].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(425402))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads E11 (row 11, column 5) the same way and requires an exact match with
        /// StringTable.Decode(425425).
        /// </summary>
        public static int CheckRowElevenColumnFiveValue(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11, 5].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(425425))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads C14 (row 14, column 3) the same way and requires an exact match with
        /// StringTable.Decode(425448). The normalised text is reported whatever the score.
        /// </summary>
        public static int CheckRowFourteenColumnThreeValue(int questionId)
        {
            int score = 0;
            string text = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    text = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[14, 3].Formula.ToString().Replace(StringTable.Decode(20656), "");
                    if (text == StringTable.Decode(425448))
                    {
                        score++;
                    }
                }
                if (ResultReporter.Report(questionId, score, text))
                {
                    return 1;
                }
            }
            return 0;
        }
    }

}
