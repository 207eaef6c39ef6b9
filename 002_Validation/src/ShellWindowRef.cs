using System.Windows;

namespace Validation
{
    /// <summary>
    /// The window a ChartWindow opened outside the main window (bMain false) belongs to; closing the
    /// chart closes it too.
    /// </summary>
    public static class ShellWindowRef
    {
        public static Window Document2;
    }
}
