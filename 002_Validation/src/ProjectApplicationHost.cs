namespace Validation
{
    /// <summary>
    /// Holds the running Project application that the Project checks (ProjectChecks) read, and runs a
    /// Project entry (AppType 20) through ProjectChecks.RunCheck.
    /// </summary>
    public static class ProjectApplicationHost
    {
        public static Microsoft.Office.Interop.MSProject.Application Application;

        /// <summary>
        /// Attaches to the running Project when no application is held yet, then hands the entry on to
        /// ProjectChecks.RunCheck (ids 15500-15614). Returns what the check returned.
        /// </summary>
        public static int Run(int entryId)
        {
            if (Application == null)
            {
                Microsoft.Office.Interop.MSProject.Projects projects = null;
                ProjectChecks.GetProjects(ref projects, ref Application);
            }
            return ProjectChecks.RunCheck(entryId);
        }

        /// <summary>
        /// RunCheck ends here for a number with no check or for a check that threw: the entry being graded
        /// is recorded with a score of 0.
        /// </summary>
        public static void HandleCheckFailure()
        {
            if (DynamicBinder.Entries != null && StateHolder.ResultIndex >= 0 && StateHolder.ResultIndex < DynamicBinder.Entries.Length)
            {
                ResultReporter.Report(DynamicBinder.Entries[StateHolder.ResultIndex].Id, 0, "0");
            }
        }
    }
}
