namespace Validation
{
    /// <summary>Fingerprints files, so a saved answer can be compared with a reference file.</summary>
    public class AuditSession
    {
        /// <summary>The MD5 of the file as lower-case hex; null when it cannot be read.</summary>
        public string ComputeHash(string path)
        {
            return MaintenanceRunner.FileHash(path);
        }
    }
}
