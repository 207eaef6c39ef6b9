using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Validation
{
    /// <summary>
    /// Facts about the running program (where it lies, its version, its process) and the call that
    /// frees the memory left by closed documents and released application objects.
    /// </summary>
    public static partial class MemoryCleaner
    {
        /// <summary>The full path of the program file.</summary>
        public static string AppLocation = Assembly.GetExecutingAssembly().Location;
        /// <summary>The folder the program was started from, ending without a separator.</summary>
        public static string StartupPath = Path.GetDirectoryName(AppLocation);
        /// <summary>The program's own version.</summary>
        public static Version AppVersion = Assembly.GetExecutingAssembly().GetName().Version;
        public static int ProcessId = Process.GetCurrentProcess().Id;

        /// <summary>
        /// Collects released objects and runs their finalizers, so application objects a task let go
        /// of are freed before the next step.
        /// </summary>
        public static void Refresh()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>True when folder holds a file named fileName.</summary>
        public static bool IsFilePresent(string fileName, string folder)
        {
            return File.Exists(Path.Combine(folder, fileName));
        }
    }
}
