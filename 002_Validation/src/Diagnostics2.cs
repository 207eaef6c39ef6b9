using System.Collections.Generic;

namespace Validation
{
    /// <summary>
    /// The finding recorder: the check list of the page being worked on and, for each of its steps,
    /// whether the last check found it done. Checks mark steps through FindingRecorder.Record; the
    /// exam runner loads the page's list, shows it and closes it.
    /// </summary>
    public partial class Diagnostics2
    {
        /// <summary>The recorder of the current page.</summary>
        public static Diagnostics2 FindingRecorder = new Diagnostics2();

        /// <summary>The step captions of the loaded check list, step 1 first.</summary>
        public List<string> Checks = new List<string>();
        /// <summary>What the last check found for each step number.</summary>
        public Dictionary<int, bool> Findings = new Dictionary<int, bool>();
        /// <summary>The task whose check recorded last.</summary>
        public int TaskId;
        public bool Topmost;
        // The recorder has no window of its own, so it is never left open for the user to close:
        // it stays collapsed, and the exam runner's wait for it to collapse ends at once.
        private int visibility = (int)System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility Visibility
        {
            get { return (System.Windows.Visibility)visibility; }
            set { visibility = (int)value; }
        }

        /// <summary>Loads a page's check list, one step a line, and forgets earlier findings.</summary>
        public void LoadChecks(string checkList)
        {
            Checks = new List<string>((checkList ?? "").Replace("\r", "").Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
            Findings.Clear();
        }

        /// <summary>Records whether the check of task taskId found step done.</summary>
        public void Record(int taskId, int step, bool done)
        {
            TaskId = taskId;
            Findings[step] = done;
        }

        /// <summary>Drops the findings of the previous check, keeping the list.</summary>
        public void Update()
        {
            Findings.Clear();
        }

        /// <summary>Keeps the recorder above the page; there is no window to make visible.</summary>
        public void Show()
        {
            Topmost = true;
        }

        public void Close()
        {
            Visibility = System.Windows.Visibility.Collapsed;
            Findings.Clear();
        }
    }
}
