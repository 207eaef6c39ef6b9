// Stand-in for the Word object model (Microsoft.Office.Interop.Word): the enumerations the Word
// checks use, with Word's own values.
namespace Microsoft.Office.Interop.Word
{
    public enum WdConstants { wdUndefined = 9999999 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4 }
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }
    public enum WdColorIndex { wdAuto = 0, wdRed = 6, wdYellow = 7 }
    public enum WdFieldType { wdFieldMergeField = 59 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1 }
    public enum WdLineWidth { wdLineWidth300pt = 24 }
    public enum WdListNumberStyle { wdListNumberStyleLowercaseRoman = 2, wdListNumberStyleUppercaseLetter = 3 }
    public enum WdListType { wdListNoNumbering = 0, wdListBullet = 2, wdListSimpleNumbering = 3, wdListOutlineNumbering = 4 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdNoteNumberStyle { wdNoteNumberStyleArabic = 0, wdNoteNumberStyleUppercaseRoman = 1, wdNoteNumberStyleLowercaseRoman = 2 }
    public enum WdOrientation { wdOrientPortrait = 0, wdOrientLandscape = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2, wdAlignParagraphJustify = 3 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyReading = 3 }
    public enum WdReferenceType { wdRefTypeBookmark = 2 }
    public enum WdRevisionType { wdRevisionInsert = 1, wdRevisionDelete = 2, wdRevisionProperty = 3 }
    public enum WdSectionStart { wdSectionContinuous = 0, wdSectionNewPage = 2 }
    public enum WdStyleType { wdStyleTypeParagraph = 1, wdStyleTypeTable = 3 }
    public enum WdTextureIndex { wdTextureNone = 0 }
    public enum WdUnderline { wdUnderlineNone = 0, wdUnderlineSingle = 1, wdUnderlineDouble = 3 }
    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdParagraph = 4, wdLine = 5 }
    public enum WdVerticalAlignment { wdAlignVerticalTop = 0, wdAlignVerticalCenter = 1 }
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1, wdWindowStateMinimize = 2 }
}
