// Stand-in for the PowerPoint object library's enums (Microsoft.Office.Interop.PowerPoint), with
// PowerPoint's values; only the ones the program's files use.
namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpWindowState { ppWindowNormal = 1, ppWindowMinimized = 2, ppWindowMaximized = 3 }

    public enum PpPlaceholderType
    {
        ppPlaceholderMixed = -2, ppPlaceholderTitle = 1, ppPlaceholderBody = 2, ppPlaceholderCenterTitle = 3,
        ppPlaceholderSubtitle = 4, ppPlaceholderObject = 7, ppPlaceholderChart = 8, ppPlaceholderOrgChart = 11,
        ppPlaceholderTable = 12, ppPlaceholderSlideNumber = 13, ppPlaceholderFooter = 15, ppPlaceholderDate = 16,
        ppPlaceholderPicture = 18
    }

    public enum PpEntryEffect
    {
        ppEffectMixed = -2, ppEffectNone = 0, ppEffectCut = 257, ppEffectBlindsHorizontal = 769,
        ppEffectBlindsVertical = 770, ppEffectFlyFromLeft = 3329, ppEffectFlyFromTop = 3330,
        ppEffectFlyFromRight = 3331, ppEffectFlyFromBottom = 3332, ppEffectCrush = 3849, ppEffectRevealSmoothRight = 3914
    }

    public enum PpAdvanceMode { ppAdvanceModeMixed = -2, ppAdvanceOnClick = 1, ppAdvanceOnTime = 2 }
    public enum PpAfterEffect { ppAfterEffectMixed = -2, ppAfterEffectNothing = 0, ppAfterEffectHide = 1, ppAfterEffectDim = 2, ppAfterEffectHideOnClick = 3 }
    public enum PpTextLevelEffect { ppAnimateLevelMixed = -2, ppAnimateLevelNone = 0, ppAnimateByFirstLevel = 1, ppAnimateBySecondLevel = 2, ppAnimateByAllLevels = 16 }
    public enum PpTextUnitEffect { ppAnimateUnitMixed = -2, ppAnimateByParagraph = 0, ppAnimateByWord = 1, ppAnimateByCharacter = 2 }

    public enum PpSlideLayout
    {
        ppLayoutMixed = -2, ppLayoutTitle = 1, ppLayoutText = 2, ppLayoutTwoColumnText = 3, ppLayoutTable = 4,
        ppLayoutChart = 8, ppLayoutTitleOnly = 11, ppLayoutBlank = 12, ppLayoutObject = 16, ppLayoutTwoObjects = 29
    }

    public enum PpSaveAsFileType { ppSaveAsPresentation = 1, ppSaveAsDefault = 11, ppSaveAsBMP = 19, ppSaveAsOpenXMLPresentation = 24 }
    public enum PpMouseActivation { ppMouseClick = 1, ppMouseOver = 2 }

    public enum PpActionType
    {
        ppActionMixed = -2, ppActionNone = 0, ppActionNextSlide = 1, ppActionPreviousSlide = 2, ppActionFirstSlide = 3,
        ppActionLastSlide = 4, ppActionLastSlideViewed = 5, ppActionEndShow = 6, ppActionHyperlink = 7,
        ppActionRunMacro = 8, ppActionRunProgram = 9, ppActionNamedSlideShow = 10, ppActionOLEVerb = 11, ppActionPlay = 12
    }

    public enum PpMediaType { ppMediaTypeMixed = -2, ppMediaTypeOther = 1, ppMediaTypeSound = 2, ppMediaTypeMovie = 3 }
    public enum PpBulletType { ppBulletMixed = -2, ppBulletNone = 0, ppBulletUnnumbered = 1, ppBulletNumbered = 2, ppBulletPicture = 3 }
    public enum PpNumberedBulletStyle { ppBulletStyleMixed = -2, ppBulletAlphaLCPeriod = 0, ppBulletAlphaUCPeriod = 1, ppBulletArabicPeriod = 3, ppBulletRomanUCPeriod = 7 }
    public enum PpParagraphAlignment { ppAlignmentMixed = -2, ppAlignLeft = 1, ppAlignCenter = 2, ppAlignRight = 3, ppAlignJustify = 4 }
    public enum PpColorSchemeIndex { ppSchemeColorMixed = -2, ppBackground = 1, ppForeground = 2, ppShadow = 3, ppTitle = 4, ppFill = 5, ppAccent1 = 6 }
    public enum PpSlideSizeType { ppSlideSizeOnScreen = 1, ppSlideSizeLetterPaper = 2, ppSlideSizeA4Paper = 3, ppSlideSize35MM = 4 }
    public enum PpSlideShowState { ppSlideShowRunning = 1, ppSlideShowPaused = 2, ppSlideShowBlackScreen = 3, ppSlideShowWhiteScreen = 4, ppSlideShowDone = 5 }
    public enum PpSlideShowAdvanceMode { ppSlideShowManualAdvance = 1, ppSlideShowUseSlideTimings = 2, ppSlideShowRehearseNewTimings = 3 }
    public enum PpPrintColorType { ppPrintColor = 1, ppPrintBlackAndWhite = 2, ppPrintPureBlackAndWhite = 3 }

    public enum MsoAnimEffect { msoAnimEffectAppear = 1, msoAnimEffectFly = 2, msoAnimEffectBlinds = 3, msoAnimEffectDissolve = 9, msoAnimEffectWipe = 22, msoAnimEffectPathPentagon = 120 }
    public enum MsoAnimAfterEffect { msoAnimAfterEffectMixed = -1, msoAnimAfterEffectNone = 0, msoAnimAfterEffectDim = 1, msoAnimAfterEffectHide = 2, msoAnimAfterEffectHideOnNextClick = 3 }
    public enum MsoAnimTriggerType { msoAnimTriggerMixed = -1, msoAnimTriggerNone = 0, msoAnimTriggerOnPageClick = 1, msoAnimTriggerWithPrevious = 2, msoAnimTriggerAfterPrevious = 3, msoAnimTriggerOnShapeClick = 4 }
    public enum MsoAnimateByLevel { msoAnimateLevelMixed = -1, msoAnimateLevelNone = 0, msoAnimateChartAllAtOnce = 7, msoAnimateChartByCategory = 8, msoAnimateChartBySeries = 10 }

    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum XlBarShape { xlBox = 0, xlPyramidToPoint = 1, xlPyramidToMax = 2, xlCylinder = 3, xlConeToPoint = 4, xlConeToMax = 5 }
    public enum XlDataLabelPosition { xlLabelPositionCenter = -4108 }
}
