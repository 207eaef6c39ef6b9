namespace Validation
{
    /// <summary>A saved data file: its size in bytes and its hash (kept under FilePath).</summary>
    public class FileEntry
    {
        public string FilePath;
        public long FileSize;
    }
}
