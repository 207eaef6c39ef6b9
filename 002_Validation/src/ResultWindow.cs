using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    /// <summary>
    /// Plays a task's media (the first of its files) from StartValue to EndValue, in seconds (an
    /// EndValue below 0 plays to the end); it opens as soon as it is made, over the message area
    /// of the question window (AppWindows.Document2) when main is set.
    /// </summary>
    public class ResultWindow : Window
    {
        public double StartValue;
        public double EndValue = -1;

        private readonly MediaElement media = new MediaElement { LoadedBehavior = MediaState.Manual, UnloadedBehavior = MediaState.Close };
        private readonly System.Windows.Threading.DispatcherTimer watch = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };

        public ResultWindow(string[] files, bool main)
        {
            this.Title = Path.GetFileName(files[0]);
            this.Content = this.media;
            this.Width = 800;
            this.Height = 600;
            this.media.Source = new Uri(Path.GetFullPath(files[0]));
            this.media.MediaOpened += (sender, e) =>
            {
                this.media.Position = TimeSpan.FromSeconds(Math.Max(0, this.StartValue));
                this.watch.Start();
            };
            this.watch.Tick += (sender, e) =>
            {
                if (this.EndValue >= 0 && this.media.Position.TotalSeconds >= this.EndValue)
                {
                    this.media.Pause();
                    this.watch.Stop();
                }
            };
            this.Closed += (sender, e) =>
            {
                this.watch.Stop();
                this.media.Close();
            };
            if (main)
            {
                this.Left = AppWindows.Document2.Left;
                this.Top = AppWindows.Document2.Top;
            }
            this.Show();
            this.media.Play();
        }
    }
}
