using System.IO;

namespace Validation
{
    /// <summary>
    /// Clears what a previous session left before a new one starts: the working copies of the
    /// task files (LocalRootPath\AccessVersion, where ExamRunner.CopyFiles puts them).
    /// </summary>
    public static class Cleanup
    {
        public static void Run()
        {
            if (string.IsNullOrEmpty(StateHolder.LocalRootPath) || string.IsNullOrEmpty(StateHolder.AccessVersion))
            {
                return;
            }
            string folder = Path.Combine(StateHolder.LocalRootPath, StateHolder.AccessVersion);
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                }
                catch (System.UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
