using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace Validation
{
    internal partial class ExamRunner
    {
        /// <summary>
        /// Runs a project test (format 3): its question becomes the one being answered, its task
        /// files are put in the working folder and opened, and the project window shows its start
        /// page. The task's time starts here; ProcessTick reads it when the project is checked.
        /// </summary>
        public static void RunTest(int index)
        {
            StateHolder.ResultIndex = index;
            DynamicBinder.Answer entry = DynamicBinder.Entries[index];
            StateHolder.CurrentPageId = entry.Id;
            PrintJob.ResetDocument();
            if (ProgressWindow.Instance == null)
            {
                ProgressWindow.Instance = new ProgressWindow();
            }
            if (!string.IsNullOrEmpty(entry.StartFile))
            {
                ProgressWindow.Instance.Navigate(StateHolder.LocalRootPath + Path.DirectorySeparatorChar + StateHolder.AccessVersion + Path.DirectorySeparatorChar + entry.StartFile);
            }
            ProgressWindow.Instance.Show();
            CopyFiles(entry.Files, index);
            if (StateHolder.SessionState == Difficulty.SessionStateKind.Ready)
            {
                StateHolder.SessionState = Difficulty.SessionStateKind.Running;
                OnSessionStarted();
            }
            StateHolder.TaskStopwatch = Stopwatch.StartNew();
            StateHolder.SessionWatch.Start();
            RefreshNavigation(true, true);
            SetNavigationState(true, StateHolder.IsPaused);
        }

        /// <summary>
        /// Brings the question window's navigation in line with the page shown: with buttons the
        /// back button shows only where there is a page before it (never in a sequential test),
        /// with labels the page counter of the navigator follows the page label. The furthest page
        /// reached is kept (RunSession compares it in a sequential test).
        /// </summary>
        public static void RefreshNavigation(bool buttons, bool labels)
        {
            StateHolder.MaxVisitedIndex = Math.Max(StateHolder.MaxVisitedIndex, StateHolder.ResultIndex);
            if (TestHost.Instance == null)
            {
                return;
            }
            if (buttons)
            {
                TestHost.Instance.PreviousButton.Visibility = StateHolder.ResultIndex > 0 && !StateHolder.IsSequential ? Visibility.Visible : Visibility.Hidden;
            }
            if (labels)
            {
                TestHost.Instance.NavigatorPageLabel.Text = TestHost.Instance.PageLabel.Text;
            }
        }

        /// <summary>
        /// The first page of a session is shown: the session's clocks start, the screen's work area
        /// is kept (an exam's check restores it), and outside training the Print Screen key is taken
        /// away for the rest of the test (ProcessTick gives it back while it checks).
        /// </summary>
        public static void OnSessionStarted()
        {
            StateHolder.ScreenBounds = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            StateHolder.SessionTimer.Start();
            StateHolder.ElapsedTimer.Start();
            if (RequestOptions.QuizOptions.Level != Difficulty.QuizLevel.Practice)
            {
                DisablePrintScreen(true, true);
            }
        }

        /// <summary>
        /// Ends the session once its question was checked: no more files are prepared for it
        /// (CopyFiles), its clocks stop and its results go to the exam server, with the score when
        /// an exam is being taken.
        /// </summary>
        public static void FinishSession()
        {
            StateHolder.IsFinished = true;
            StateHolder.CurrentState = Difficulty.RunState.Finished;
            foreach (Stopwatch watch in new Stopwatch[] { StateHolder.SessionTimer, StateHolder.ElapsedTimer, StateHolder.QuestionTimer })
            {
                if (watch != null)
                {
                    watch.Stop();
                }
            }
            BusyScope.ResultsQuestion[] results = CollectResults();
            if (StateHolder.CurrentExam != null)
            {
                BillingService.SubmitResultsWithScore(results);
            }
            else
            {
                BillingService.SubmitResults(results);
            }
        }

        /// <summary>
        /// The session's results as the server takes them: one record for each question that was
        /// checked, with its full points, the points earned, whether all were earned, and the
        /// seconds spent; edumode marks a training session.
        /// </summary>
        internal static BusyScope.ResultsQuestion[] CollectResults()
        {
            List<BusyScope.ResultsQuestion> results = new List<BusyScope.ResultsQuestion>();
            foreach (DynamicBinder.Answer entry in DynamicBinder.Entries)
            {
                if (!entry.IsCompleted)
                {
                    continue;
                }
                BusyScope.ResultsQuestion result = new BusyScope.ResultsQuestion();
                result.id = entry.Id;
                result.bathmoi = entry.MaxScore;
                result.user_bathmoi = entry.Score;
                result.result = entry.MaxScore > 0 && entry.Score >= entry.MaxScore ? 1 : 0;
                result.time = entry.elapseSec;
                result.edumode = RequestOptions.QuizOptions.Level == Difficulty.QuizLevel.Practice;
                results.Add(result);
            }
            return results.ToArray();
        }

        private const int PrintScreenKey = 0x2C;
        private const int AltModifier = 0x0001;
        private static readonly int[] PrintScreenModifiers = { 0, AltModifier };
        private static bool printScreenDisabled;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, int key);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool OpenClipboard(IntPtr owner);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool EmptyClipboard();

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool CloseClipboard();

        /// <summary>
        /// Takes the Print Screen key (alone and with Alt) from Windows while disable is set, so
        /// no screenshot of the test can be taken, and gives it back otherwise; clearClipboard
        /// empties the clipboard too, so a picture taken before is gone.
        /// </summary>
        public static void DisablePrintScreen(bool disable, bool clearClipboard)
        {
            if (disable != printScreenDisabled)
            {
                for (int i = 0; i < PrintScreenModifiers.Length; i++)
                {
                    if (disable)
                    {
                        RegisterHotKey(IntPtr.Zero, PrintScreenKey + i, PrintScreenModifiers[i], PrintScreenKey);
                    }
                    else
                    {
                        UnregisterHotKey(IntPtr.Zero, PrintScreenKey + i);
                    }
                }
                printScreenDisabled = disable;
            }
            if (clearClipboard && OpenClipboard(IntPtr.Zero))
            {
                EmptyClipboard();
                CloseClipboard();
            }
        }

        /// <summary>
        /// Lets the user move between pages again (or not), and pauses or resumes the test.
        /// </summary>
        public static void SetNavigationState(bool enabled, bool paused)
        {
            StateHolder.IsPaused = paused;
            TestHost.Instance.PreviousButton.IsEnabled = enabled;
            TestHost.Instance.NextButton.IsEnabled = enabled;
            TestHost.Instance.PageNavigator.IsEnabled = enabled;
        }
    }
}
