using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// The result of a checked project test: for each skill tree of the question the tasks solved
    /// out of its tasks, and the points earned out of the exam's points. It closes itself after the
    /// delay the project window gave (SetDelay), counting down in its title.
    /// </summary>
    public class ResultDialog : Window
    {
        public static ResultDialog Instance;

        private readonly DispatcherTimer countdown = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int remaining;

        public ResultDialog()
        {
            DynamicBinder.Answer entry = DynamicBinder.Entries[StateHolder.ResultIndex];
            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            if (entry.Tree != null)
            {
                foreach (DynamicBinder.TREE_CHILD_PARENT tree in entry.Tree)
                {
                    panel.Children.Add(new TextBlock { Text = tree.id.ToString() + ": " + tree.correctSolved.ToString() + " / " + tree.totalTasks.ToString() });
                }
            }
            panel.Children.Add(new TextBlock { Text = entry.attmpt.ToString() + " / " + entry.MaxScore.ToString(), FontWeight = FontWeights.Bold, Margin = new Thickness(0, 8, 0, 0) });
            this.Content = panel;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Topmost = true;
            this.countdown.Tick += (sender, e) =>
            {
                this.remaining--;
                this.Title = this.remaining.ToString();
                if (this.remaining <= 0)
                {
                    this.countdown.Stop();
                    this.Close();
                }
            };
            this.Loaded += (sender, e) =>
            {
                if (this.remaining > 0)
                {
                    this.countdown.Start();
                }
            };
            this.Closed += (sender, e) =>
            {
                this.countdown.Stop();
                Instance = null;
            };
        }

        /// <summary>The seconds the dialog stays open; 0 or less keeps it open until closed.</summary>
        public void SetDelay(int seconds)
        {
            this.remaining = seconds;
            this.Title = seconds > 0 ? seconds.ToString() : StateHolder.Texts[1];
        }
    }
}
