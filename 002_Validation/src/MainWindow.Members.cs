using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// The main window's state and the parts of its start that the task buttons rely on: the
    /// project being worked on, the revision of the answer files, the exercise files listed, and
    /// the timers the exam pages run.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The exam project the window works on, as read from its exercise list.</summary>
        public class ProjectData
        {
            public string UserId = "";
            public int ExamId;
            public string ExamTitle = "";
            public string ExamCode = "";
            public string Language = "";
            public string Version = "";
            public DateTime StartTime = DateTime.Now;
            public int Duration;
            public int TimeLimit;
            public int Mode;
            public int Level;
            public int Category;
            public string FilePath = "";
            public string FolderPath = "";
            public int CorrectCount;
            public int WrongCount;
            public int SkippedCount;
            public int MarkedCount;
            public int TotalCount;
            public int ScoreMode;
            public int PassScore;
            public int AttemptNumber;
            public string SessionId = "";
            public bool ShowHints;
            public bool ShuffleTasks;
            public bool TrainingMode;
            public string Comment = "";
            public int ApplicationType;
            public string ProjectJson = "";
            public string ResultPath = "";
            public string Description = "";
        }

        public DispatcherTimer ProgressTimer = new DispatcherTimer();
        public DispatcherTimer Timer = new DispatcherTimer();
        public DispatcherTimer ClockTimer = new DispatcherTimer();
        public DispatcherTimer StatusTimer = new DispatcherTimer();

        private ProjectData currentProject = new ProjectData();
        /// <summary>The section titles of the exam, and which section the task list is taken from.</summary>
        private string[][] sectionTitles = { new[] { "" } };
        private int currentSection;
        /// <summary>The revision of the answer files the next start works on, and the ones saved and opened last.</summary>
        private int RevisionCode = 1;
        private int savedRevision;
        private int openedRevision;
        private string sourceFolder = "";
        private bool sessionConfirmed;
        private bool includeHiddenTasks;
        private bool printJobsRun;
        private bool licenseChecked;
        private bool testStarted;

        public MainWindow()
        {
            InitializeComponent();
            if (MainWindowAccess.Instance == null)
                MainWindowAccess.Instance = this;
            ClockTimer.Interval = StatusTimer.Interval = TimeSpan.FromSeconds(1);
            ClockTimer.Tick += (sender, e) => { if (SessionClock.Tick()) ClockTimer.Stop(); };
            StatusTimer.Tick += (sender, e) => SessionClock.ShowStatus();
            ProgressTimer.Tick += (sender, e) => SessionClock.ShowProgress();
            LoadExercises();
        }

        /// <summary>
        /// The exercise list and the project the action button works on, from the source folder
        /// (ExerciseFolder): its first section, the files of that section's model folders, and
        /// whether hidden ones are among them.
        /// </summary>
        private void LoadExercises()
        {
            sectionTitles = ExerciseFolder.Sections(StateHolder.SourceRootPath);
            sourceFolder = sectionTitles[currentSection][0] == "" ? "" : Path.DirectorySeparatorChar + sectionTitles[currentSection][0];
            foreach (FileItem item in ExerciseFolder.Exercises(StateHolder.SourceRootPath + sourceFolder))
            {
                FileListBox.Items.Add(item);
                includeHiddenTasks |= (File.GetAttributes(item.Path) & FileAttributes.Hidden) != 0;
            }
            currentProject.UserId = StateHolder.UserId;
            currentProject.ExamTitle = sectionTitles[currentSection][0];
            currentProject.FolderPath = StateHolder.SourceRootPath + sourceFolder;
        }

        /// <summary>Starts the test whose id is given: LoadQuiz reads its set-up from the exam server and prepares the session.</summary>
        private void LoadQuiz_Click(object sender, RoutedEventArgs e)
        {
            int.TryParse(TestIdTextBox.Text.Trim(), out StateHolder.TestId);
            MaintenanceRunner.LoadQuiz();
        }

        /// <summary>
        /// Starts the test whose id is given on one of the user's subscriptions: with more than one
        /// the user picks it, as the ticket window lets them. The user's products are loaded from
        /// the exam server when ▶ has not loaded them yet; nothing starts without one.
        /// </summary>
        private void ActivateSubscription_Click(object sender, RoutedEventArgs e)
        {
            if (StateHolder.CurrentUser == null || StateHolder.CurrentUser.UserProducts.Count == 0)
                MaintenanceRunner.LoadUserSubscriptions();
            System.Collections.Generic.List<StateHolder.PRODUCT> products = StateHolder.CurrentUser == null ? new System.Collections.Generic.List<StateHolder.PRODUCT>() : StateHolder.CurrentUser.UserProducts;
            if (products.Count == 0)
                return;
            int productId = products[0].ProductID;
            int subscriptionId = products[0].SubscriptionID;
            if (products.Count > 1)
            {
                ProductPickerWindow picker = new ProductPickerWindow(products);
                picker.ShowDialog();
                if (picker.SelectedName == "")
                    return;
                string[] picked = picker.SelectedName.Replace(StringTable.Decode(323903), "").Split(new string[] { StringTable.Decode(133017) }, StringSplitOptions.RemoveEmptyEntries);
                productId = int.Parse(picked[0]);
                subscriptionId = int.Parse(picked[1]);
            }
            int testId;
            int.TryParse(TestIdTextBox.Text.Trim(), out testId);
            MaintenanceRunner.ActivateSubscription(testId, productId, subscriptionId);
        }

        private void Ticket_Click(object sender, RoutedEventArgs e)
        {
            shortcutToMyTicket();
        }

        /// <summary>
        /// The AppType of the exercise selected in the file list, by the file's extension (3 Word,
        /// 4 Excel, 5 Access, 6 PowerPoint, 8 Outlook, 20 Project); 0 when none is selected or the
        /// kind is unknown.
        /// </summary>
        private int GetFileType()
        {
            FileItem item = FileListBox.SelectedItem as FileItem;
            if (item == null || string.IsNullOrEmpty(item.Path))
                return 0;
            switch (Path.GetExtension(item.Path).ToLowerInvariant())
            {
                case ".doc": case ".docx": case ".docm": return 3;
                case ".xls": case ".xlsx": case ".xlsm": return 4;
                case ".mdb": case ".accdb": return 5;
                case ".ppt": case ".pptx": case ".pptm": return 6;
                case ".pst": case ".msg": return 8;
                case ".mpp": return 20;
                default: return 0;
            }
        }

        /// <summary>
        /// Opens the selected exercise for the interaction after delaySeconds: its kind becomes the
        /// first entry's AppType (an entry is made when there is none; ExportTaskRows keeps the
        /// type), and a file of a known kind is opened in its program and is the project's file.
        /// </summary>
        private void Open_in_CSAP_Interaction(int fileType, int delaySeconds)
        {
            MaintenanceRunner.Wait(Math.Max(0, delaySeconds) * 1000);
            if ((DynamicBinder.Entries == null || DynamicBinder.Entries.Length == 0) && fileType > 0)
                DynamicBinder.Entries = new[] { new DynamicBinder.Answer() };
            if (fileType > 0)
                DynamicBinder.Entries[0].AppType = fileType;
            FileItem item = FileListBox.SelectedItem as FileItem;
            if (fileType > 0 && item != null && File.Exists(item.Path))
            {
                currentProject.FilePath = item.Path;
                MaintenanceRunner.RunCommand(item.Path);
            }
        }

        /// <summary>Makes the folders the task works in exist.</summary>
        private void PrepareWorkspace()
        {
            foreach (string folder in new[] { StateHolder.DatabasePath, StateHolder.OutputFolder })
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
        }

        /// <summary>Moves to the next exercise of the list and its next revision.</summary>
        private void cmdNextQ_Click(object sender, RoutedEventArgs e)
        {
            if (FileListBox.Items.Count > 0)
                FileListBox.SelectedIndex = (FileListBox.SelectedIndex + 1) % FileListBox.Items.Count;
            RevisionCode++;
        }

        /// <summary>Fills the task fields: title, model, answer folder and delay.</summary>
        public void Configure(string title, string model, string path, string delay)
        {
            TitleTextBox.Text = title;
            ModelTextBox.Text = model;
            PathTextBox.Text = path;
            DelayTextBox.Text = delay;
        }

        /// <summary>Lets the user work in the window again, or stops it while a task runs.</summary>
        public void SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            ActionButton.IsEnabled = enabled;
        }

        /// <summary>Opens the ticket window, the user's tickets and coupons, at the window's top-left corner.</summary>
        public void shortcutToMyTicket()
        {
            // The user's points account is read from the exam server the first time the tickets
            // open, after the user's products as ★ loads them; without it (no user, no reply) the
            // window shows its view without access.
            if (StateHolder.ApiClient == null && (StateHolder.CurrentUser == null || StateHolder.CurrentUser.UserProducts.Count == 0))
                MaintenanceRunner.LoadUserSubscriptions();
            if (StateHolder.ApiClient == null && StateHolder.CurrentUser != null)
            {
                RewardsAccount account = new RewardsAccount(StateHolder.UserName);
                try
                {
                    account.LoadEarned();
                    account.LoadSpent();
                    account.RecalculateBalance();
                    StateHolder.ApiClient = account;
                }
                catch { }
            }
            new TicketWindow(new Point(Left, Top)).Show();
        }
    }
}
