using System.IO;
using System.Linq;

namespace Validation
{
    /// <summary>
    /// Clears what a previous session left before a new one starts: the working copies of the
    /// task files (LocalRootPath\AccessVersion, where ExamRunner.CopyFiles puts them); after a
    /// check, only what the question checked left there (AfterCheck).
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

        /// <summary>
        /// After a check: removes from the work folder the files the question being answered put
        /// there (its resource files and files, as DynamicBinder.RunSetup and ExamRunner.CopyFiles
        /// name them) that no other question of the session names; the next questions' files stay.
        /// </summary>
        public static void AfterCheck()
        {
            DynamicBinder.Answer entry = DynamicBinder.Entries[StateHolder.ResultIndex];
            System.Func<DynamicBinder.Answer, string[]> names = e => (e.ResourceFiles ?? new string[0]).Concat((e.Files ?? new string[0]).Select(Path.GetFileName)).ToArray();
            foreach (string name in names(entry).Except(DynamicBinder.Entries.Where(e => e != entry).SelectMany(names), System.StringComparer.OrdinalIgnoreCase))
            {
                MaintenanceRunner.DeleteFile(Path.Combine(StateHolder.LocalRootPath, StateHolder.AccessVersion, name), false);
            }
        }
    }
}
