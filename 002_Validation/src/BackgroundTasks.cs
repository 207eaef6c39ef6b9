using System.Diagnostics;

namespace Validation
{
    /// <summary>The timing the program keeps while a session runs.</summary>
    public static class BackgroundTasks
    {
        /// <summary>Stops every session, test, question and page stopwatch that is running.</summary>
        public static void StopAll()
        {
            foreach (Stopwatch watch in new Stopwatch[]
            {
                StateHolder.SessionTimer, StateHolder.SessionWatch, StateHolder.TestTimer, StateHolder.TestStopwatch,
                StateHolder.QuestionTimer, StateHolder.QuestionStopwatch, StateHolder.TaskStopwatch,
                StateHolder.CheckStopwatch, StateHolder.ElapsedTimer
            })
            {
                if (watch != null)
                {
                    watch.Stop();
                }
            }
        }
    }
}
