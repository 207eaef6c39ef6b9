using System;

namespace Validation
{
    public static partial class MaintenanceRunner
    {
        /// <summary>
        /// Quits the exam applications the holders keep (Word, Excel, PowerPoint, Outlook, Access and
        /// Project) without saving, and clears the holders (CloseApplications), so the next task starts
        /// with none open. An application that is already gone or refuses is skipped. index, when
        /// given, is the entry whose task is ending and is not needed to close them.
        /// </summary>
        public static void CloseOfficeSessions(int index = -1)
        {
            Quit(MissingArgs.WordApplication, false);
            try { ExcelHost.Application2.DisplayAlerts = false; } catch (Exception) { }
            Quit(ExcelHost.Application2);
            Quit(SlideColorizer.PowerPointApp);
            Quit(OutlookConfigurator.Application2);
            Quit(DynamicCallSites3.Application2, 2);
            Quit(ProjectApplicationHost.Application, 0);
            CloseApplications();
            MemoryCleaner.Refresh();
        }

        /// <summary>
        /// The step before a check: lets go of the applications the holders keep and of the
        /// documents, workbooks and presentations taken from them, without quitting or saving, so
        /// the check takes the running application (the candidate's) and its documents afresh.
        /// </summary>
        public static void CloseApplications()
        {
            MissingArgs.WordApplication = null;
            MissingArgs.ActiveDocument = MissingArgs.FirstDocument = MissingArgs.SecondDocument = null;
            ExcelHost.Application2 = null;
            ExcelHost.ActiveWorkbook = null;
            SlideColorizer.PowerPointApp = null;
            SlideColorizer.ActivePresentation = SlideColorizer.FirstPresentation = SlideColorizer.Presentation = null;
            SlideColorizer.PowerPointPresentation = SlideColorizer.PowerPointPresentationCheck = null;
            OutlookConfigurator.Application2 = null;
            DynamicCallSites3.Application2 = null;
            ProjectApplicationHost.Application = null;
        }

        /// <summary>Calls the application's Quit with the arguments given (its "do not save" choice), late-bound.</summary>
        private static void Quit(object application, params object[] arguments)
        {
            if (application == null)
                return;
            try
            {
                if (arguments.Length == 0)
                    ((dynamic)application).Quit();
                else
                    ((dynamic)application).Quit((dynamic)arguments[0]);
            }
            catch (Exception)
            {
            }
        }
    }
}
