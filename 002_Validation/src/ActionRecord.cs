using System;
using System.IO;

namespace Validation
{
    /// <summary>
    /// One opened task window (popup, message, notice) as logged for the session: its kind, time
    /// limit, route and counters. Save appends it as one line to the session's action log.
    /// </summary>
    public class ActionRecord
    {
        public int Counter;
        public int Kind;
        public int Limit;
        public int Owner;
        public int Total;
        public string Route;

        /// <summary>The log file, in StateHolder.LogPath.</summary>
        public static string LogFile
        {
            get { return Path.Combine(StateHolder.LogPath ?? "", "actions.log"); }
        }

        public void Save()
        {
            string line = string.Join("\t", new string[]
            {
                DateTime.Now.ToString("s"),
                this.Kind.ToString(),
                this.Limit.ToString(),
                this.Counter.ToString(),
                this.Owner.ToString(),
                this.Total.ToString(),
                this.Route ?? ""
            });
            File.AppendAllText(LogFile, line + Environment.NewLine);
        }
    }
}
