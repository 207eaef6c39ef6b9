using System.Collections.Generic;

namespace Validation
{
    /// <summary>
    /// The saved state of a project question (JSON, encrypted beside its data file): the data
    /// files with their size and hash, and the projects, tree and state to restore.
    /// </summary>
    public class SavedTestState
    {
        public List<FileEntry> Files = new List<FileEntry>();
        public List<DynamicBinder.MOS2016_PROJECT> Projects;
        public List<DynamicBinder.TREE_CHILD_PARENT> Tree;
        public int State;
    }
}
