namespace Validation
{
    /// <summary>
    /// The text a task works on: the content read from the task's files or from a running
    /// application (Content), the detail of the last result read back (lastDetail) and the text of
    /// the task description (Text); and the creation of an application object by its ProgID.
    /// </summary>
    public static partial class ProcessTextReader
    {
        public static string Content = "";
        public static string lastDetail = "";
        public static string Text = "";

        /// <summary>Creates the application object registered under progId.</summary>
        public static object CreateObject(string progId)
        {
            return Microsoft.VisualBasic.Interaction.CreateObject(progId);
        }
    }
}
