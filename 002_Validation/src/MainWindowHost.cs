using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// The page the main window shows while a session is prepared: the status line and the
    /// progress over the preparation steps, both taken from what MaintenanceRunner.ShowProgress shows.
    /// </summary>
    public class MainWindowHost : Page
    {
        public static MainWindowHost Instance;

        private readonly TextBlock status = new TextBlock { Margin = new Thickness(12), TextWrapping = TextWrapping.Wrap };
        private readonly ProgressBar progress = new ProgressBar { Height = 16, Margin = new Thickness(12), Minimum = 0 };
        private readonly DispatcherTimer refresh = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };

        public MainWindowHost()
        {
            StackPanel panel = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
            panel.Children.Add(this.status);
            panel.Children.Add(this.progress);
            this.Content = panel;
            this.refresh.Tick += (sender, e) =>
            {
                this.status.Text = StateHolder.StatusText ?? "";
                this.progress.Value = Math.Min(this.progress.Maximum, Math.Max(0, MaintenanceRunner.ProgressStep));
            };
            this.refresh.Start();
        }

        /// <summary>Starts a new page; with fresh set the steps shown before are forgotten.</summary>
        public static void Reset(bool fresh)
        {
            if (Instance != null)
            {
                Instance.refresh.Stop();
            }
            Instance = new MainWindowHost();
            if (fresh)
            {
                MaintenanceRunner.ProgressStep = 0;
            }
        }

        public void SetStatus(string text)
        {
            StateHolder.StatusText = text;
            this.status.Text = text;
        }

        public void SetStepCount(double count)
        {
            this.progress.Maximum = count;
        }
    }
}
