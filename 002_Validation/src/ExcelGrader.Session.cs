using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Access = Microsoft.Office.Interop.Access;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    /// <summary>
    /// The session of a project exam (entry ids 16500 to 16514): each exam has a method that prepares
    /// its project folders and opens a project, and a grader that writes the grade of each task of one
    /// project into the entry at StateHolder.ResultIndex. ProgressCalculator.ProcessEntry runs an
    /// entry through Evaluate.
    /// </summary>
    internal partial class ExcelGrader
    {
        private PowerPoint.Application powerPointApp;
        private PowerPoint.Presentations presentations;
        // Set when the candidate asked to start the exam over (or a reset is forced).
        private bool reset;
        // Set when a pass graded the projects and left the candidate's own project to a second pass.
        private bool retry;

        public ExcelGrader(bool reset)
        {
            this.reset = reset;
        }

        /// <summary>
        /// Runs one pass of the exam entryId on the entry at StateHolder.ResultIndex. Project 0 stands
        /// for the whole exam: with a reset every project is rebuilt from the exam's files and the first
        /// one opened; without one each project the candidate has opened is graded as it stands, and
        /// NeedsRetry asks for the pass that reopens the candidate's own project. Any other project is
        /// reopened, and rebuilt first when force or the reset asks for it or its files are missing.
        /// An id with no exam does nothing.
        /// </summary>
        public void Evaluate(int entryId, int project, bool force)
        {
            retry = false;
            if (project == 0 && !reset)
            {
                List<DynamicBinder.MOS2016_PROJECT> projects = DynamicBinder.Entries[StateHolder.ResultIndex].Projects;
                for (int number = 1; projects != null && number <= projects.Count; number++)
                {
                    if (projects[number - 1].Attempted)
                    {
                        Grade(entryId, number);
                        projects[number - 1].Graded = true;
                    }
                }
                retry = true;
                return;
            }
            Prepare(entryId, project, force || reset);
        }

        /// <summary>True when the last pass only graded, so the candidate's project is still to be opened.</summary>
        public bool NeedsRetry()
        {
            return retry;
        }

        /// <summary>Prepares project (0: every project) of the exam entryId, rebuilding it when rebuild is set.</summary>
        private void Prepare(int entryId, int project, bool rebuild)
        {
            object exam = entryId;
            object number = project;
            object force = rebuild;
            switch (checked(entryId - 16500))
            {
                case 0:
                    PrepareExam16500(exam, number, force);
                    break;
                case 1:
                    PrepareExam16501(exam, number, force);
                    break;
                case 2:
                    PrepareExam16502(exam, number, force);
                    break;
                case 3:
                    PrepareExam16503(exam, number, force);
                    break;
                case 4:
                    PrepareExam16504(exam, number, force);
                    break;
                case 5:
                    PrepareExam16505(exam, number, force);
                    break;
                case 6:
                    PrepareExam16506(exam, number, force);
                    break;
                case 7:
                    PrepareExam16507(exam, number, force);
                    break;
                case 8:
                    PrepareExam16508(exam, number, force);
                    break;
                case 9:
                    PrepareExam16509(exam, number, force);
                    break;
                case 10:
                    PrepareExam16510(exam, number, force);
                    break;
                case 11:
                    PrepareExam16511(exam, number, force);
                    break;
                case 12:
                    PrepareExam16512(exam, number, force);
                    break;
                case 13:
                    PrepareExam16513(exam, number, force);
                    break;
                case 14:
                    PrepareExam16514(exam, number, force);
                    break;
            }
        }

        /// <summary>Grades project (1-based) of the exam entryId with the exam's grader.</summary>
        private int Grade(int entryId, int project)
        {
            switch (checked(entryId - 16500))
            {
                case 0:
                    return GradeExam16500(entryId, project);
                case 1:
                    return GradeExam16501(entryId, project);
                case 2:
                    return GradeExam16502(entryId, project);
                case 3:
                    return GradeExam16503(entryId, project);
                case 4:
                    return GradeExam16504(entryId, project);
                case 5:
                    return GradeExam16505(entryId, project);
                case 6:
                    return GradeExam16506(entryId, project);
                case 7:
                    return GradeExam16507(entryId, project);
                case 8:
                    return GradeExam16508(entryId, project);
                case 9:
                    return GradeExam16509(entryId, project);
                case 10:
                    return GradeExam16510(entryId, project);
                case 11:
                    return GradeExam16511(entryId, project);
                case 12:
                    return GradeExam16512(entryId, project);
                case 13:
                    return GradeExam16513(entryId, project);
                case 14:
                    return GradeExam16514(entryId, project);
            }
            return 0;
        }

        /// <summary>
        /// The Excel the candidate works in and its workbooks: the one the Excel holder keeps, or else
        /// the one running; both null when there is none.
        /// </summary>
        private void AttachExcel(ref Excel.Workbooks books, ref Excel.Application application)
        {
            application = ExcelHost.Application2;
            books = application == null ? null : application.Workbooks;
            if (application == null)
            {
                WorkbookValidator.GetOpenWorkbooks(ref books);
                application = books == null ? null : books.Application;
            }
        }

        /// <summary>
        /// Opens the workbook at path in the grader's Excel (started when there is none) and shows it;
        /// null when it cannot be opened.
        /// </summary>
        private Excel.Workbook OpenWorkbook(string path)
        {
            try
            {
                if (excelApplication == null)
                {
                    excelApplication = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
                }
                Excel.Workbook book = excelApplication.Workbooks.Open(path);
                excelApplication.Visible = true;
                return book;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>The running Access: the one the Access holder keeps, or else the one running; null when there is none.</summary>
        private void AttachAccess(ref Access.Application application)
        {
            application = DynamicCallSites3.Application2;
            if (application == null)
            {
                try
                {
                    application = (Access.Application)Marshal.GetActiveObject(StringTable.Decode(227817));
                }
                catch
                {
                    application = null;
                }
            }
        }

        /// <summary>Opens the database at path (with its password, "" for none) in the grader's Access, started when there is none, and shows it.</summary>
        private void OpenDatabase(string path, string password)
        {
            if (AccessApplication == null)
            {
                AccessApplication = (Access.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));
            }
            AccessApplication.OpenCurrentDatabase(path, false, password);
            AccessApplication.Visible = true;
        }

        /// <summary>
        /// The PowerPoint the candidate works in and its presentations: the one the PowerPoint holder
        /// keeps, or else the one running; both null when there is none.
        /// </summary>
        private void ConnectPowerPoint(ref PowerPoint.Presentations open, ref PowerPoint.Application application)
        {
            application = SlideColorizer.PowerPointApp;
            if (application == null)
            {
                try
                {
                    application = (PowerPoint.Application)Marshal.GetActiveObject(StringTable.Decode(753505));
                }
                catch
                {
                    application = null;
                }
            }
            open = application == null ? null : application.Presentations;
        }

        /// <summary>Unpacks a saved Office file, whose parts the graders then read as XML.</summary>
        private class ZipArchive
        {
            /// <summary>
            /// Unpacks the package at file into folder (replacing files there when overwrite is set);
            /// false when it cannot be unpacked.
            /// </summary>
            public bool UnZipFile(string file, string folder, bool overwrite)
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.OpenRead(file))
                    {
                        foreach (System.IO.Compression.ZipArchiveEntry entry in archive.Entries)
                        {
                            if (entry.Name.Length == 0)
                            {
                                continue;
                            }
                            string target = Path.Combine(folder, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                            if (!overwrite && File.Exists(target))
                            {
                                continue;
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            System.IO.Compression.ZipFileExtensions.ExtractToFile(entry, target, overwrite);
                        }
                    }
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>Opens the presentation at path in the grader's PowerPoint (started when there is none) and shows it.</summary>
        private void OpenPresentation(string path)
        {
            if (powerPointApp == null)
            {
                powerPointApp = (PowerPoint.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(753505), true));
            }
            powerPointApp.Presentations.Open(path);
            powerPointApp.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
        }
    }
}
