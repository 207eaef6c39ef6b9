// Stand-in for the WindowScrape library's HwndObject (not served by the package registry here):
// a top-level or child window found by title or class, through the Windows API. On a machine
// without user32 (Linux) the lookups throw DllNotFoundException.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace WindowScrape.Types
{
    public class HwndObject
    {
        public IntPtr Hwnd;

        public HwndObject(IntPtr hwnd)
        {
            Hwnd = hwnd;
        }

        /// <summary>The window's text (its title, or a control's content).</summary>
        public string Text
        {
            get
            {
                if (Hwnd == IntPtr.Zero)
                    return "";
                StringBuilder text = new StringBuilder(GetWindowTextLength(Hwnd) + 1);
                GetWindowText(Hwnd, text, text.Capacity);
                return text.ToString();
            }
        }

        /// <summary>The top-level window with that title; its Hwnd is zero when there is none.</summary>
        public static HwndObject GetWindowByTitle(string title)
        {
            return new HwndObject(FindWindow(null, title));
        }

        /// <summary>The first child window of that class and title (either may be null).</summary>
        public HwndObject GetChild(string className, string title)
        {
            return new HwndObject(FindWindowEx(Hwnd, IntPtr.Zero, className, title));
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hWnd);
    }
}
