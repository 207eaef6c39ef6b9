/*
 * Scores two tasks by reading cells on the first worksheet of ExcelHost.ActiveWorkbook and
 * comparing their text with values from StringTable.Decode. Each method awards at most one point
 * and passes the task number, that point and a derived check string to ResultReporter.Report,
 * returning 1 when Report returns true and 0 otherwise. The second method also moves one file in
 * the working directory onto another name. Both methods need a workbook to be open with at least
 * one sheet.
 */
using System; 
using System.IO;
using Microsoft.Win32; 
using System.Windows.Forms; 
using Excel = Microsoft.Office.Interop.Excel;
using System.Security.Cryptography; 
namespace Validation
{
internal partial class WorkbookValidator
    {
        public static int ValidateFirstLayout(int taskNumber)
        { int points = 0;
            // StateHolder.AccessVersion chooses which pair of cells and expected values is
            // checked. Both cells of the chosen pair must match for the point to be awarded.
            if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404558), System.Type.Missing).Value) == StringTable.Decode(404563))
                {
                    if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404572), System.Type.Missing).Value) == StringTable.Decode(404579))
                    { points++;
                    }
                }
            }
            else if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404588), System.Type.Missing).Value) == StringTable.Decode(394548))
            {
                if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404593), System.Type.Missing).Value) == StringTable.Decode(394526))
                { points++;
                }
            }
            // The third argument adds sixteen copies of points to points*12, which gives 28 ×
            // points. With no point it is "0", and with one point it is "28". Trim has no effect
            // on an integer's string.
            if (ResultReporter.Report(taskNumber, points, (points + points + points + points + points + points + points + 
                                                                                                                                  points + points + points + points + points + points + points + 
                                                                                                                                  points + points + points*12).ToString().Trim()))
            { return 1;
            }
            // This path is reached when Report returns false, whatever the point count.
            return 0;
        }
        public static int ValidateAndReplaceReport(int taskNumber)
        { int points = 0;
            // The four cell checks are nested, so the point needs every one of them to match.
            if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404598), System.Type.Missing).Value) == StringTable.Decode(353634))
            {
                if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404603), System.Type.Missing).Value) == StringTable.Decode(394344))
                {
                    if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(404608), System.Type.Missing).Value) == StringTable.Decode(280894))
                    {
                        // The same cell is read twice, so either of two decoded values is
                        // accepted.
                        if (Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(192143), System.Type.Missing).Value) == StringTable.Decode(404613) || Convert.ToString(((Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range(StringTable.Decode(192143), System.Type.Missing).Value) == StringTable.Decode(352719))
                        { points++;
                        }
                    }
                }
            }
            // This file step runs whether or not the point was awarded.
            if (File.Exists(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(404656)))
            {
                // File.Copy without an overwrite flag throws if the destination exists, so the old
                // target is deleted first.
                if (File.Exists(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(350356)))
                { File.Delete(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(350356));
                }
                File.Copy(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(404656), MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(350356));
                // Copying and then deleting the source acts as a move onto the target name.
                File.Delete(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(404656));
            }
            else if (File.Exists(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(350356)))
            { File.Delete(MaintenanceRunner.GetWorkingDirectory() + StringTable.Decode(350356));
            }
            // The third argument is sixteen copies of points plus points*24, which gives 40 ×
            // points. It is "0" with no point and "40" with one.
            if (ResultReporter.Report(taskNumber, points, (points + points + points + points + points + points + points + 
                                                                                                                                  points + points + points + points + points + points + points + 
                                                                                                                                  points + points + points*24).ToString().Trim()))
            { return 1;
            }
            return 0;
        }
    }
} 
