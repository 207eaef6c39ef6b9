using System.IO;

namespace Validation
{
    internal partial class ScriptHost
    {
        /// <summary>The edition of the add-in the checks run against (Basic or Ready).</summary>
        public static ScriptHost.HostKind Mode;

        /// <summary>The folder holding the basic edition's add-in setup, ending with a separator.</summary>
        public static string GetPrimarySetupFolder()
        {
            return Path.Combine(StateHolder.app_path ?? "", "setup", "basic") + Path.DirectorySeparatorChar;
        }

        /// <summary>The folder holding the full edition's add-in setup, ending with a separator.</summary>
        public static string GetSecondarySetupFolder()
        {
            return Path.Combine(StateHolder.app_path ?? "", "setup", "full") + Path.DirectorySeparatorChar;
        }
    }
}
