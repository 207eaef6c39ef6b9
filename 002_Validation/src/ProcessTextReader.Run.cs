namespace Validation
{
    public static partial class ProcessTextReader
    {
        /// <summary>
        /// The handler ProcessEntry calls for an entry of AppType 2. None of the late-bound part's checks
        /// grades this type (they read the CAD drawing, AppTypes 17 and 19, or the scripted host's
        /// documents, AppTypes 53 to 55), so no id is mapped and every entry gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            return 0;
        }
    }
}
