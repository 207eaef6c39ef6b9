using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>The Windows calls the program makes to find, show and message the exam applications' windows.</summary>
    public static partial class NativeMethods
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hWnd, int command);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(int hWnd, int message, int wParam, int lParam);
    }
}
