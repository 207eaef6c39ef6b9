namespace Validation
{
    public static partial class CommandRunner
    {
        /// <summary>
        /// Runs the check of an entry of AppType 54, a document of the scripted host graded by ColorRuleChecker:
        /// ids 11100 to 11110, one a check, each called with the entry id. The checks read ScriptHost.Document2, Primary and Cache, those held or else taken from the
        /// running host (ScriptHost.TakeRunning); an id with no check gives 0.
        /// </summary>
        public static int Dispatch(int entryId)
        {
            ScriptHost.TakeRunning();
            switch (checked(entryId - 11100))
            {
                case 0:
                    return ColorRuleChecker.CheckStateOne(entryId);
                case 1:
                    return ColorRuleChecker.CheckStateTwo(entryId);
                case 2:
                    return ColorRuleChecker.CheckStateThree(entryId);
                case 3:
                    return ColorRuleChecker.CountFirstRuleSet(entryId);
                case 4:
                    return ColorRuleChecker.CountSecondRuleSet(entryId);
                case 5:
                    return ColorRuleChecker.CountThirdRuleSet(entryId);
                case 6:
                    return ColorRuleChecker.CountFourthRuleSet(entryId);
                case 7:
                    return ColorRuleChecker.ValidateColorRules(entryId);
                case 8:
                    return ColorRuleChecker.ScoreFirstPattern(entryId);
                case 9:
                    return ColorRuleChecker.ScoreSecondPattern(entryId);
                case 10:
                    return ColorRuleChecker.ScoreThirdPattern(entryId);
            }
            return 0;
        }
    }
}
