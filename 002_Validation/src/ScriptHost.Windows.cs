namespace Validation
{
    internal partial class ScriptHost
    {
        /// <summary>
        /// The host's further documents; with Document2 and Primary they are shown again when a
        /// paused test goes on (ExamRunner.Launch).
        /// </summary>
        public static object Secondary;
        public static object Tertiary;

        /// <summary>Shows or hides a document of the scripted host (late-bound, by its Visible property).</summary>
        public static void SetVisible(object document, bool visible)
        {
            ((dynamic)document).Visible = visible;
        }

        /// <summary>Minimises the window of a document of the scripted host (by its window handle, Hwnd).</summary>
        public static void Minimize(object document)
        {
            NativeMethods.ShowWindow((int)((dynamic)document).Hwnd, 6);
        }

        /// <summary>Restores the window of a document of the scripted host, bringing it to the front.</summary>
        public static void Restore(object document)
        {
            NativeMethods.ShowWindow((int)((dynamic)document).Hwnd, 9);
        }
    }
}
