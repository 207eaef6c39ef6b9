namespace Validation
{
    /// <summary>
    /// What the main window's timers do at each tick, apart from the window: ClockTimer counts the
    /// session's time against its limit, StatusTimer shows the page's summary on the status line,
    /// ProgressTimer shows how long the check being run has taken.
    /// </summary>
    public static class SessionClock
    {
        /// <summary>
        /// ClockTimer: the seconds the session has run (those carried over and the session
        /// stopwatch's, as the summary counts them) against StateHolder.TimeLimitSeconds; once the
        /// limit has passed, the test ends as ExamRunner.FinishSession ends it. True when the test
        /// is over (the clock stops).
        /// </summary>
        public static bool Tick()
        {
            if (StateHolder.CurrentState == Difficulty.RunState.Finished)
                return true;
            if (StateHolder.TimeLimitSeconds <= 0 || StateHolder.ElapsedSecondsBefore + (int)StateHolder.SessionWatch.Elapsed.TotalSeconds < StateHolder.TimeLimitSeconds)
                return false;
            End();
            return true;
        }

        /// <summary>
        /// Ends the test as its time limit ends it (ExamRunner.FinishSession sends the results), once:
        /// not again when it has ended already. The question window ends a running test so when it closes.
        /// </summary>
        public static void End()
        {
            if (StateHolder.CurrentState != Difficulty.RunState.Finished)
                ExamRunner.FinishSession();
        }

        /// <summary>StatusTimer: the status line shows the summary of the page (ExamRunner.RunSession), with the session's time.</summary>
        public static void ShowStatus()
        {
            StateHolder.StatusText = StateHolder.StatusSummary ?? "";
        }

        /// <summary>ProgressTimer: while a check runs, the status line shows the check (ExamRunner.ProcessTick) with the time it has taken.</summary>
        public static void ShowProgress()
        {
            StateHolder.StatusText = StringTable.Decode(175247) + " " + MaintenanceRunner.FormatTime((int)StateHolder.CheckStopwatch.Elapsed.TotalSeconds, false);
        }
    }
}
