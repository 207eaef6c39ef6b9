using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// A notice (codes 23003 to 23011): shows the copied document (DocumentPath) for TimeLimit
    /// seconds and closes itself when the time is up.
    /// </summary>
    public class NoticeWindow : Window
    {
        public int Code;
        public int TimeLimit;
        public string DocumentPath;

        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private int elapsed;

        public NoticeWindow()
        {
            this.Width = 800;
            this.Height = 600;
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

        public void Open()
        {
            WebBrowser browser = new WebBrowser();
            this.Content = browser;
            this.Title = this.Code.ToString();
            if (!string.IsNullOrEmpty(this.DocumentPath) && File.Exists(this.DocumentPath))
            {
                browser.Navigate(new Uri(Path.GetFullPath(this.DocumentPath)));
            }
            this.Show();
            this.timer.Start();
        }
    }
}
