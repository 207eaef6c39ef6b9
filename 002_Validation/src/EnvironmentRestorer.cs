namespace Validation
{
    /// <summary>
    /// Puts the desktop back as it was before the exam: the shell (taskbar) and the work area of
    /// the screen.
    /// </summary>
    public static class EnvironmentRestorer
    {
        public static void Restore()
        {
            ShellState.Restore();
            System.Drawing.Rectangle bounds = StateHolder.ScreenBounds;
            if (!bounds.IsEmpty)
            {
                new MachineInfo(bounds.Left, bounds.Right, bounds.Top, bounds.Bottom).ApplyBounds();
            }
        }
    }
}
