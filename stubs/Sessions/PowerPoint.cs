// Stands in for the members of PowerPoint's object model (Microsoft.Office.Interop.PowerPoint) that the
// project exams' graders and resets (ExcelGrader) read, beside the PowerPoint stand-in in
// stubs/PowerPoint: the alerts setting, what a placeholder holds, a custom show's slide count, the
// narration setting and a table's last-row and last-column styles. A test sets them.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpAlertLevel { ppAlertsNone = 1, ppAlertsAll = 2 }

    public partial class _Application
    {
        public PpAlertLevel DisplayAlerts = PpAlertLevel.ppAlertsAll;
    }

    public partial class PlaceholderFormat
    {
        public MsoShapeType ContainedType = MsoShapeType.msoAutoShape;
    }

    public partial class NamedSlideShow
    {
        /// <summary>The number of slides in the show.</summary>
        public int Count
        {
            get { return SlideIDs is Array ids ? ids.Length : 0; }
        }
    }

    public partial class SlideShowSettings
    {
        public MsoTriState ShowWithNarration = MsoTriState.msoTrue;
    }

    public partial class Table
    {
        public bool LastRow;
        public bool LastCol;
    }
}
