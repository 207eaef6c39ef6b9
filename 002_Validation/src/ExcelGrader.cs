/*
 * Resets and opens exam workbooks in an Excel instance driven through COM interop.
 * PrepareExam16514 reads its three arguments, attaches to a running Excel or starts a new one, and
 * closes any open workbook whose full name holds a per-project marker so that its files can be
 * replaced. A book number of zero clears the grade state of every project in the current result
 * entry, rebuilds each project's folder under the database path, has DynamicBinder.PrepareFile
 * write a fresh workbook into it, then opens project 1. A nonzero number does the same for that
 * one project, but only when forced or when its folder or workbook is missing, and then opens it
 * either way. State is shared through StateHolder, DynamicBinder.Entries and the excelApplication
 * and workbooks fields.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// Each argument is read through ToString, so a null argument throws. A value that fails to
        /// parse leaves book at 0 or force at false, so an unparsable book number takes the
        /// reset-all path. For example, arguments "x", "3", "true" give book 3 and force true.
        /// </summary>
        public void PrepareExam16514(object sessionArgument, object bookArgument, object forceArgument)
        {
            int session = 0;
            int book = 0;
            bool force = false;
            bool sessionParsed = int.TryParse(sessionArgument.ToString(), out session);
            int.TryParse(bookArgument.ToString(), out book);
            bool.TryParse(forceArgument.ToString(), out force);
            // AttachExcel fills both fields by reference. A new Excel instance is created only
            // when no application came back.
            AttachExcel(ref workbooks, ref excelApplication);
            if (excelApplication == null)
            {
                // With true as the second argument, Type.GetTypeFromProgID throws instead of
                // returning null when the ProgID is not registered.
                excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
            }

            // For project index i, the marker plus i + 1 is searched for in the full name of every
            // open workbook. For i = 0 the text searched for is the marker followed by "1".
            for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; ++i)
            {
                if ((workbooks != null) && (workbooks.Count > 0))
                {
                    IEnumerator enumerator = workbooks.GetEnumerator();

                    Workbook workbook;

                    // The try/finally disposes the enumerator when it is disposable, as a foreach
                    // loop would.
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            workbook = (Microsoft.Office.Interop.Excel.Workbook)enumerator.Current;

                            if (workbook.FullName.Contains(StringTable.Decode(714074) + (i + 1).ToString()))
                            {
                                // Close(false) discards unsaved changes. The 300 ms wait gives
                                // Excel time to release the file before its folder is deleted
                                // further down.
                                workbook.Close(false);
                                MaintenanceRunner.Wait(300);
                            }
                        }
                    }
                    finally
                    {
                        IDisposable disposable = enumerator as IDisposable;
                        if (disposable != null)
                        {
                            disposable.Dispose();
                        }
                    }
                }
            }

            // Book 0 selects the full reset. Within it, each "book == n || book == 0" test is
            // true, so all four application and output-file settings below are applied.
            if ((book == 0) && (DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null))
            {
                if ((book == 1) || (book == 0))
                {
                    excelApplication.ShowDevTools = false;
                }
                if ((book == 3) || (book == 0))
                {
                    // Setting this to false stops Excel from flagging formulas that refer to empty
                    // cells.
                    excelApplication.ErrorCheckingOptions.EmptyCellReferences = false;
                }
                if ((book == 4) || (book == 0))
                {
                    if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712481)))
                    {
                        File.Delete(StateHolder.OutputFolder + StringTable.Decode(712481));
                    }
                }
                if ((book == 5) || (book == 0))
                {
                    if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712604)))
                    {
                        File.Delete(StateHolder.OutputFolder + StringTable.Decode(712604));
                    }
                }
                // Every project's grade, answer, attempt and graded flags are cleared, along with
                // each task's grade, viewed, completed and review flags, before its folder is
                // rebuilt.
                for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
                {
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Grade = 0;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].UserAnswer = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Attempted = false;
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Graded = false;
                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Tasks.Count; j++)
                    {
                        ((DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i]).Tasks[j]).Grade = 0;
                        (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i]).Tasks[j].Viewed = false;
                        ((DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i]).Tasks[j]).Completed = false;
                        ((DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i]).Tasks[j]).Review = false;
                    }
                    // Deletion is retried for up to 4000 ms. A delete that throws is retried at
                    // once without a pause, while a successful one is followed by the 300 ms wait,
                    // after which the loop condition sees the folder gone.
                    Stopwatch stopwatch = new Stopwatch();

                    stopwatch.Start();

                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString()) && (stopwatch.ElapsedMilliseconds < 4000))
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString(), true);
                            MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }

                    stopwatch.Stop();

                    // A folder that survives the retries only triggers a warning built from text
                    // 428 and the path. Processing continues and still tries to recreate the
                    // folder and write the file.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // Errors from CreateDirectory are ignored, so a failure shows up later, when
                    // PrepareFile writes into the folder.
                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString());
                    }
                    catch
                    {

                    }

                    // The path is the project folder, a separator, then either the project's
                    // Filename or a default stem numbered i + 1, then a fixed suffix. For project
                    // 2 with an empty Filename, the stem and the folder both end in "2".
                    string filename = StateHolder.DatabasePath + StringTable.Decode(714103) + (i + 1).ToString() + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename != "")
                    {
                        filename = filename + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[i].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        filename = filename + StringTable.Decode(36430) + (i + 1).ToString() + StringTable.Decode(80728);
                    }

                    // The source name is another marker plus i + 1 and the same suffix, so project
                    // i + 1 is copied from the source numbered the same way. The four false flags
                    // are passed through unchanged.
                    DynamicBinder.PrepareFile(StringTable.Decode(752072) + (i + 1).ToString() + StringTable.Decode(80728), filename, false, false, false, false);
                }

                // Only project 1 is opened after a full reset. Book is set to 1 so that the same
                // path rule indexes Projects[0]. Any exception from here on is swallowed, so a
                // failed open leaves Attempted already set.
                try
                {
                    book = 1;

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Attempted = true;

                    string bookPath = StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString() + StringTable.Decode(33990);

                    if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Filename != "")
                    {
                        bookPath = bookPath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Filename + StringTable.Decode(80728);
                    }
                    else
                    {
                        bookPath = bookPath + StringTable.Decode(36430) + book.ToString() + StringTable.Decode(80728);
                    }

                    OpenWorkbook(bookPath);

                    try
                    {
                        // Excel is limited to 100 iterations or a change of 0.001. A failure to
                        // set these is ignored.
                        excelApplication.MaxIterations = 100;

                        excelApplication.MaxChange = 0.001;
                    }
                    catch
                    {

                    }
                }
                catch
                {

                }
            }
            else
            {
                // The force flag is widened rather than replaced: a missing project folder, or
                // below a missing workbook file, forces a rebuild. For example, book 3 with force
                // false, an existing folder and no workbook file ends with force true.
                force |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString());

                string bookPath = StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString() + StringTable.Decode(33990);

                if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Filename != "")
                {
                    bookPath = bookPath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Filename + StringTable.Decode(80728);
                }
                else
                {
                    bookPath = bookPath + StringTable.Decode(36430) + book.ToString() + StringTable.Decode(80728);
                }

                force |= !File.Exists(bookPath);

                // Attempted is set whether or not the project is rebuilt.
                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Attempted = true;

                if (force)
                {
                    // Only the selected project's flags and tasks are cleared. The other projects
                    // keep their state.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Graded = false;

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].UserAnswer = false;

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Grade = 0;

                    Stopwatch stopwatch;

                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Tasks.Count; j++)
                    {
                        (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1]).Tasks[j].Grade = 0;
                    }

                    for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1].Tasks.Count; j++)
                    {
                        (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1]).Tasks[j].Viewed = false;

                        (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1]).Tasks[j].Completed = false;

                        (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[book - 1]).Tasks[j].Review = false;
                    }

                    stopwatch = new Stopwatch();

                    stopwatch.Start();

                    // As in the full reset, the warning is shown once, when the folder is still
                    // there after 4 seconds of retries.
                    while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString()) && (stopwatch.ElapsedMilliseconds < 4000))
                    {
                        try
                        {
                            Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString(), true); MaintenanceRunner.Wait(300);
                        }
                        catch
                        {

                        }
                    }

                    // The warning follows the same rule as in the full reset. Stopping the
                    // stopwatch after it has no effect on the result.
                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString()))
                    {
                        MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    stopwatch.Stop();

                    try
                    {
                        Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + book.ToString());
                    }
                    catch
                    {

                    }
                }

                // Only the setting that matches this book changes. For example, book 4 deletes
                // only the first output file, and book 1 only turns off ShowDevTools.
                if (force)
                {
                    if ((book == 1) || (book == 0))
                    {
                        excelApplication.ShowDevTools = false;
                    }

                    if ((book == 3) || (book == 0))
                    {
                        excelApplication.ErrorCheckingOptions.EmptyCellReferences = false;
                    }

                    if ((book == 4) || (book == 0))
                    {
                        if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712481)))
                        {
                            File.Delete(StateHolder.OutputFolder + StringTable.Decode(712481));
                        }
                    }

                    if ((book == 5) || (book == 0))
                    {
                        if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712604)))
                        {
                            File.Delete(StateHolder.OutputFolder + StringTable.Decode(712604));
                        }
                    }

                    // The workbook is regenerated only when forced. Otherwise the existing file is
                    // reopened as the student left it.
                    DynamicBinder.PrepareFile(StringTable.Decode(752072) + book.ToString() + StringTable.Decode(80728), bookPath, false, false, false, false);
                }

                // The open is not wrapped in a try here, so an exception from OpenWorkbook reaches
                // the caller, unlike on the full-reset path.
                OpenWorkbook(bookPath);

                // The iteration limits are set on this path only for book 2 and only when it was
                // just rebuilt.
                if (force && ((book == 2) || (book == 0)))
                {
                    try
                    {
                        excelApplication.MaxIterations = 100;

                        excelApplication.MaxChange = 0.001;
                    }
                    catch
                    {

                    }
                }
            }
        }
    }
}
