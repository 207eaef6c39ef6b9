/*
 * Grades two questions against a document opened from the output folder. Each method opens the
 * same file and reads a property of ScriptHost.Document2. It then looks up elements on that
 * document by key and checks them in a fixed order, setting score to 1 only when every check
 * passes. The score and an answer code built from it go to ResultReporter.Report. The method
 * returns that call's outcome as 1 or 0.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Effects;


namespace Validation
{
    internal partial class ScoreCalculator
    {
        /// <summary>
        /// Scores one question as all-or-nothing: score becomes 1 only when all four elements match one
        /// of their accepted texts. Returns 1 only when the result recorder accepts the outcome.
        /// </summary>
        public static int ValidateBasicStatus(int questionId)
        {
            int score = 0;
            ScriptHost.ApiResponse row;
            // The path is made by plain concatenation with no separator added, so OutputFolder
            // must already end with one for the file to be found.
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // Every lookup passes 0 as the second argument and replaces row, so only the most
            // recently found element is examined at each step.
            row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(323837));
            // Each element is checked only after the previous one matched, so the first mismatch
            // leaves score at 0.
            if (row.Text.ToLower() == StringTable.Decode(1104101).ToLower() ||
                         row.Text.ToLower() == StringTable.Decode(1061953) ||
                         row.Text.ToLower() == StringTable.Decode(1061970))
            {
                // This step is reached only after the first element matched one of its three
                // accepted texts.
                row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(323842));

                // Only the first alternative is lowercased before comparing; the other two are
                // compared exactly as decoded against the lowercased row text.
                if (row.Text.ToLower() == StringTable.Decode(1061981).ToLower() ||
                             row.Text.ToLower() == StringTable.Decode(1061996) ||
                             row.Text.ToLower() == StringTable.Decode(1062013))
                {
                    row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(926816));
                    if (row.Text.ToLower() == StringTable.Decode(1062034).ToLower() ||
                                 row.Text.ToLower() == StringTable.Decode(1062049) ||
                                 row.Text.ToLower() == StringTable.Decode(1062066))
                    {
                        // The accepted texts for this fourth element come from the same keys as
                        // the first accepted texts of the extended check's second element.
                        row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(1099372));
                        if (row.Text.ToLower() == StringTable.Decode(1104118).ToLower() ||
                                     row.Text.ToLower() == StringTable.Decode(1104165) ||
                                     row.Text.ToLower() == StringTable.Decode(1104214))
                        {
                            // Every check sits inside the previous one, so score can only be 0 or
                            // 1 here.
                            score += 1;
                        }
                    }
                }
            }
            // The answer code is built from multiples of score, so it depends on the outcome: with score =
            // 1 it reads "64781533", and with score = 0 it is eight zeros, "00000000".
            if (ResultReporter.Report(questionId, score, string.Concat((score + score + score + score + score + score).ToString(), (score + score + score + score).ToString(), (score + score + score + score + score + score + score).ToString(),
                                         (score + score + score + score + score + score + score + score).ToString(), score.ToString(), (score + score + score + score + score).ToString(),
                                         (score + score + score).ToString(), (score + score + score).ToString())
                           .Trim()))
            {
                // This value reflects whether Report accepted the result, not the score itself, so
                // a failed check can still return 1.
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Scores one question as all-or-nothing: the first element's text must equal a single
        /// accepted text and its font color must be allowed, the second must match one of three
        /// texts, and the third must contain one of two substrings.
        /// </summary>
        public static int ValidateExtendedStatus(int questionId)
        {
            int score = 0;
            ScriptHost.ApiResponse row;
            DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));
            GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(1099382));
            // Font.Color is compared as an int against exactly these two values; any other value
            // fails the check even if the text matched.
            int[] allowedColors = new int[2] { 128, 6711039 };
            if (row.Text.ToLower() == StringTable.Decode(1104247).ToLower())
            {
                if (allowedColors.Contains(row.Font.Color))
                {
                    row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(371869));
                    if (row.Text.ToLower() == StringTable.Decode(1104118).ToLower() ||
                                 row.Text.ToLower() == StringTable.Decode(1104165) ||
                                 row.Text.ToLower() == StringTable.Decode(1104274))
                    {
                        row = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(1099387));
                        // Either test is enough. The second uses string.Contains, which is
                        // case-sensitive and ordinal, so it can match text that the first test
                        // does not.
                        if (MaintenanceRunner.InStr(1, row.Text, StringTable.Decode(1104325), 1) > 0 ||
              row.Text.Contains(StringTable.Decode(1104334)))
                        {
                            // As in the basic check, reaching this line requires all earlier
                            // conditions, so score ends as 0 or 1.
                            score += 1;
                        }
                    }
                }
            }
            // This answer code uses different multiples from the basic check. With score = 1 the parts
            // are 2, 4, 2, 10, 6, 8, 3 and 5, giving "242106835". The 10 makes this code one digit
            // longer.
            if (ResultReporter.Report(questionId, score, string.Concat((score + score).ToString(), (score + score + score + score).ToString(), (score + score).ToString(), (score + score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score).ToString(), (score + score + score).ToString(), (score + score + score + score + score).ToString())
                           .Trim()))
            {
                // Same rule as the basic check: the return value follows Report's acceptance, not
                // the score.
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
}
