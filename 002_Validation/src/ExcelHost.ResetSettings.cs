namespace Validation
{
    public static partial class ExcelHost
    {
        /// <summary>
        /// Puts back, before a project is prepared again, the Excel setting its tasks turn on: the
        /// Developer tab of the Excel held, or else the one running (of the Office version given), is
        /// hidden.
        /// </summary>
        public static void ResetSettings(string officeVersion)
        {
            Microsoft.Office.Interop.Excel.Application application = Application2;
            if (application == null)
            {
                Microsoft.Office.Interop.Excel.Workbooks workbooks = null;
                WorkbookValidator.GetOpenWorkbooks(ref workbooks);
                application = workbooks == null ? null : workbooks.Application;
            }
            if (application != null)
            {
                application.ShowDevTools = false;
            }
        }
    }
}
