using System;

namespace Validation
{
    public static partial class MaintenanceRunner
    {
        /// <summary>
        /// Quits the exam applications the holders keep (Word, Excel, PowerPoint, Outlook, Access and
        /// Project) without saving, and clears the holders, so the next task starts with none open.
        /// An application that is already gone or refuses is skipped. index, when given, is the entry
        /// whose task is ending and is not needed to close them.
        /// </summary>
        public static void CloseOfficeSessions(int index = -1)
        {
            Quit(MissingArgs.WordApplication, false);
            MissingArgs.WordApplication = null;
            MissingArgs.ActiveDocument = null;
            try { ExcelHost.Application2.DisplayAlerts = false; } catch (Exception) { }
            Quit(ExcelHost.Application2);
            ExcelHost.Application2 = null;
            Quit(SlideColorizer.PowerPointApp);
            SlideColorizer.PowerPointApp = null;
            Quit(OutlookConfigurator.Application2);
            OutlookConfigurator.Application2 = null;
            Quit(DynamicCallSites3.Application2, 2);
            DynamicCallSites3.Application2 = null;
            Quit(ProjectApplicationHost.Application, 0);
            ProjectApplicationHost.Application = null;
            MemoryCleaner.Refresh();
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
