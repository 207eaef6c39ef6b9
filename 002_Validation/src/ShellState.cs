using System;
using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>
    /// What the program changed in the Windows shell while an exam ran (the taskbar it hid), so
    /// that it can be put back before the program exits.
    /// </summary>
    public static class ShellState
    {
        /// <summary>The taskbar window the program hid, or zero.</summary>
        public static IntPtr HiddenTaskbar;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public static bool NeedsRestore()
        {
            return HiddenTaskbar != IntPtr.Zero;
        }

        public static void Restore()
        {
            if (HiddenTaskbar != IntPtr.Zero)
            {
                ShowWindow(HiddenTaskbar, 5);
                HiddenTaskbar = IntPtr.Zero;
            }
        }
    }
}
