namespace Validation
{
    /// <summary>
    /// The question window under the name the chart, browser and media windows and the mail tasks
    /// use: the chart and browser windows lie over its message area (the chart window tints its
    /// menu bar), the media window opens at its place, and the tasks hand it values (Store).
    /// </summary>
    public static class AppWindows
    {
        public static TestHost Document2
        {
            get { return TestHost.Instance; }
        }
    }
}
