using System.Collections.Generic;
using Microsoft.Win32;

namespace Validation
{
    /// <summary>
    /// Reads the settings a desktop client keeps in the current user's registry (the keys are
    /// paths below HKEY_CURRENT_USER, as RegistryHelper takes them). Open gives a handle on a key,
    /// GetProperty reads one of its values and Close lets the key go.
    /// </summary>
    internal class ItemPropertyReader
    {
        private readonly List<RegistryKey> keys = new List<RegistryKey>();

        /// <summary>A handle (from 1) on the key at path, for writing when writable; 0 when the key is missing.</summary>
        public int Open(string path, bool writable)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path, writable);
            if (key == null)
            {
                return 0;
            }
            keys.Add(key);
            return keys.Count;
        }

        /// <summary>The value name of the key behind handle, as text; "" when it or the key is missing.</summary>
        public string GetProperty(int handle, string name)
        {
            if (handle < 1 || handle > keys.Count || keys[handle - 1] == null)
            {
                return "";
            }
            object value = keys[handle - 1].GetValue(name);
            return value == null ? "" : value.ToString();
        }

        /// <summary>Closes the key behind handle; a handle of 0 (no key) is passed over.</summary>
        public void Close(int handle)
        {
            if (handle < 1 || handle > keys.Count || keys[handle - 1] == null)
            {
                return;
            }
            keys[handle - 1].Close();
            keys[handle - 1] = null;
        }
    }
}
