namespace Validation
{
    /// <summary>
    /// Records the outcome of a check on the question being graded, where the program reads it back:
    /// DynamicBinder.Entries[StateHolder.ResultIndex] (its Score, its Result text and IsCompleted).
    /// </summary>
    public static partial class ResultReporter
    {
        /// <summary>
        /// Records score and detail for check id on the current question and returns true. Returns
        /// false, recording nothing, when there is no question at StateHolder.ResultIndex.
        /// </summary>
        public static bool Report(int id, int score, string detail)
        {
            DynamicBinder.Answer[] entries = DynamicBinder.Entries;
            int index = StateHolder.ResultIndex;
            if (entries == null || index < 0 || index >= entries.Length || entries[index] == null)
                return false;
            DynamicBinder.Answer entry = entries[index];
            entry.Score = score;
            entry.Result = detail;
            entry.IsCompleted = true;
            return true;
        }
    }
}
