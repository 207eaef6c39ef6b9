namespace Validation
{
    public static partial class PathParts
    {
        /// <summary>
        /// The separator put between the database folder and a file below it.
        /// </summary>
        public static readonly string Separator = System.IO.Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// Runs the check of an entry of AppType 53, a document of the scripted host graded by ScoreCalculator:
        /// ids 11000 to 11012, one a check, in the order of the ScoreCalculator files, each called with the
        /// entry id. The checks read ScriptHost.Document2 and ScriptHost.Primary as they are. Only the checks
        /// in the build have a case (the other ids are kept for theirs); an id with no check gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            switch (checked(entryId - 11000))
            {
                case 12:
                    return ScoreCalculator.CalculateScore(entryId);
            }
            return 0;
        }
    }
}
