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
        /// ids 11000 to 11012, one a check, each called with the entry id. The checks read ScriptHost.Document2 and ScriptHost.Primary, those held or else taken from
        /// the running host (ScriptHost.TakeRunning); an id with no check gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            ScriptHost.TakeRunning();
            switch (checked(entryId - 11000))
            {
                case 0:
                    return ScoreCalculator.RunChecks(entryId);
                case 1:
                    return ScoreCalculator.ScoreShapes(entryId);
                case 2:
                    return ScoreCalculator.RunChecks2(entryId);
                case 3:
                    return ScoreCalculator.VerifyBasicStages(entryId);
                case 4:
                    return ScoreCalculator.VerifyTimedStages(entryId);
                case 5:
                    return ScoreCalculator.VerifyPenaltyStages(entryId);
                case 6:
                    return ScoreCalculator.CountPassedChecks(entryId);
                case 7:
                    return ScoreCalculator.ValidateBasicStatus(entryId);
                case 8:
                    return ScoreCalculator.ValidateExtendedStatus(entryId);
                case 9:
                    return ScoreCalculator.ValidateRecord(entryId);
                case 10:
                    return ScoreCalculator.ComputeScore(entryId);
                case 11:
                    return ScoreCalculator.Evaluate(entryId);
                case 12:
                    return ScoreCalculator.CalculateScore(entryId);
            }
            return 0;
        }
    }
}
