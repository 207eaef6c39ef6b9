using System;
using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>Native calls on the program's own windows.</summary>
    public static class WindowNative
    {
        [DllImport("user32.dll")]
        private static extern bool EnableWindow(IntPtr hWnd, bool enable);

        /// <summary>Enables the window again (preparation disables it) so it can close.</summary>
        public static bool ReleaseWindow(IntPtr handle)
        {
            return handle != IntPtr.Zero && EnableWindow(handle, true);
        }
    }
}
