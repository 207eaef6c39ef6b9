namespace Validation
{
    public static partial class HandlerNinetyTwo
    {
        /// <summary>
        /// Runs the check of an entry of AppType 92, a task across several Office documents (AppType 92
        /// takes Word's version setting) graded by DocumentValidator: ids 11300 to 11303, one a check, each
        /// called with the entry id; an id with no check gives 0. 11300 first takes the running Word and
        /// Excel (a new one when none runs) and their active document and workbook, as AppType 3 and 4 do.
        /// </summary>
        public static int Run(int entryId)
        {
            switch (checked(entryId - 11300))
            {
                case 0:
                    MissingArgs.Attach();
                    ExcelHost.Attach();
                    return DocumentValidator.AuditDocument(entryId);
                case 1:
                    return DocumentValidator.ValidateOfficeDocument(entryId);
                case 2:
                    return DocumentValidator.ValidateDocuments(entryId);
                case 3:
                    return DocumentValidator.RunChecks(entryId);
            }
            return 0;
        }
    }
}
