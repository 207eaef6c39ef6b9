using System.Collections.Generic;

namespace ELBERA
{
    /// <summary>
    /// Plain field names match the JSON keys one to one, so renaming any field stops that value
    /// from being read.
    /// </summary>
    internal class ChromiumBookmark
    {
        public string checksum;
        public ROOTS roots;
    }
    internal class ROOTS 
    { 
        public BOOKMARK_ITEM bookmark_bar;
        public BOOKMARK_ITEM other;
    }
    internal class BOOKMARK_ITEM { 
        public List<CHILD> children;
    }
    internal class CHILD
    {
        /// <summary>
        /// Folder entries nest further entries here, so readers must walk this list recursively.
        /// </summary>
        public List<CHILD> children;
        public string date_added;
        public string guid;
        public string id;
        public string name;
        public string type;
        public string url;
    }
}
