using System.Collections.Generic;
using System.Diagnostics;

namespace Validation
{
    /// <summary>Measures the time spent on a piece of work (a revision of the answer files), by slot.</summary>
    public static class TimeTracker
    {
        private static readonly Dictionary<int, Stopwatch> Watches = new Dictionary<int, Stopwatch>();

        /// <summary>
        /// The seconds measured in slot since it was started (a slot starts when first asked for);
        /// with restart, the slot starts again from zero.
        /// </summary>
        public static int GetTimeElapsed(int slot, bool restart)
        {
            Stopwatch watch;
            if (!Watches.TryGetValue(slot, out watch))
            {
                watch = Stopwatch.StartNew();
                Watches[slot] = watch;
            }
            int seconds = (int)watch.Elapsed.TotalSeconds;
            if (restart)
                watch.Restart();
            return seconds;
        }
    }
}
