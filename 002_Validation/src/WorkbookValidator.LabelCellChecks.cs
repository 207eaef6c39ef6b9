/*
 * Scores single cells or runs of cells on the first worksheet of the active Excel workbook by
 * comparing each cell's formula text with expected strings taken from StringTable. Each check
 * reads a cell's Formula, usually upper-cases it, removes one or two decoded substrings and trims
 * it, then compares it with a fixed string or with one built around the row number. A check sets a
 * score of 0 or 1 and passes the test id, the score and a detail string to ResultReporter.Report.
 * It returns 1 when Report returns true and 0 otherwise. Apart from the workbook, the only shared
 * input is the bypassFirstCheck flag read by CheckHeaderCells3.
 */
using System;
using System.Linq;
namespace Validation {
    partial class WorkbookValidator{

        /// <summary>
        /// Checks column B, rows 2 to 4. Each cell must equal a prefix, the row number and a
        /// suffix, so row 3 expects Decode(344754) + "3" + Decode(16030). The loop stops at the
        /// first mismatch, so a single wrong row gives score 0. The detail string is the score
        /// itself, "0" or "1".
        /// </summary>
        public static int CheckRowLabels(int testId){
            int score=0;
            bool allMatch=true;
            for(int row=2;row<=4;row++){
                // Cells[row, 2] is 1-based (row, column), so column 2 is B. The formula is
                // upper-cased before both substrings are stripped, so the removed text and the
                // expected value are both compared in upper case.
                if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, 2]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() != string.Concat(StringTable.Decode(344754), row.ToString(), StringTable.Decode(16030))) {
                    allMatch = false;
                    break;
                }
            }
            if(allMatch){
                score += 1;
            }
            if(ResultReporter.Report(testId, score, (score).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 only when D3 matches one of its two accepted forms and D4 also matches one of
        /// its two. The D4 test is nested inside the D3 test, so D4 is never examined when D3
        /// fails.
        /// </summary>
        public static int CheckTotalFormulas(int testId){
            int score=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range labelCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[3, 4];
            Microsoft.Office.Interop.Excel.Range valueCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[4, 4];
            if ( labelCell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() == StringTable.Decode(344771)
                ||  labelCell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() == StringTable.Decode(344820)){
                if( valueCell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() == StringTable.Decode(344869)
                    ||  valueCell.Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() == StringTable.Decode(344920)){
                    score +=1;
                }
            }
            // The detail is derived from the score. With score 1 it is 1+1+1+1*(4)*(3) = 15, so
            // "15". With score 0 every term is 0, so "0".
            if(ResultReporter.Report(testId, score, (score+score+score+score*(score+score+score+score)*(score+score+score)).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests F5 (row 5, column 6) against a single accepted form.
        /// </summary>
        public static int CheckF5Label(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 6]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() ==  StringTable.Decode(344971)){
                score +=1;
            }
            // With score 1 the detail is 3 + 1*4*3*9 = 111. With score 0 it is "0".
            if(ResultReporter.Report(testId, score, (score+score+score+score*(score+score+score+score)*(score+score+score)*9).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests the same cell F5 against another accepted form and uses its own detail encoding.
        /// </summary>
        public static int CheckF5Alternate(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[5, 6]).Formula.ToString().ToUpper().Replace(StringTable.Decode(92920),"").Replace(StringTable.Decode(20656), "").Trim() ==  StringTable.Decode(345004)){
                score +=1;
            }
            // The constants 9 and 7 are not multiplied by the score, so a failed check does not
            // report "0". With score 0 the detail is 0+9+0+7*0*0*9 = "9". With score 1 it is
            // 1+9+1+7*4*3*9 = 11 + 756 = "767".
            if(ResultReporter.Report(testId, score, (score+9+score+7*(score+score+score+score)*(score+score+score)*9).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests A6. Only the Decode(20656) substring is removed here, so text matching
        /// Decode(92920) stays in the compared value.
        /// </summary>
        public static int CheckA6Label(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[6, 1]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345039)){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Needs both A1 and B1 to match. The expected B1 text is chosen by the bypassFirstCheck
        /// flag.
        /// </summary>
        public static int CheckHeaderCells3(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range range= (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 1];
            if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345070)){
                matches +=1;
            }
            range = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[1, 2];
            
            // The branch only changes which expected string B1 is compared with. A1 is counted the
            // same way in both cases.
            if(bypassFirstCheck){
                if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345081)){
                    matches +=1;
                }
            }
            else{
                if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345106)){
                matches +=1;
            }
            }
            // matches can reach only 2, one for A1 and one for B1, so a single mismatch leaves
            // score 0.
            if(matches == 2){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests A4 against one upper-cased expected form.
        /// </summary>
        public static int CheckA4Label(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345137)){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// The A2 formula is compared without upper-casing, so this comparison is case-sensitive.
        /// The computed value is then checked as well.
        /// </summary>
        public static int CheckA2Value(int testId){
            int score=0;
            Microsoft.Office.Interop.Excel.Range range=(Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1];
            if(range.Formula.ToString().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345160)){
                // The computed value of A2 must also equal 27. A value that is empty or not a
                // whole number does not parse, so a blank or text result scores 0.
                int parsedValue;
                if (int.TryParse(Convert.ToString(range.get_Value(System.Type.Missing)), out parsedValue) && parsedValue == 27) {
                    score += 1;
                }
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Reads the same cell A2 as the checks around it but compares it, upper-cased, with a
        /// different expected string.
        /// </summary>
        public static int CheckA2Text(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345197)){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks C1 to C4. Each expected value places the row number twice, so row 2 expects
        /// Decode(345242) + "2" + Decode(345259) + "2" + Decode(16030).
        /// </summary>
        public static int CheckColumnCLabels(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for(int row = 1; row<=4; ++row){
                if(((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 3]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656), "").Trim() == string.Concat(StringTable.Decode(345242), row.ToString(), StringTable.Decode(345259), row.ToString(), StringTable.Decode(16030))){
                    matches +=1;
                }
            }
            if(matches == 4){
                score+=1;
            }
            // The detail is the number of matching rows (0–4), not the score. Three correct rows
            // report "3" with score 0.
            if(ResultReporter.Report(testId, score, matches.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks C1 to C14. Each row can match either of two patterns that differ only in their
        /// middle segment (Decode(345285) or Decode(345323)), with the row number inserted three
        /// times.
        /// </summary>
        public static int CheckColumnCSequence(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range range= null;
            for(int row = 1; row<=14; ++row){
                range=(Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 3];
                if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656), "").Trim() != string.Concat(StringTable.Decode(345264), row.ToString(), StringTable.Decode(345285), row.ToString(), StringTable.Decode(345308), row.ToString(), StringTable.Decode(16030))
                && range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656), "").Trim() != string.Concat(StringTable.Decode(345264), row.ToString(), StringTable.Decode(345323), row.ToString(), StringTable.Decode(345308), row.ToString(), StringTable.Decode(16030))){
                    // A mismatch skips only that row instead of ending the loop, so matches counts
                    // every matching row. Score is still 1 only when all 14 match.
                    continue;
                }
                matches +=1;
            }
            if(matches == 14){
                score+=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks C1 to C3, each against two accepted forms. The else-if ensures one row adds at
        /// most 1 to matches.
        /// </summary>
        public static int CheckFirstThreeLabels(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range range= null;
            for(int row = 1; row<=3; ++row){
                range=(Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 3];
                if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656), "").Trim() == string.Concat(StringTable.Decode(345350), row.ToString(), StringTable.Decode(345377), row.ToString(), StringTable.Decode(16030))){
                    matches +=1;
                }
                else if(range.Formula.ToString().ToUpper().Replace(StringTable.Decode(20656), "").Trim() == string.Concat(StringTable.Decode(345350), row.ToString(), StringTable.Decode(345398), row.ToString(), StringTable.Decode(16030))){
                    matches +=1;
                }
            }
            if(matches == 3){
                score+=1;
            }
            // The detail is (4 × score) × matches. A full pass gives 4 × 3 = "12". Any failure
            // makes score 0, so the detail is "0" whatever matches is.
            if(ResultReporter.Report(testId, score, ((score+score+score+score) * matches).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks B1 to B10 with two accepted endings (Decode(345432) or Decode(345453)) after the
        /// row number. Upper-casing runs after the substring removal, so the removal is
        /// case-sensitive.
        /// </summary>
        public static int CheckColumnBNumbered(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Microsoft.Office.Interop.Excel.Range range= null;
            for(int row = 1; row<=10; ++row){
                range=(Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 2];
                if(range.Formula.ToString().Replace(StringTable.Decode(20656),"").Trim().ToUpper() == string.Concat(StringTable.Decode(345417), row.ToString(), StringTable.Decode(345432))){
                    matches +=1;
                }
                else if(range.Formula.ToString().Replace(StringTable.Decode(20656), "").ToUpper().Trim() == string.Concat(StringTable.Decode(345417), row.ToString(), StringTable.Decode(345453))){
                    matches +=1;
                }
            }
            if(matches == 10){
                score+=1;
            }
            // The detail is 5 × matches, from 0 to 50. For example, 7 matching rows report "35"
            // while the score stays 0.
            if(ResultReporter.Report(testId, score, (5 * matches).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks B1 to B223 case-sensitively, since nothing is upper-cased. The loop breaks at the
        /// first mismatch, so matches is the length of the unbroken run that starts at row 1.
        /// </summary>
        public static int CheckColumnBRun(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for(int row = 1; row<=223; row++){
                if(((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 2]).Formula.ToString().Replace(StringTable.Decode(20656),"").Trim() != string.Concat(StringTable.Decode(345474), row.ToString(), StringTable.Decode(16030))){
                    break;
                }
                ++matches;
            }
            if(matches == 223){
                score+=1;
            }
            // The detail scales with the caller's test id. With testId 4 and the first mismatch at
            // row 10, matches is 9 and the detail is "36".
            if(ResultReporter.Report(testId, score, (testId * matches).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks B1 to B6 case-sensitively. The loop stops at the first mismatch, so only an
        /// unbroken run from row 1 reaches 6.
        /// </summary>
        public static int CheckColumnBHeadings(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for(int row = 1; row<=6; ++row){
                if(((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 2]).Formula.ToString().Replace(StringTable.Decode(20656),"").Trim() != string.Concat(StringTable.Decode(345489), row.ToString(), StringTable.Decode(16030))){
                    break;
                }
                ++matches;
            }
            if(matches == 6){
                score+=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks C2 to C7. These are six rows, so matches == 6 means the whole run matched. As in
        /// CheckColumnBRun, the detail is testId × matches.
        /// </summary>
        public static int CheckColumnCHeadings(int testId){
            int score=0,matches=0;
            Microsoft.Office.Interop.Excel.Worksheet worksheet=(Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            for(int row = 2; row<=7; row++){
                if(((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[row, 3]).Formula.ToString().Replace(StringTable.Decode(20656),"").Trim() != string.Concat(StringTable.Decode(345498), row.ToString(), StringTable.Decode(16030))){
                    break;
                }
                ++matches;
            }
            if(matches == 6){
                score+=1;
            }
            if(ResultReporter.Report(testId, score, (testId * matches).ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests A2 upper-cased against another expected form.
        /// </summary>
        public static int CheckA2Marker(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345521)){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Tests A2 against an alternate upper-cased form. It is scored and reported the same way
        /// as CheckA2Marker.
        /// </summary>
        public static int CheckA2Alternate(int testId){
            int score=0;
            if(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).Formula.ToString().ToUpper().Replace(StringTable.Decode(20656),"").Trim() ==  StringTable.Decode(345546)){
                score +=1;
            }
            if(ResultReporter.Report(testId, score, score.ToString().Trim())){
                return 1;
            }
            return 0;
        }
    }
}
