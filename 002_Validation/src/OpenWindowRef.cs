using System.Windows;

namespace Validation
{
    /// <summary>
    /// The window open over the main window, if any. While one is, closing a ChartWindow leaves the
    /// main window's menu disabled; with none it enables the menu again.
    /// </summary>
    public static class OpenWindowRef
    {
        public static Window Document2;
    }
}
