// Stand-in for the Access automation enumerations the graders pass (Microsoft.Office.Interop.Access).
namespace Microsoft.Office.Interop.Access
{
    public enum AcQuitOption { acQuitPrompt = 0, acQuitSaveAll = 1, acQuitSaveNone = 2 }

    public enum AcWindowMode { acWindowNormal = 0, acHidden = 1, acIcon = 2, acDialog = 3 }

    public enum AcFormView { acNormal = 0, acDesign = 1, acPreview = 2, acFormDS = 3, acFormLayout = 6 }

    public enum AcFormOpenDataMode { acFormPropertySettings = -1, acFormAdd = 0, acFormEdit = 1, acFormReadOnly = 2 }

    public enum AcCloseSave { acSavePrompt = 0, acSaveYes = 1, acSaveNo = 2 }

    public enum AcObjectType { acDefault = -1, acTable = 0, acQuery = 1, acForm = 2, acReport = 3, acMacro = 4, acModule = 5 }

    public enum AcView { acViewNormal = 0, acViewDesign = 1, acViewPreview = 2, acViewReport = 5, acViewLayout = 6 }

    public enum AcOpenDataMode { acAdd = 0, acEdit = 1, acReadOnly = 2 }

    public enum AcNewDatabaseFormat { acNewDatabaseFormatUserDefault = 0, acNewDatabaseFormatAccess2000 = 9, acNewDatabaseFormatAccess2002 = 10, acNewDatabaseFormatAccess2007 = 12 }

    public enum AcPrintPaperSize { acPRPSLetter = 1, acPRPSA4 = 9 }

    public enum AcPrintItemLayout { acPRHorizontalColumnLayout = 1953, acPRVerticalColumnLayout = 1954 }

    public enum AcVerticalAnchor { acVerticalAnchorTop = 0, acVerticalAnchorBottom = 1, acVerticalAnchorBoth = 2 }

    public enum AcHorizontalAnchor { acHorizontalAnchorLeft = 0, acHorizontalAnchorRight = 1, acHorizontalAnchorBoth = 2 }

    public enum AcSplitFormPrinting { acDatasheetOnly = 0, acFormOnly = 1 }

    public enum AcFormatConditionOperator { acBetween = 0, acNotBetween = 1, acEqual = 2, acNotEqual = 3, acGreaterThan = 4, acLessThan = 5, acGreaterThanOrEqual = 6, acLessThanOrEqual = 7 }
}
