/*
 * Resets a test's project workbooks and reopens one in Excel. It parses the three loosely typed
 * arguments, attaches to Excel or starts it, and closes open project workbooks without saving.
 * Project number 0 rebuilds every project; any other number rebuilds one project or just reopens
 * it. A rebuild clears stored grades and flags, recreates the project folder under
 * StateHolder.DatabasePath and has DynamicBinder.PrepareFile place the workbook. All project state
 * is read from DynamicBinder.Entries[StateHolder.ResultIndex], so that index must point at the
 * current result first.
 */
using System;
using System.Windows;
using System.IO;
using System.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation
{
internal partial class ExcelGrader
{
public void PrepareExam16502(object testId, object projectNumberValue, object resetValue)
{
// A failed parse keeps these defaults: a non-numeric project number stays 0, which selects the
// rebuild of all projects, and an unreadable reset flag stays false.
int parsedTestId = 0;
int projectNumber = 0;
bool resetProject = false;
int.TryParse(testId.ToString(), out parsedTestId);
int.TryParse(projectNumberValue.ToString(), out projectNumber);
bool.TryParse(resetValue.ToString(), out resetProject);
// AttachExcel fills workbooks and excelApplication by reference. When no application comes back,
// one is created from a ProgID, and GetTypeFromProgID with true throws if that ProgID is not
// registered.
AttachExcel(ref workbooks, ref excelApplication);
if(excelApplication == null)
{
excelApplication = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
}
// The outer loop runs once per project and the inner one scans every open workbook, so matching
// workbooks are closed before the folders are deleted below.
int index = 0;
while(index < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count)
{
if(workbooks != null)
{
if(workbooks.Count > 0)
{
foreach (Excel.Workbook workbook in workbooks)
{
// A match means the 1-based project number, appended to a fixed fragment, occurs anywhere in the
// full path. Close(false, ...) discards unsaved changes, and each close is followed by a 300 ms
// wait.
if(workbook.FullName.Contains(StringTable.Decode(714074)+(index + 1).ToString()))
{
workbook.Close(false, Type.Missing, Type.Missing);
MaintenanceRunner.Wait(300);
}
}
}
}
index++;
}
// Within this branch projectNumber is 0, so both shared-file conditions below hold and both shared
// files are prepared.
if(projectNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
{
if(projectNumber == 1 || projectNumber == 0)
{
DynamicBinder.PrepareFile(StringTable.Decode(752109)+testId+StringTable.Decode(752128), StateHolder.DatabasePath+StringTable.Decode(752147), false, false, false, false);
}
if(projectNumber == 4 || projectNumber == 0)
{
DynamicBinder.PrepareFile(StringTable.Decode(752192), StateHolder.DatabasePath+StringTable.Decode(752235), false, false, false, false);
}
// Each project is cleared in turn, on the project and on every task, before its folder is rebuilt.
for(int projectIndex = 0;projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count;projectIndex++)
{
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Grade = 0;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].UserAnswer = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Attempted = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Graded = false;
for(int taskIndex = 0;taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks.Count;taskIndex++)
{
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Grade = 0;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Viewed = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Completed = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Review = false;
}
// The delete is retried until the folder is gone or 4000 ms have passed. Exceptions are ignored,
// so a folder that cannot be deleted keeps the loop running until the timeout.
Stopwatch deleteTimer = new Stopwatch();
deleteTimer.Start();
while(Directory.Exists(StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString()) && deleteTimer.ElapsedMilliseconds < 4000L)
{
try
{
Directory.Delete(StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString(), true);
MaintenanceRunner.Wait(300);
}
catch
{
}
}
deleteTimer.Stop();
// If the folder survived the timeout, the user sees Texts[428] with the path, but the method
// carries on and still prepares the workbook.
if(Directory.Exists(StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString()))
{
MessageBox.Show(StateHolder.Texts[428]+StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
}
try
{
Directory.CreateDirectory(StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString());
}
catch
{
}
// The path is folder, fixed fragment, then either the project's Filename or, when Filename is
// empty, a default stem with the 1-based index, then an extension fragment. Project index 2 with
// an empty Filename gets the stem plus 3.
string projectWorkbookPath = StateHolder.DatabasePath+StringTable.Decode(714103)+(projectIndex + 1).ToString()+StringTable.Decode(33990);
if(DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename != "")
{
projectWorkbookPath = projectWorkbookPath+DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename+StringTable.Decode(80728);
}
else
{
projectWorkbookPath = projectWorkbookPath+StringTable.Decode(36430)+(projectIndex + 1).ToString()+StringTable.Decode(80728);
}
DynamicBinder.PrepareFile(StringTable.Decode(752109)+testId+StringTable.Decode(752290)+(projectIndex + 1).ToString()+StringTable.Decode(80728), projectWorkbookPath, false, false, false, false);
}
try
{
// projectNumber is set to 1, so the first project is marked attempted and its workbook opened.
// With an empty Projects list, index 0 throws and the catch skips the open.
projectNumber = 1;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Attempted = true;
string firstWorkbookPath = StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString()+StringTable.Decode(33990);
if(DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Filename != "")
{
firstWorkbookPath = firstWorkbookPath+DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Filename+StringTable.Decode(80728);
}
else
{
firstWorkbookPath = firstWorkbookPath+StringTable.Decode(36430)+projectNumber.ToString()+StringTable.Decode(80728);
}
OpenWorkbook(firstWorkbookPath);
}
catch
{
}
}
else
{
// A single project is reset when a reset was requested, its folder is missing, or its workbook
// file is missing. For example, projectNumber 3 with reset false and no workbook file still
// resets.
resetProject = resetProject || !Directory.Exists(StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString());
// projectNumber must lie between 1 and the project count, because Projects[projectNumber-1] is
// read outside any try and an out-of-range value throws.
string workbookPath = StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString()+StringTable.Decode(33990);
if(DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Filename != "")
{
workbookPath = workbookPath+DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Filename+StringTable.Decode(80728);
}
else
{
workbookPath = workbookPath+StringTable.Decode(36430)+projectNumber.ToString()+StringTable.Decode(80728);
}
resetProject = resetProject || !File.Exists(workbookPath);
// Attempted is set whether or not a reset follows.
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Attempted = true;
if(resetProject)
{
// Attempted is not cleared here, unlike in the rebuild-all path, because it was just set.
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].UserAnswer = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Grade = 0;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Graded = false;
for(int taskIndex = 0;taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks.Count;taskIndex++)
{
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks[taskIndex].Grade = 0;
}
for(int taskIndex = 0;taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks.Count;taskIndex++)
{
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks[taskIndex].Viewed = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks[taskIndex].Completed = false;
DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber-1].Tasks[taskIndex].Review = false;
}
Stopwatch deleteTimer = new Stopwatch();
deleteTimer.Start();
while(Directory.Exists(StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString()) && deleteTimer.ElapsedMilliseconds < 4000L)
{
try
{
Directory.Delete(StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString(), true);
MaintenanceRunner.Wait(300);
}
catch
{
}
}
// This check runs after the retry loop, so the message appears once when the folder is still in
// place.
if(Directory.Exists(StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString()))
{
MessageBox.Show(StateHolder.Texts[428]+StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
}
deleteTimer.Stop();
try
{
Directory.CreateDirectory(StateHolder.DatabasePath+StringTable.Decode(714103)+projectNumber.ToString());
}
catch
{
}
}
// Files are prepared only when a reset is in effect. Project 1 also receives the first shared
// file, project 4 the second, and the chosen project gets its workbook from a source name built
// from testId and the project number.
if(resetProject)
{
if(projectNumber == 1 || projectNumber == 0)
{
DynamicBinder.PrepareFile(StringTable.Decode(752109)+testId+StringTable.Decode(752128), StateHolder.DatabasePath+StringTable.Decode(752147), false, false, false, false);
}
if(projectNumber == 4 || projectNumber == 0)
{
DynamicBinder.PrepareFile(StringTable.Decode(752192), StateHolder.DatabasePath+StringTable.Decode(752235), false, false, false, false);
}
DynamicBinder.PrepareFile(StringTable.Decode(752109)+testId+StringTable.Decode(752290)+projectNumber.ToString()+StringTable.Decode(80728), workbookPath, false, false, false, false);
}
try
{
// Errors from opening are swallowed, so a workbook that fails to open produces no message.
OpenWorkbook(workbookPath);
}
catch
{
}
}
}
}
}
