using System;
using System.Collections.Generic;
using System.IO;

namespace Validation
{
    /// <summary>
    /// Carries out the program's file operations and keeps one log entry per operation (what was
    /// done and whether it worked), in memory and in StateHolder.LogPath's files.log.
    /// </summary>
    public class FileLogger
    {
        private readonly List<string> entries = new List<string>();

        public int GetEntryCount()
        {
            return this.entries.Count;
        }

        public bool DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                this.Log("delete", path, true);
                return true;
            }
            catch (Exception)
            {
                this.Log("delete", path, false);
                return false;
            }
        }

        /// <summary>Moves a file over an existing one.</summary>
        public bool FilesMove2(string source, string target)
        {
            try
            {
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
                File.Move(source, target);
                this.Log("move", source + " > " + target, true);
                return true;
            }
            catch (Exception)
            {
                this.Log("move", source + " > " + target, false);
                return false;
            }
        }

        public bool PathExists(string path)
        {
            bool exists = File.Exists(path) || Directory.Exists(path);
            this.Log("exists", path, exists);
            return exists;
        }

        private void Log(string action, string path, bool ok)
        {
            string line = DateTime.Now.ToString("s") + "\t" + action + "\t" + (ok ? "ok" : "failed") + "\t" + path;
            this.entries.Add(line);
            try
            {
                if (!string.IsNullOrEmpty(StateHolder.LogPath))
                {
                    File.AppendAllText(Path.Combine(StateHolder.LogPath, "files.log"), line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
