using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Validation
{
    /// <summary>
    /// A task popup (codes 24600 to 24650): shows the location's message and counts the time
    /// limit down from Counter; it closes itself when the time is up.
    /// </summary>
    public class PopupWindow : Window
    {
        public int Code;
        public int Counter;
        public int TimeLimit;
        public string Message;

        private readonly TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(12) };
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public PopupWindow()
        {
            this.Content = this.text;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.Topmost = true;
            this.timer.Tick += (sender, e) =>
            {
                this.Counter++;
                this.Title = (this.TimeLimit - this.Counter).ToString();
                if (this.TimeLimit > 0 && this.Counter >= this.TimeLimit)
                {
                    this.timer.Stop();
                    this.Close();
                }
            };
            this.Closed += (sender, e) => this.timer.Stop();
        }

        public void Open()
        {
            this.text.Text = this.Message ?? "";
            this.Title = (this.TimeLimit - this.Counter).ToString();
            this.Show();
            this.timer.Start();
        }
    }
}
