using System.Windows;
using System.Windows.Controls;

namespace Validation
{
    /// <summary>
    /// The window showing a project task's progress page (HTML); the exam asks its script for
    /// values such as the result dialog's delay.
    /// </summary>
    public class ProgressWindow : Window
    {
        public static ProgressWindow Instance;

        private readonly WebBrowser browser = new WebBrowser();

        public ProgressWindow()
        {
            this.Content = this.browser;
        }

        /// <summary>Runs the page's script function args[0] with the other arguments.</summary>
        public object CallScript(object[] args)
        {
            object[] rest = new object[args.Length - 1];
            System.Array.Copy(args, 1, rest, 0, rest.Length);
            return this.browser.InvokeScript((string)args[0], rest);
        }

        /// <summary>Shows the page at path (a file of the task or an address).</summary>
        public void Navigate(string path)
        {
            this.browser.Navigate(new System.Uri(path));
        }

        public static void CloseWindow()
        {
            if (Instance != null)
            {
                Instance.Close();
                Instance = null;
            }
        }
    }
}
