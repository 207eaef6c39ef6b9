/*
 * Scores one question by reading properties from two script-host objects, ScriptHost.Primary and
 * ScriptHost.Document2, and adding up points for the checks that pass. An extraction folder under
 * StateHolder.BasePath is prepared first and reused later, when a saved file under
 * StateHolder.BasePath2 is unpacked and its text searched. StateHolder.Action2 and ScriptHost.Mode
 * decide which of two check sets runs, and the second set uses slightly different conditions. The
 * total goes to ResultReporter.Report, and the method returns it only when that call returns true.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Linq.Expressions;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Office.Interop.Outlook;
namespace Validation
{
    internal partial class ScoreCalculator
    {
        /// <summary>
        /// The score is built from four parts: 1 point when all four Primary equality checks match,
        /// 2 for the Document2 chain, 1 for the Primary flag chain, and 1 when the unpacked text
        /// contains the searched string, so it ranges from 0 to 5. questionNumber is used only when
        /// the result is reported.
        /// </summary>
        public static int CountPassedChecks(int questionNumber)
        {
            // propertyMatches counts only the four equality checks below, and points holds the
            // score.
            int propertyMatches = 0, points = 0;
            // The folder is prepared before any check runs, so either branch can unpack into it
            // later.
            string extractFolder = (StateHolder.BasePath + StringTable.Decode(812350));
            MaintenanceRunner.PrepareFolder(extractFolder);

            points = 0;
            // These four comparisons are exact and case-sensitive, unlike the later text checks,
            // which lower-case both sides.
            if (GetProperty(ScriptHost.Primary, StringTable.Decode(1097839)).ToString() == StringTable.Decode(1097942))
            {
                propertyMatches++;
            }

            if (GetProperty(ScriptHost.Primary, StringTable.Decode(1097967)).ToString() == StringTable.Decode(1098070))
            {
                propertyMatches++;
            }

            if (GetProperty(ScriptHost.Primary, StringTable.Decode(1098125)).ToString() == StringTable.Decode(273266))
            {
                propertyMatches++;
            }

            if (GetProperty(ScriptHost.Primary, StringTable.Decode(950829)).ToString() == StringTable.Decode(339799))
            {
                propertyMatches++;
            }

            // This is all or nothing: with three of the four matches, no point is added.
            if (propertyMatches == 4)
            {
                points++;
            }

            bool handled = false;

            // This branch runs only when Action2 is one of the listed codes and Mode is Ready. In
            // every other case handled stays false and the fallback checks below run instead.
            if (StateHolder.Action2 == Difficulty.ActionCodes.Head || StateHolder.Action2 == Difficulty.ActionCodes.Extended || StateHolder.Action2 == Difficulty.ActionCodes.Compact || StateHolder.Action2 == Difficulty.ActionCodes.Delete2 || StateHolder.Action2 == Difficulty.ActionCodes.Compact)
            {
                if (ScriptHost.Mode == ScriptHost.HostKind.Ready)
                {
                    // A Document2 property is read before the checks, and its returned value is
                    // not kept.
                    GetProperty(ScriptHost.Document2, StringTable.Decode(820375));

                    // Any parse or conversion failure inside this block skips the rest of it
                    // without more points, but points added earlier stay.
                    try
                    {
                        // Either condition is enough here (first value 1, or second value 2). The
                        // fallback branch needs both.
                        if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
                        {
                            if (System.Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1060964)).ToString()))
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(1061102)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                                {
                                    // A passing Document2 chain is worth two points.
                                    points++;
                                    points++;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }



                    GetProperty(ScriptHost.Primary, StringTable.Decode(820375));


                    try
                    {
                        // The Primary chain requires the first value to be 1, a case-insensitive
                        // text match, four flags false and a fifth flag true.
                        if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(1098228)).ToString()) == 1)
                        {
                            if (GetProperty(ScriptHost.Primary, StringTable.Decode(1098295)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                            {
                                if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098449)).ToString()))
                                {
                                    if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098597)).ToString()))
                                    {
                                        if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098743)).ToString()))
                                        {
                                            if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098889)).ToString()))
                                            {
                                                if (System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1099029)).ToString()))
                                                {
                                                    // This point is added before the refresh and
                                                    // extraction, so it is kept even if unpacking later
                                                    // fails or throws.
                                                    points++;
                                                    ScriptHost.Refresh();

                                                    // The code waits 2000 ms after Refresh before the
                                                    // saved file is unpacked. The fallback branch waits
                                                    // 1500 ms.
                                                    System.Threading.Thread.Sleep(2000);

                                                    string savedFile = StateHolder.BasePath2 + StringTable.Decode(1099171);

                                                    // Text is read only when ExtractPackage returns true
                                                    // and the expected entry exists in the folder.
                                                    // Otherwise the last point is not given.
                                                    if (DynamicCallSites.ExtractPackage(savedFile, extractFolder))
                                                    {
                                                        if (System.IO.File.Exists(extractFolder + StringTable.Decode(986510)))
                                                        {
                                                            // The cleaned text is stored in the static
                                                            // ProcessTextReader.Content, so it is still there
                                                            // after this method returns.
                                                            ProcessTextReader.Content = MaintenanceRunner.CleanText(MaintenanceRunner.ReadAllText(extractFolder + StringTable.Decode(986510), System.Text.Encoding.UTF8));

                                                            // Only the presence of the searched string counts.
                                                            // Where it appears makes no difference.
                                                            if (MaintenanceRunner.InStr(1, ProcessTextReader.Content, StringTable.Decode(1099204), 1) > 0)
                                                            {
                                                                points++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }


                    // handled is set whenever the Ready branch ran, even if it earned no points,
                    // so the fallback never adds to its score.
                    handled = true;
                }
            }


            // The fallback runs the same kinds of checks, for when the action code or host mode
            // did not select the branch above.
            if (!handled)
            {
                GetProperty(ScriptHost.Document2, StringTable.Decode(820375));

                try
                {
                    // Both values must match here. For example, 1 and 2 passes, while 1 and 3
                    // fails, even though the first branch would accept 1 and 3.
                    if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1)
                    {
                        if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
                        {
                            // These two checks read different Document2 properties from the ones
                            // the first branch reads.
                            if (System.Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1061252)).ToString()))
                            {
                                if (GetProperty(ScriptHost.Document2, StringTable.Decode(1061369)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                                {
                                    points++;
                                    points++;
                                }
                            }
                        }
                    }
                }
                catch
                {
                }



                // Like the branch above, this chain sits inside a try/catch. A value that
                // int.Parse or Convert.ToBoolean cannot read loses these points, but the
                // score is still reported.
                GetProperty(ScriptHost.Primary, StringTable.Decode(820375));

                try
                {
                if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(1098228)).ToString()) == 1)
                {
                    if (GetProperty(ScriptHost.Primary, StringTable.Decode(1098295)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
                    {
                        if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098449)).ToString()))
                        {
                            if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098597)).ToString()))
                            {
                                if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098743)).ToString()))
                                {
                                    if (!System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1098889)).ToString()))
                                    {
                                        if (System.Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(1099029)).ToString()))
                                        {
                                            points++;


                                            // From here the flow matches the first branch:
                                            // refresh, wait 1500 ms, unpack, then search the text.
                                            ScriptHost.Refresh();

                                            System.Threading.Thread.Sleep(1500);

                                            string savedCopy = StateHolder.BasePath2 + StringTable.Decode(1099171);

                                            if (DynamicCallSites.ExtractPackage(savedCopy, extractFolder))
                                            {
                                                if (System.IO.File.Exists(extractFolder + StringTable.Decode(986510)))
                                                {
                                                    ProcessTextReader.Content = MaintenanceRunner.CleanText(MaintenanceRunner.ReadAllText(extractFolder + StringTable.Decode(986510), System.Text.Encoding.UTF8));
                                                    if (MaintenanceRunner.InStr(1, ProcessTextReader.Content, StringTable.Decode(1099204), 1) > 0)
                                                    {
                                                        points++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                }
                catch
                {
                }
            }


            // The points are reported with the text 15 as the entry's result text. If the report
            // is rejected, the caller receives 0 instead of the points counted here.
            if (ResultReporter.Report(questionNumber, points, 15.ToString().Trim()))
            {
                return points;
            }

            return 0;
        }
    }
}
