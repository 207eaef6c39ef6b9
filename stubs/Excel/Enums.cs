// Stands in for the Excel object model's enumerations (Microsoft.Office.Interop.Excel): the members the
// program uses, with Excel's values.
namespace Microsoft.Office.Interop.Excel
{
    public enum Constants
    {
        xlAutomatic = -4105,
        xlBottom = -4107,
        xlCenter = -4108,
        xlCombination = -4111,
        xlContext = -5002,
        xlGeneral = 1,
        xlLeft = -4131,
        xlNone = -4142,
        xlRight = -4152,
        xlSolid = 1,
        xlTop = -4160
    }

    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum XlBorderWeight { xlHairline = 1, xlThin = 2, xlMedium = -4138, xlThick = 4 }

    public enum XlBordersIndex
    {
        xlDiagonalDown = 5,
        xlDiagonalUp = 6,
        xlEdgeLeft = 7,
        xlEdgeTop = 8,
        xlEdgeBottom = 9,
        xlEdgeRight = 10,
        xlInsideVertical = 11,
        xlInsideHorizontal = 12
    }

    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135, xlCalculationSemiautomatic = 2 }
    public enum XlChartElementPosition { xlChartElementPositionAutomatic = -4105, xlChartElementPositionCustom = -4114 }
    public enum XlChartPictureType { xlStretch = 1, xlStack = 2, xlStackScale = 3 }

    public enum XlChartType
    {
        xl3DColumn = -4100,
        xl3DPie = -4102,
        xlBarClustered = 57,
        xlBarStacked = 58,
        xlColumnClustered = 51,
        xlLine = 4,
        xlLineMarkers = 65,
        xlPie = 5,
        xlPieExploded = 69
    }

    public enum XlCmdType { xlCmdCube = 1, xlCmdSql = 2, xlCmdTable = 3, xlCmdDefault = 4, xlCmdList = 5 }
    public enum XlColorIndex { xlColorIndexAutomatic = -4105, xlColorIndexNone = -4142 }

    public enum XlConnectionType
    {
        xlConnectionTypeOLEDB = 1,
        xlConnectionTypeODBC = 2,
        xlConnectionTypeXMLMAP = 3,
        xlConnectionTypeTEXT = 4,
        xlConnectionTypeWEB = 5
    }

    public enum XlConsolidationFunction { xlSum = -4157, xlCount = -4112, xlAverage = -4106, xlMax = -4136, xlMin = -4139 }
    public enum XlCubeFieldSubType { xlCubeHierarchy = 1, xlCubeMeasure = 2 }
    public enum XlDataBarFillType { xlDataBarFillSolid = 0, xlDataBarFillGradient = 1 }
    public enum XlDupeUnique { xlUnique = 0, xlDuplicate = 1 }
    public enum XlDVType { xlValidateInputOnly = 0, xlValidateWholeNumber = 1, xlValidateDecimal = 2, xlValidateList = 3, xlValidateDate = 4, xlValidateTime = 5, xlValidateTextLength = 6, xlValidateCustom = 7 }
    public enum XlFileFormat { xlHtml = 44, xlOpenXMLWorkbookMacroEnabled = 52, xlOpenXMLWorkbook = 51, xlWorkbookNormal = -4143 }

    public enum XlFormControl
    {
        xlButtonControl = 0,
        xlCheckBox = 1,
        xlDropDown = 2,
        xlEditBox = 3,
        xlGroupBox = 4,
        xlLabel = 5,
        xlListBox = 6,
        xlOptionButton = 7,
        xlScrollBar = 8,
        xlSpinner = 9
    }

    public enum XlHAlign { xlHAlignGeneral = 1, xlHAlignLeft = -4131, xlHAlignCenter = -4108, xlHAlignRight = -4152, xlHAlignCenterAcrossSelection = 7 }
    public enum XlLayoutRowType { xlCompactRow = 0, xlTabularRow = 1, xlOutlineRow = 2 }
    public enum XlLegendPosition { xlLegendPositionBottom = -4107, xlLegendPositionRight = -4152, xlLegendPositionTop = -4160, xlLegendPositionLeft = -4131 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlDouble = -4119, xlLineStyleNone = -4142 }
    public enum XlOrientation { xlHorizontal = -4128, xlVertical = -4166, xlUpward = -4171, xlDownward = -4170 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperLetter = 1, xlPaperA4 = 9 }
    public enum XlPattern { xlPatternNone = -4142, xlPatternSolid = 1, xlPatternAutomatic = -4105 }
    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }
    public enum XlSortOrder { xlAscending = 1, xlDescending = 2 }
    public enum XlTickLabelPosition { xlTickLabelPositionNextToAxis = 4, xlTickLabelPositionHigh = -4127, xlTickLabelPositionLow = -4134, xlTickLabelPositionNone = -4142 }
    public enum XlTickMark { xlTickMarkCross = 4, xlTickMarkInside = 2, xlTickMarkNone = -4142, xlTickMarkOutside = 3 }
    public enum XlTopBottom { xlTop10Bottom = 0, xlTop10Top = 1 }
    public enum XlTrendlineType { xlExponential = 5, xlLinear = -4132, xlPolynomial = 3, xlMovingAvg = 6 }
    public enum XlUnderlineStyle { xlUnderlineStyleNone = -4142, xlUnderlineStyleSingle = 2, xlUnderlineStyleDouble = -4119 }
    public enum XlVAlign { xlVAlignBottom = -4107, xlVAlignCenter = -4108, xlVAlignTop = -4160 }
    public enum XlBarShape { xlBox = 0, xlPyramidToPoint = 1, xlPyramidToMax = 2, xlCylinder = 3, xlConeToPoint = 4, xlConeToMax = 5 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlWindowView { xlNormalView = 1, xlPageBreakPreview = 2, xlPageLayoutView = 3 }
}
