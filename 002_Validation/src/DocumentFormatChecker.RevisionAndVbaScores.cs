/*
 * Grades a Word exercise through Office interop by inspecting the active document's tracked
 * revisions or its VBA code. It then hands a numeric score to ResultReporter.Report. Both methods
 * need at least one open document and a non-null MissingArgs.ActiveDocument. Each builds its score
 * from zero, reports it with a string derived from it, and returns 1 only when the report call
 * succeeds. The revision scorer picks its expected strings from StateHolder.AccessVersion, while
 * the VBA scorer's matching rule depends on four static flags.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.PowerPoint;
using System.Windows;
using Microsoft.Vbe.Interop;
using Microsoft.Win32;
using System.Security.Principal;
using System.Management.Instrumentation;
using System.Windows.Controls;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Media.Animation;
using System.DirectoryServices;
using System.Net.Http.Headers;
using System.Linq;
using System.Dynamic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Controls.Primitives;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Scores tracked revisions in the active Word document for the task and reports the
        /// result. Returns 1 only when ResultReporter.Report succeeds, otherwise 0, including when no
        /// document is open.
        /// </summary>
        public static int ScoreWordDocument(int taskId)
        {
            // The score starts at zero, so with no matching revisions, or when a position guard
            // fails, a score of 0 is still reported below.
            string text = ""; int score = 0;
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Three branches compare AccessVersion against decoded values, and the last
                    // one takes any other value. Each branch decodes its own strings to match
                    // against the revision text.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {//word has no method to track range or object change so this tool is based gp word revision and checking of string in word file
                        // The guard passes when the decoded string's position is within 4 of 73,
                        // that is 69 through 77. For example, a position of 70 gives |70-73| = 3
                        // and passes, while 78 gives 5 and fails.
                        if (Math.Abs(MaintenanceRunner.InStr(1, MissingArgs.ActiveDocument.Range().Text, StringTable.Decode(1476131), 1) - 73) < 5)
                        {
                            // This is the same string that a matching insertion must equal in the
                            // loop below, so it must already sit near position 393 in the document
                            // text.
                            if (Math.Abs(MaintenanceRunner.InStr(1, MissingArgs.ActiveDocument.Range().Text, StringTable.Decode(1482050), 1) - 393) < 5)
                            {
                                // With fewer than two revisions the loop is skipped and the score
                                // stays 0.
                                if (MissingArgs.ActiveDocument.Revisions.Count >= 2)
                                {
                                    score = 0;
                                    // Word's Revisions collection is 1-based, so the loop runs
                                    // from 1 through Count inclusive.
                                    for (int i=1; i <= MissingArgs.ActiveDocument.Revisions.Count;i++)
                                    {
                                        // Insertions add 1 and deletions add 10, so the digits
                                        // separate the two kinds. One matching insertion plus one
                                        // matching deletion gives 11, and two insertions alone
                                        // give 2.
                                        if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionInsert)
                                        {
                                            // The revision text is trimmed before the comparison,
                                            // and a StrComp result of 0 counts as a match.
                                            if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(1482050), 1) == 0) score++; 
                                        }
                                        else if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionDelete)
                                        {
                                            if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(1482071), 1) == 0) score += 10;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // Unlike the other two branches, this one has no position guard before
                        // scanning revisions.
                        text = MissingArgs.ActiveDocument.Range().Text;
                        if (MissingArgs.ActiveDocument.Revisions.Count >= 2)
                        {
                            score = 0;
                            for (int i = 1; i <= MissingArgs.ActiveDocument.Revisions.Count; i++)
                            {
                                if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionInsert)
                                {
                                    if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(1482086), 1) == 0) score++;
                                }
                                else if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionDelete)
                                {
                                    if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(175542), 1) == 0) score += 10;
                                }
                            }
                        }
                    }
                    else
                    {
                        text = MissingArgs.ActiveDocument.Range().Text;
                        // The text is read once into a local and reused for both position checks,
                        // with windows of 2672 through 2680 and 270 through 278.
                        if (Math.Abs(MaintenanceRunner.InStr(1, text, StringTable.Decode(719941), 1) - 2676) < 5)
                        {
                            if (Math.Abs(MaintenanceRunner.InStr(1, text, StringTable.Decode(1482105), 1) - 274) < 5)
                            {
                                if (MissingArgs.ActiveDocument.Revisions.Count >= 2)
                                {
                                    score = 0;
                                    for (int i = 1; i <= MissingArgs.ActiveDocument.Revisions.Count; i++)
                                    {
                                        if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionInsert)
                                        {
                                            // The expected inserted text is the string
                                            // position-checked just above, near 274.
                                            if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(1482105), 1) == 0) score++; 
                                        }
                                        else if (MissingArgs.ActiveDocument.Revisions[i].Type == Word.WdRevisionType.wdRevisionDelete)
                                        {
                                            // The expected deleted text is the string
                                            // position-checked first, near 2676.
                                            if (MaintenanceRunner.StrComp(MissingArgs.ActiveDocument.Revisions[i].Range.Text.Trim(), StringTable.Decode(719941), 1) == 0) score += 10;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The third argument is twice the score as a string; a score of 11 passes
                    // "22".
                    if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // This is reached when no document is open, ActiveDocument is null, or Report returns
            // false.
            return 0;
        }

        /// <summary>
        /// Scans the code module of a VBA component in the matching project and adds a point when
        /// the expected patterns are present. Returns 1 only if ResultReporter.Report succeeds.
        /// </summary>
        public static int ScoreVbaProject(int taskId)
        {
            string text=""; int score=0,i,j=0;
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Every project whose name contains the decoded text is scanned, so more than
                    // one project can add points.
                    for(i=1;i<=MissingArgs.WordApplication.VBE.VBProjects.Count;i++)
                    {
                        if(MissingArgs.WordApplication.VBE.VBProjects.Item(i).Name.Contains(StringTable.Decode(329284)))
                        {
                            for(j=1;j<=MissingArgs.WordApplication.VBE.VBProjects.Item(i).VBComponents.Count;j++)
                            {
                                if (MissingArgs.WordApplication.VBE.VBProjects.Item(i).VBComponents.Item(j).Name.Contains(StringTable.Decode(329324)))
                                {
                                    text = MissingArgs.WordApplication.VBE.VBProjects.Item(i).VBComponents.Item(j).CodeModule.Lines[1, MissingArgs.WordApplication.VBE.VBProjects.Item(i).VBComponents.Item(j).CodeModule.CountOfLines];
                                    // Only modules containing this decoded marker are normalized
                                    // and tested.
                                    if (text.Contains(StringTable.Decode(1482587)))
                                    {
                                        // These replacements strip two decoded sequences, double
                                        // quotes and spaces. Strip them so that spacing and
                                        // quoting do not affect the pattern checks; for example, x
                                        // = "a" becomes x=a.
                                        text = text.Replace(StringTable.Decode(1005), "");
                                        text = text.Replace('"'.ToString(), "");
                                        text = text.Replace(StringTable.Decode(100197), "");
                                        text = text.Replace(' '.ToString(), "");
                                        // The static flags select the combined rule below;
                                        // otherwise the nested rule after the else is used.
                                        if(UseAlternateWorkbookA||HideComments||IncludeNotes||CompactOutput)
                                        {
                                            // The condition is the OR of both pattern sets. Under
                                            // these flags a point is given when either set
                                            // matches, and the inner loop then stops.
                                            if (MaintenanceRunner.InStr(1, text, StringTable.Decode(1482612), 1) > 0 && MaintenanceRunner.InStr(1, text, StringTable.Decode(1482669), 1) > 0 && MaintenanceRunner.InStr(1, text, StringTable.Decode(1482738), 1) > 0 && !text.Contains(StringTable.Decode(1482807)) && !text.Contains(StringTable.Decode(1482862)) || MaintenanceRunner.InStr(1, text, StringTable.Decode(1482919), 1) > 0 && MaintenanceRunner.InStr(1, text, StringTable.Decode(1482990), 1) > 0 && !text.Contains(StringTable.Decode(1482807)) && !text.Contains(StringTable.Decode(1482862)))
                                            {
                                                // The break leaves only the component loop, so the
                                                // project loop continues and another matching
                                                // project can add one more point.
                                                score +=1;
                                                break;
                                            }
                                        }
                                        else if(text.Contains(StringTable.Decode(1482612))) 
                                        {
                                            // Under the nested rule, a component passes when it
                                            // holds the first pattern, then either of the next two
                                            // strings, and then either of the last two. Here the
                                            // strings that the flagged rule excludes count as
                                            // alternatives.
                                            if (text.Contains(StringTable.Decode(1482669))||text.Contains(StringTable.Decode(1482807)))
                                            {
                                                if (text.Contains(StringTable.Decode(1482919))||text.Contains(StringTable.Decode(1482862)))
                                                {
                                                    // No break follows this point, so each qualifying
                                                    // component in a project adds 1.
                                                    score +=1;
                                                }
                                            }
                                        }
                                    }
                                }
                            } 
                        }
                    }
                    // The third argument is three times the score as a string; a score of 2 passes
                    // "6".
                    if (ResultReporter.Report(taskId, score, (score * 3).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // This is reached when no document is open, ActiveDocument is null, or Report returns
            // false.
            return 0;
        }
    }
}
