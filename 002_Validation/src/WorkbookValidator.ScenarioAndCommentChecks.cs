/*
 * Grades workbook tasks by reading the running Excel instance through interop: the current
 * selection's value and A1 address, the scenarios on the first worksheet, whether formulas are
 * displayed, a cell comment, and a column width. Each check takes a question id, builds an integer
 * score and a detail string, and passes both to ResultReporter.Report. It returns 1 when Report
 * returns true and 0 otherwise, and also 0 when no workbook is open, without reporting. Several
 * checks branch on StateHolder.AccessVersion, so each version has its own expected values, all
 * taken from StringTable.Decode at call time.
 */
#nullable disable

namespace Validation {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using System.Windows.Forms;
  using System.Runtime.CompilerServices;
  using System.Collections;
  using Microsoft.Office;
  using Microsoft.Office.Interop.Excel;

  internal partial class WorkbookValidator {

    /// <summary>
    /// Scores 1 when both the selection's value and its A1 address match the pair chosen by
    /// StateHolder.AccessVersion. Three versions have their own branch, and any other version falls
    /// through to the final else.
    /// </summary>
    public static int CheckSelectedCell(
      int questionId)
    {
      int score = 0;
      // Stays empty unless a branch matches, so a failed check reports score 0 with an empty
      // detail.
      string address = "";
      // Both guards must hold before Selection is read. Without an open, active workbook nothing
      // is reported and 0 is returned, the same result as a rejected report.
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
        // The branches are exclusive, and each == comparison is ordinal and case-sensitive.
        if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
          // An empty selection has a null Value, which converts to an empty string and so never
          // matches. A selection of several cells returns an array, whose ToString() gives the
          // type name and so never matches.
          if (Convert.ToString((object) ((Range) ((_Application) ExcelHost.Application2).Selection).Value) == StringTable.Decode(346904) && ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363106))
          {
            // The address is read again only after it has matched, so the stored detail always
            // equals the expected address.
            address = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
            ++score;
          }
        }
        else if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
          // This branch expects a different value and a different address entry from the first
          // branch.
          if (Convert.ToString((object) ((Range) ((_Application) ExcelHost.Application2).Selection).Value) == StringTable.Decode(352546) && ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363115))
          {
            address = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
            ++score;
          }
        }
        else if (StateHolder.AccessVersion == StringTable.Decode(2012)) {
          // This branch uses Contains instead of equality, so a value with extra text around the
          // expected piece still passes. Its address entry is the same as the first branch's.
          if (Convert.ToString((object) ((Range) ((_Application) ExcelHost.Application2).Selection).Value).Contains(StringTable.Decode(363124)) && ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363106))
          {
            address = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
            ++score;
          }
        }
        else if (Convert.ToString((object) ((Range) ((_Application) ExcelHost.Application2).Selection).Value) == StringTable.Decode(354674) && ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363106))
        {
          // Fallback for any AccessVersion not named above. It checks for an exact value and
          // reuses the first branch's address entry.
          address = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
          ++score;
        }
        // The score is reported even when it is 0. Only Report's return value decides between 1
        // and 0.
        if (ResultReporter.Report(questionId, score, address.ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Checks only the selection's address and ignores its value. It reports 1 with the address, or
    /// 0 with an empty string.
    /// </summary>
    public static int CheckAddressOnly(
      int questionId)
    {
      int num = 0;
      string str = "";
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        // get_Address with default arguments returns absolute references such as "$A$1", and
        // several areas come back comma-separated. The expected entry has to match that exact
        // text.
        if (((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363135))
        {
          str = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
          ++num;
        }
        if (ResultReporter.Report(questionId, num, str.ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Accepts either of two addresses. Because || short-circuits, the second get_Address call runs
    /// only when the first comparison fails.
    /// </summary>
    public static int CheckAddressEitherOfTwo(
      int questionId)
    {
      int num = 0;
      string str = "";
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        if (((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363156) || ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363197))
        {
          str = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
          ++num;
        }
        if (ResultReporter.Report(questionId, num, str.ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Same pattern as CheckAddressOnly, with its own single expected address.
    /// </summary>
    public static int CheckAddressSingle(
      int questionId)
    {
      int num = 0;
      string str = "";
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        if (((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363238))
        {
          str = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
          ++num;
        }
        if (ResultReporter.Report(questionId, num, str.ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Same pattern again, against another single expected address.
    /// </summary>
    public static int CheckAddressAnother(
      int questionId)
    {
      int num = 0;
      string str = "";
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        if (((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString() == StringTable.Decode(363249))
        {
          str = ((Range) ((_Application) ExcelHost.Application2).Selection).get_Address((object) Missing.Value, (object) Missing.Value, XlReferenceStyle.xlA1, (object) Missing.Value, (object) Missing.Value).ToString();
          ++num;
        }
        if (ResultReporter.Report(questionId, num, str.ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Scores up to 12 points across the first two scenarios of the first worksheet. Each scenario
    /// earns up to 3 points for its stored values and up to 3 for its changing cells' current
    /// values. Scoring starts only when the first scenario's name is in one allowed list and the
    /// second's is in another. Names are lowercased and trimmed first, so case on the scenario side
    /// does not matter.
    /// </summary>
    public static int CheckScenarioValues(
      int questionId)
    {
      int num = 0;
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        // Only the first worksheet is read; if it holds fewer than two scenarios, no name is read
        // and the score stays 0.
        string firstScenarioName = ((Scenarios) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Scenarios((object) Missing.Value)).Count >= 2 ? ((Scenario) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Scenarios((object) 1)).Name.ToString().ToLower().Trim() : null;
        if (((IEnumerable<string>) new string[3]
        {
          StringTable.Decode(363260),
          StringTable.Decode(363279),
          StringTable.Decode(363300)
        }).Contains<string>(firstScenarioName))
        {
          // Read only after the first name has passed, by which point at least two scenarios
          // exist.
          string secondScenarioName = ((Scenario) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Scenarios((object) 2)).Name.ToString().ToLower().Trim();
          if (((IEnumerable<string>) new string[3]
          {
            StringTable.Decode(363325),
            StringTable.Decode(363348),
            StringTable.Decode(363371)
          }).Contains<string>(secondScenarioName))
          {
            num = 0;
            Scenario scenario = (Scenario) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Scenarios((object) 1);
            // get_Values(i) is the scenario's i-th stored value, compared as text. The checks are
            // nested, so a point comes only after every earlier value has matched. For example,
            // values 1 and 3 right with value 2 wrong gives 1 point.
            if (scenario.get_Values((object) 1).ToString() == StringTable.Decode(363398))
            {
              ++num;
              if (scenario.get_Values((object) 2).ToString() == StringTable.Decode(363407))
              {
                ++num;
                if (scenario.get_Values((object) 3).ToString() == StringTable.Decode(363414))
                {
                  ++num;
                  // Cells[i, 1] counts rows down from the changing range's top-left cell. The
                  // three reads therefore map to the three cells only when they lie in one column.
                  // These are the cells' current values, not the scenario's stored ones.
                  if (scenario.ChangingCells.Cells.Count == 3)
                  {
                    if (((Range) scenario.ChangingCells.Cells[(object) 1, (object) 1]).Value.ToString() == StringTable.Decode(363421))
                      ++num;
                    if (((Range) scenario.ChangingCells.Cells[(object) 2, (object) 1]).Value.ToString() == StringTable.Decode(363430))
                      ++num;
                    if (((Range) scenario.ChangingCells.Cells[(object) 3, (object) 1]).Value.ToString() == StringTable.Decode(363437))
                      ++num;
                  }
                }
              }
            }
            // The second scenario's stored values have their own entries. Its changing cells are
            // compared with the same three entries as the first, so the same current cell values
            // score in both blocks. Full marks: 6 + 6 = 12.
            scenario = (Scenario) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Scenarios((object) 2);
            if (scenario.get_Values((object) 1).ToString() == StringTable.Decode(363444))
            {
              ++num;
              if (scenario.get_Values((object) 2).ToString() == StringTable.Decode(363451))
              {
                ++num;
                if (scenario.get_Values((object) 3).ToString() == StringTable.Decode(363458))
                {
                  ++num;
                  if (scenario.ChangingCells.Cells.Count == 3)
                  {
                    if (((Range) scenario.ChangingCells.Cells[(object) 1, (object) 1]).Value.ToString() == StringTable.Decode(363421))
                      ++num;
                    if (((Range) scenario.ChangingCells.Cells[(object) 2, (object) 1]).Value.ToString() == StringTable.Decode(363430))
                      ++num;
                    if (((Range) scenario.ChangingCells.Cells[(object) 3, (object) 1]).Value.ToString() == StringTable.Decode(363437))
                      ++num;
                  }
                }
              }
            }
          }
        }
        // The detail is twice the score, so 12 points report "24".
        if (ResultReporter.Report(questionId, num, (num + num).ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Activates the second sheet for one version and the first sheet otherwise, then scores 1 if
    /// the active window shows formulas. Window.DisplayFormulas reflects the sheet active in that
    /// window, so the activation decides which sheet's setting is read.
    /// </summary>
    public static int CheckDisplayFormulasAndActivate(
      int questionId)
    {
      int num = 0;
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        // If activation throws, for example when the sheet does not exist, the error is swallowed
        // and the check reads whatever sheet is already active.
        try
        {
          if (StateHolder.AccessVersion == StringTable.Decode(2012))
            ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 2]).Activate();
          else
            ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Worksheets[(object) 1]).Activate();
        }
        catch
        {
        }
        if (((_Application) ExcelHost.Application2).ActiveWindow.DisplayFormulas)
          ++num;
        // The detail is twice the score: "2" on success, "0" otherwise.
        if (ResultReporter.Report(questionId, num, (num + num).ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Only the workbook count is checked up front. The ActiveWorkbook null test sits inside each
    /// comparison, so with no active workbook a score of 0 is still reported instead of returning
    /// early.
    /// </summary>
    public static int CheckCommentAuthor(int questionId)
    {
      int num = 0;
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0)
      {
        if (StateHolder.AccessVersion == StringTable.Decode(1986))
        {
          // The comment text is compared ignoring case, after removing line breaks and two more
          // decoded pieces and trimming. It must equal the application's user name followed by a
          // suffix that depends on the version. The cell is row 5, column 11 of the first sheet,
          // and a cell with no comment gives no text, so it does not match.
          if (ExcelHost.ActiveWorkbook != null && string.Compare(((Range) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Sheets[(object) 1]).Cells[(object) 5, (object) 11]).Comment?.Text(Missing.Value, Missing.Value, Missing.Value).Replace(Environment.NewLine, "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim(), ((_Application) ExcelHost.Application2).UserName + StringTable.Decode(363465), true) == 0)
            ++num;
        }
        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
        {
          // Same normalization and cell as the branch above, with this version's suffix after the
          // user name.
          if (ExcelHost.ActiveWorkbook != null && string.Compare(((Range) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Sheets[(object) 1]).Cells[(object) 5, (object) 11]).Comment?.Text(Missing.Value, Missing.Value, Missing.Value).Replace(Environment.NewLine, "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim(), ((_Application) ExcelHost.Application2).UserName + StringTable.Decode(363536), true) == 0)
            ++num;
        }
        else if (StateHolder.AccessVersion == StringTable.Decode(2012))
        {
          // Again the same comparison, using the suffix for this version.
          if (ExcelHost.ActiveWorkbook != null && string.Compare(((Range) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Sheets[(object) 1]).Cells[(object) 5, (object) 11]).Comment?.Text(Missing.Value, Missing.Value, Missing.Value).Replace(Environment.NewLine, "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim(), ((_Application) ExcelHost.Application2).UserName + StringTable.Decode(363599), true) == 0)
            ++num;
        }
        else if (ExcelHost.ActiveWorkbook != null && string.Compare(((Range) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Sheets[(object) 1]).Cells[(object) 5, (object) 11]).Comment?.Text(Missing.Value, Missing.Value, Missing.Value).Replace(Environment.NewLine, "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim(), ((_Application) ExcelHost.Application2).UserName + StringTable.Decode(363634), true) == 0)
          ++num;
        // The detail is five times the score: "5" on a match, "0" otherwise.
        if (ResultReporter.Report(questionId, num, (num + num + num + num + num).ToString().Trim()))
          return 1;
      }
      return 0;
    }

    /// <summary>
    /// Passes when row 7, column 4 of the first sheet is at least 86.25 points wide. Range.Width is
    /// measured in points, so exactly 86.25 passes and 86.24 fails.
    /// </summary>
    public static int CheckColumnWidth(
      int questionId)
    {
      int num = 0;
      if (((_Application) ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
      {
        bool flag = (double) ((Range) ((_Worksheet) ((_Workbook) ExcelHost.ActiveWorkbook).Sheets[(object) 1]).Cells[(object) 7, (object) 4]).Width >= 86.25;
        if (flag)
          ++num;
        // The detail is the number of open workbooks, not the measured width.
        if (ResultReporter.Report(questionId, num, ((_Application) ExcelHost.Application2).Workbooks.Count.ToString().Trim()))
          return 1;
      }
      return 0;
    }
  }
}
