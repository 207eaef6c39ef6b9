namespace Validation
{
    /// <summary>The program's main window, for the parts that drive it (its frame, its timers, its state).</summary>
    public static partial class MainWindowAccess
    {
        public static MainWindow Instance;
    }
}
