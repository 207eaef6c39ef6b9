using System.Windows;

namespace Validation
{
    /// <summary>
    /// The program's start: App.xaml opens MainWindow, the window from which a task is started.
    /// </summary>
    public partial class App : Application
    {
    }
}
