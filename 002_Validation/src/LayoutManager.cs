using System.Diagnostics;

namespace Validation
{
    /// <summary>
    /// Finds the windows of the programs a task opens (recording the last one found in
    /// StateHolder.FoundWindowHandle) and opens the documents and tools a task needs.
    /// </summary>
    internal static partial class LayoutManager
    {
        /// <summary>
        /// Finds a top-level window whose title is title (or contains it, with partialTitle) and, when
        /// className is not empty, whose class is className; records it in StateHolder.FoundWindowHandle
        /// (0 when none) and returns it.
        /// </summary>
        public static int LocateWindow(string className, string title, bool partialTitle)
        {
            int handle = 0;
            if (!partialTitle)
            {
                handle = NativeMethods.FindWindow(className == "" ? null : className, title);
            }
            else
            {
                foreach (Process process in Process.GetProcesses())
                {
                    if (process.MainWindowHandle != System.IntPtr.Zero && process.MainWindowTitle.Contains(title))
                    {
                        handle = (int)process.MainWindowHandle;
                        break;
                    }
                }
            }
            StateHolder.FoundWindowHandle = handle;
            return handle;
        }

        /// <summary>Finds the window whose title contains title.</summary>
        public static int LocateWindow(string title)
        {
            return LocateWindow("", title, true);
        }

        /// <summary>Opens a document or starts a program by its name; 1 when it started, 0 otherwise.</summary>
        public static int OpenDocument(string target)
        {
            try
            {
                using (Process process = Process.Start(new ProcessStartInfo(target) { UseShellExecute = true }))
                {
                    return process != null ? 1 : 0;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return 0;
            }
        }
    }
}
