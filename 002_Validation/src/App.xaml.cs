using System.Windows;

namespace Validation
{
    /// <summary>
    /// The program's start: the settings and the texts of the user interface are loaded, then
    /// App.xaml opens MainWindow, the window from which a test or a task is started.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            StateHolder.LoadSettings();
        }
    }
}
