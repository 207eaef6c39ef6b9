using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// The question window shown beside the exam application while a task runs: the task's title
    /// and text, the page navigation, the result views of questions that are not graded in an
    /// application, and the timers that move it with the application window.
    /// </summary>
    public partial class TestHost : Window
    {
        /// <summary>The question window of the running test.</summary>
        public static TestHost Instance;

        public DispatcherTimer AutoRunTimer = new DispatcherTimer();
        public DispatcherTimer BlinkTimer = new DispatcherTimer();
        public DispatcherTimer PositionTimer = new DispatcherTimer();
        /// <summary>The exam application's document windows (its Windows collection), reached late-bound.</summary>
        public dynamic Editors;
        /// <summary>Set while a page is being loaded into the window.</summary>
        public bool IsLoadingPage;
        /// <summary>Whether the window is shown at full width beside the application, or narrow.</summary>
        private bool expanded = true;
        /// <summary>The values a task handed to the window by name (Store).</summary>
        public readonly System.Collections.Generic.Dictionary<string, string> Values = new System.Collections.Generic.Dictionary<string, string>();

        public TestHost()
        {
            InitializeComponent();
            PositionTimer.Interval = TimeSpan.FromMilliseconds(500);
            PositionTimer.Tick += (sender, e) => { bool arranged = false; ArrangeWindows(ref arranged); };
            AutoRunTimer.Tick += AutoRunTimer_Tick;
            Closed += (sender, e) =>
            {
                // The window's timers stop with it; the next task or test makes a new one, and the
                // main window, hidden while the test ran (PrepareTestSession), comes back unless it
                // was closed itself (the program ending).
                AutoRunTimer.Stop();
                PositionTimer.Stop();
                if (Instance == this)
                    Instance = null;
                // A test still running (the main window's clock goes) ends as its time limit ends it.
                if (MainWindowAccess.Instance != null && MainWindowAccess.Instance.ClockTimer.IsEnabled)
                {
                    MainWindowAccess.Instance.ClockTimer.Stop();
                    SessionClock.End();
                }
                if (MainWindowAccess.Instance != null && Application.Current.Windows.OfType<Window>().Contains(MainWindowAccess.Instance))
                    MainWindowAccess.Instance.Visibility = Visibility.Visible;
            };
        }

        /// <summary>Auto-run: the next task is started and checked, which starts the timer again while the run goes on.</summary>
        private void AutoRunTimer_Tick(object sender, EventArgs e)
        {
            AutoRunTimer.Stop();
            if (StateHolder.ResultIndex + 1 < DynamicBinder.Entries.Length)
            {
                ExamRunner.RunSession(StateHolder.ResultIndex + 1, true);
                ExamRunner.ProcessTick(false);
            }
        }

        /// <summary>Leaves the start overlay: the test's clock and navigation start.</summary>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            ExamRunner.Launch();
        }

        /// <summary>Checks the question being answered.</summary>
        private void btnCheck_Click(object sender, RoutedEventArgs e)
        {
            ExamRunner.ProcessTick(false);
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (StateHolder.ResultIndex > 0)
                ExamRunner.RunSession(StateHolder.ResultIndex - 1, true);
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (StateHolder.ResultIndex + 1 < DynamicBinder.Entries.Length)
                ExamRunner.RunSession(StateHolder.ResultIndex + 1, true);
        }

        /// <summary>Opens the question's demonstration file the way a task's files are opened.</summary>
        private void DemoButton_Click(object sender, RoutedEventArgs e)
        {
            ExamRunner.CopyFiles(new[] { DynamicBinder.Entries[StateHolder.ResultIndex].DemoFile }, StateHolder.ResultIndex);
        }

        /// <summary>Shows the hint of the question.</summary>
        private void HelpButton_Click(object sender, RoutedEventArgs e)
        {
            if (HintWindow.Instance == null)
                HintWindow.Instance = new HintWindow();
            HintWindow.Instance.UpdateHint();
            HintWindow.Instance.Show();
        }

        /// <summary>Opens the page's help address that RunSession put on the button.</summary>
        private void LinkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(LinkButton.Tag as string))
                MaintenanceRunner.RunCommand((string)LinkButton.Tag);
        }

        /// <summary>The width of the side bar, in device-independent pixels.</summary>
        public float SidebarWidth
        {
            get { return (float)Sidebar.Width; }
            set { Sidebar.Width = value; }
        }

        /// <summary>Brings the window up for the task: topmost on the right of the screen, its text shown.</summary>
        public void Open_in_CSAP_Interaction(int fileType)
        {
            Content.Visibility = Visibility.Visible;
            StartOverlay.Visibility = Visibility.Collapsed;
            bool arranged = false;
            ArrangeWindows(ref arranged);
            Show();
            Activate();
        }

        /// <summary>Releases an application object the task held.</summary>
        public void ReleaseObject(object target)
        {
            if (target != null && Marshal.IsComObject(target))
                Marshal.FinalReleaseComObject(target);
        }

        /// <summary>Takes a question's result view out of the window.</summary>
        public void RemoveResult(UIElement view)
        {
            ResultsPanel.Children.Remove(view);
        }

        /// <summary>Places the window on the right of the work area and the rest of the screen to the application; arranged tells whether it moved.</summary>
        public void ArrangeWindows(ref bool arranged)
        {
            Rect area = SystemParameters.WorkArea;
            double width = expanded ? Math.Max(MinWidth, 420) : 200;
            double left = area.Right - width;
            arranged = Left != left || Top != area.Top || Height != area.Height;
            Left = left;
            Top = area.Top;
            Width = width;
            Height = area.Height;
        }

        /// <summary>Keeps a value under its name; a later value replaces the earlier one.</summary>
        public void Store(string name, string value)
        {
            Values[name] = value;
        }

        public void SetExpanded(bool isExpanded)
        {
            expanded = isExpanded;
        }

        /// <summary>Lays the window out again for its width: the side bar only when expanded.</summary>
        public void UpdateLayoutState()
        {
            Sidebar.Visibility = expanded ? Visibility.Visible : Visibility.Collapsed;
            bool arranged = false;
            ArrangeWindows(ref arranged);
        }

        /// <summary>An introduction page: its text, with the navigation to the next pages and no link.</summary>
        public void ShowIntro()
        {
            Content.Visibility = Visibility.Visible;
            LinkButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>An introduction page with its link button.</summary>
        public void ShowIntroWithLink()
        {
            ShowIntro();
            LinkButton.Visibility = Visibility.Visible;
        }

        /// <summary>Puts a notice (HTML-free text) at the top of the page's text.</summary>
        public void ShowNotice(string notice)
        {
            Paragraph paragraph = new Paragraph(new Run(System.Text.RegularExpressions.Regex.Replace(notice ?? "", "<[^>]+>", "")));
            if (Content.Document.Blocks.FirstBlock != null)
                Content.Document.Blocks.InsertBefore(Content.Document.Blocks.FirstBlock, paragraph);
            else
                Content.Document.Blocks.Add(paragraph);
        }

        /// <summary>Closes an application document the window opened, late-bound.</summary>
        public void CloseDocument(object document)
        {
            if (document != null)
                ((dynamic)document).Close();
        }

        /// <summary>Closes one of the windows the page opened.</summary>
        public void CloseWindow(Window window)
        {
            if (window != null)
                window.Close();
        }
    }
}
