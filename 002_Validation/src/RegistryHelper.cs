using Microsoft.Win32;

namespace Validation
{
    /// <summary>
    /// Reads and writes the settings the program and the exam applications keep in the current
    /// user's registry. A key is given as a path below HKEY_CURRENT_USER; use64BitView picks the
    /// 64-bit view of the registry instead of the default one. A key or value that is missing reads
    /// as "" or 0.
    /// </summary>
    public static partial class RegistryHelper
    {
        private static RegistryKey Open(string key, bool use64BitView, bool writable)
        {
            RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, use64BitView ? RegistryView.Registry64 : RegistryView.Default);
            return writable ? root.CreateSubKey(key) : root.OpenSubKey(key);
        }

        private static object Read(string key, string name, bool use64BitView)
        {
            using (RegistryKey k = Open(key, use64BitView, false))
            {
                return k == null ? null : k.GetValue(name);
            }
        }

        /// <summary>The value as text, "" when missing.</summary>
        public static string ReadValue(string key, string name)
        {
            return ReadValue(key, name, false, false);
        }

        /// <summary>The value as a number, 0 when missing or not a number.</summary>
        public static int ReadValue(string key, string name, bool use64BitView)
        {
            object value = Read(key, name, use64BitView);
            int number;
            if (value is int)
                return (int)value;
            if (value != null && int.TryParse(value.ToString(), out number))
                return number;
            return 0;
        }

        /// <summary>
        /// The value as text, "" when missing. With expand set, environment variables in the text are
        /// replaced by their values.
        /// </summary>
        public static string ReadValue(string key, string name, bool expand, bool use64BitView)
        {
            object value = Read(key, name, use64BitView);
            if (value == null)
                return "";
            string text = value is string[] ? string.Join("\n", (string[])value) : value.ToString();
            return expand ? System.Environment.ExpandEnvironmentVariables(text) : text;
        }

        public static bool ValueExists(string key, string name, bool use64BitView)
        {
            return Read(key, name, use64BitView) != null;
        }

        /// <summary>Writes a DWORD value, creating the key when missing.</summary>
        public static void WriteValue(string key, string name, int value, bool use64BitView = false)
        {
            using (RegistryKey k = Open(key, use64BitView, true))
            {
                k.SetValue(name, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>Writes a text value, creating the key when missing.</summary>
        public static void WriteValue(string key, string name, string value, bool use64BitView)
        {
            using (RegistryKey k = Open(key, use64BitView, true))
            {
                k.SetValue(name, value ?? "", RegistryValueKind.String);
            }
        }

        /// <summary>Removes a value; returns false when it was not there.</summary>
        public static bool DeleteValue(string key, string name, bool use64BitView)
        {
            if (Read(key, name, use64BitView) == null)
                return false;
            using (RegistryKey k = Open(key, use64BitView, true))
            {
                k.DeleteValue(name, false);
                return true;
            }
        }

        /// <summary>Removes a key with everything below it, when it is there.</summary>
        public static void DeleteKey(string key, bool use64BitView)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, use64BitView ? RegistryView.Registry64 : RegistryView.Default))
            {
                if (root.OpenSubKey(key) != null)
                    root.DeleteSubKeyTree(key);
            }
        }

        /// <summary>Writes the entry name under key: value, as text (kind is not read; its one caller gives MessageImportance.Normal).</summary>
        public static void AddEntry(string key, string name, MessageImportance kind, string value)
        {
            WriteValue(key, name, value ?? "", false);
        }
    }
}
