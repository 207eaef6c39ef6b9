using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    /// <summary>
    /// Shows a task file (a page, a picture, a document the browser opens) in a browser window;
    /// with main set it lies over the message area of the question window (AppWindows.Document2).
    /// </summary>
    public class BrowserWindow : Window
    {
        private readonly WebBrowser browser = new WebBrowser();
        private readonly bool main;

        public BrowserWindow(string path, bool main)
        {
            this.main = main;
            this.Title = Path.GetFileName(path);
            this.Content = this.browser;
            this.Width = 800;
            this.Height = 600;
            this.Loaded += (sender, e) =>
            {
                if (this.main)
                {
                    this.Left = AppWindows.Document2.Left;
                    this.Top = AppWindows.Document2.Top;
                    this.Width = Math.Max(200, AppWindows.Document2.mpMsgBox.ActualWidth);
                    this.Height = Math.Max(200, AppWindows.Document2.mpMsgBox.ActualHeight);
                }
                this.browser.Navigate(new Uri(Path.GetFullPath(path)));
            };
            this.Closed += (sender, e) => this.browser.Dispose();
        }
    }
}
