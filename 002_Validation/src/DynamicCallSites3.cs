using System;
using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>
    /// Holds the Access application the database, form and report checks of DynamicCallSites2 read,
    /// and maps Access entries (AppType 5) onto those checks.
    /// </summary>
    public static class DynamicCallSites3
    {
        /// <summary>
        /// The Access instance being graded. Run attaches to a running instance when none is held;
        /// the checks restart it through StartApplication.
        /// </summary>
        public static Microsoft.Office.Interop.Access.Application Application2;

        /// <summary>
        /// Values the table and form checks share. ResetCountOnFail is set by
        /// ValidateTableBySimilarName from the entered data and read by the later table checks when
        /// they finish their score.
        /// </summary>
        public static class ConfigConstants
        {
            public static bool ResetCountOnFail;

            public static string LanguageCode;

            public static string ExpectedValue;

            public static string AlternateValue;

            /// <summary>
            /// Never assigned, so null, which string.Concat reads as "": the record-source patterns
            /// of ValidateAccessForm that embed it are their decoded pieces alone.
            /// </summary>
            public static string UnsetRecordSourcePart;

            public static string CheckYear;

            public static string CheckDate;
        }

        /// <summary>
        /// Starts Access when no instance is held or the one held no longer answers (it quit or its
        /// process was ended); an instance that still answers is kept.
        /// </summary>
        public static void StartApplication()
        {
            if (Application2 != null)
            {
                try
                {
                    bool visible = Application2.Visible;
                    return;
                }
                catch
                {
                }
            }
            Application2 = new Microsoft.Office.Interop.Access.Application();
        }

        /// <summary>
        /// Grades Access entry entryId: ids 3000 to 3050 map onto the checks of DynamicCallSites2
        /// listed below, each called with the entry id. With no instance held it first attaches to
        /// a running Access. An unknown id, or a check that throws, returns 0.
        /// </summary>
        public static int Run(int entryId)
        {
            if (Application2 == null)
            {
                try
                {
                    Application2 = (Microsoft.Office.Interop.Access.Application)Marshal.GetActiveObject(StringTable.Decode(227817));
                }
                catch
                {
                }
            }
            try
            {
                switch (checked(entryId - 3000))
                {
                    case 0:
                        return DynamicCallSites2.CheckFormControlValues(entryId);
                    case 1:
                        return DynamicCallSites2.ValidateSchema(entryId);
                    case 2:
                        return DynamicCallSites2.ValidateDatabaseSchema(entryId);
                    case 3:
                        return DynamicCallSites2.ValidateLegacySchema(entryId);
                    case 4:
                        return DynamicCallSites2.ValidateRelations(entryId);
                    case 5:
                        return DynamicCallSites2.CheckQueryDefinitions(entryId);
                    case 6:
                        return DynamicCallSites2.CheckQueryRows(entryId);
                    case 7:
                        return DynamicCallSites2.CheckTableValues(entryId);
                    case 8:
                        return DynamicCallSites2.CheckNumericTotals(entryId);
                    case 9:
                        return DynamicCallSites2.RunPrimaryValidation(entryId);
                    case 10:
                        return DynamicCallSites2.RunSecondaryValidation(entryId);
                    case 11:
                        return DynamicCallSites2.RunCleanupValidation(entryId);
                    case 12:
                        return DynamicCallSites2.ValidateDatabase(entryId);
                    case 13:
                        return DynamicCallSites2.UpgradeDatabase(entryId);
                    case 14:
                        return DynamicCallSites2.ValidateFormsAndReports(entryId);
                    case 15:
                        return DynamicCallSites2.ValidateTableBySimilarName(entryId);
                    case 16:
                        return DynamicCallSites2.ValidateTableCreatedToday(entryId);
                    case 17:
                        return DynamicCallSites2.ValidateTables(entryId);
                    case 18:
                        return DynamicCallSites2.UpgradeTableSchema(entryId);
                    case 19:
                        return DynamicCallSites2.ValidateTableFields(entryId);
                    case 20:
                        return DynamicCallSites2.ValidateQueryAnswers(entryId);
                    case 21:
                        return DynamicCallSites2.RunTableMaintenance(entryId);
                    case 22:
                        return DynamicCallSites2.ValidateQuery(entryId);
                    case 23:
                        return DynamicCallSites2.ValidateTableIndexes(entryId);
                    case 24:
                        return DynamicCallSites2.CountControlNamePairs(entryId);
                    case 25:
                        return DynamicCallSites2.ValidateOpenForms(entryId);
                    case 26:
                        return DynamicCallSites2.CheckSqlAnswer(entryId);
                    case 27:
                        return DynamicCallSites2.VerifyFormAccess(entryId);
                    case 28:
                        return DynamicCallSites2.CheckOpenFormItemValues(entryId);
                    case 29:
                        return DynamicCallSites2.RunReportCheck(entryId);
                    case 30:
                        return DynamicCallSites2.CheckFormControlProperties(entryId);
                    case 31:
                        return DynamicCallSites2.CheckFormPropertyText(entryId);
                    case 32:
                        return DynamicCallSites2.OpenReportAndCheck(entryId);
                    case 33:
                        return DynamicCallSites2.RunAccessChecks(entryId);
                    case 34:
                        return DynamicCallSites2.OpenMappedForm(entryId);
                    case 35:
                        return DynamicCallSites2.CheckNamedAndEmptyControls(entryId);
                    case 36:
                        return DynamicCallSites2.CheckNamedControlSettings(entryId);
                    case 37:
                        return DynamicCallSites2.ScanFormControls(entryId);
                    case 38:
                        return DynamicCallSites2.OpenFormAndCount(entryId);
                    case 39:
                        return DynamicCallSites2.ValidateFormEntries(entryId);
                    case 40:
                        return DynamicCallSites2.AuditDatabase(entryId);
                    case 41:
                        return DynamicCallSites2.CountFormRecords(entryId);
                    case 42:
                        return DynamicCallSites2.OpenFormAndReport(entryId);
                    case 43:
                        return DynamicCallSites2.CheckBoundControlVisibility(entryId);
                    case 44:
                        return DynamicCallSites2.CheckReport(entryId);
                    case 45:
                        return DynamicCallSites2.ValidateForms(entryId);
                    case 46:
                        return DynamicCallSites2.OpenFormChecked(entryId);
                    case 47:
                        return DynamicCallSites2.CheckWeightedControlValues(entryId);
                    case 48:
                        return DynamicCallSites2.OpenAndCheckForm(entryId);
                    case 49:
                        return DynamicCallSites2.ValidateAccessForm(entryId);
                    case 50:
                        return DynamicCallSites2.ValidateFormState(entryId);
                }
            }
            catch
            {
            }
            return 0;
        }
    }
}
