using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// A question page (codes 23001 to 23025): shows the page texts Models loaded
    /// (Models.PageStateCache.Entries, from index 1) and the task's files, for TimeLimit seconds.
    /// </summary>
    public class MessageWindow : Window
    {
        public int Code;
        public string FilePath;
        public int TimeLimit;

        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int elapsed;

        public MessageWindow()
        {
            this.Width = 640;
            this.Height = 480;
            this.Topmost = true;
            this.Loaded += (sender, e) => this.Fill();
            this.timer.Tick += (sender, e) =>
            {
                this.elapsed++;
                if (this.TimeLimit > 0 && this.elapsed >= this.TimeLimit)
                {
                    this.timer.Stop();
                    this.Close();
                }
            };
            this.Closed += (sender, e) => this.timer.Stop();
        }

        private void Fill()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            string[] entries = Models.PageStateCache.Entries ?? new string[0];
            for (int i = 1; i < entries.Length; i++)
            {
                panel.Children.Add(new TextBlock { Text = entries[i], TextWrapping = TextWrapping.Wrap });
            }
            if (!string.IsNullOrEmpty(this.FilePath))
            {
                panel.Children.Add(new TextBlock { Text = this.FilePath, TextWrapping = TextWrapping.Wrap });
            }
            this.Content = new ScrollViewer { Content = panel };
            this.Title = this.Code.ToString();
            this.timer.Start();
        }
    }
}
