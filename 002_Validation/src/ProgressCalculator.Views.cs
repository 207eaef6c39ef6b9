using System.Windows;

namespace Validation
{
    internal partial class ProgressCalculator
    {
        /// <summary>The application object and document a task opened through COM, released before the next task.</summary>
        public static object ComApplication;
        public static object ComObject;
        public static dynamic OpenDocument;
        /// <summary>The documents shown to compare an answer with its solution.</summary>
        public static object PrimaryDocument;
        public static object SecondaryDocument;
        public static MainWindow MessageWindow;
        public static Window ReportWindow;
        public static Window ScoreWindow;
        public static FrameworkElement SummaryPanel;
        public static FrameworkElement TaskPanel;
        public static FrameworkElement TimerPanel;
        public static FrameworkElement ViewerPanel;

        /// <summary>How far the test has come when the question at index is shown, in percent.</summary>
        public static int Calculate(int index)
        {
            int count = DynamicBinder.Entries == null ? 0 : DynamicBinder.Entries.Length;
            if (count == 0)
                return 0;
            return System.Math.Min(100, (index + 1) * 100 / count);
        }
    }
}
