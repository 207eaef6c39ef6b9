namespace Validation
{
    /// <summary>
    /// Grades the entry being answered through the dispatcher. Without force, an entry already
    /// graded and reviewed is not graded again (-2: nothing to store or show). Not TaskGrader under
    /// another name: TaskGrader grades the tasks of a project question (Format 3), whose
    /// grades ExamRunner.ProcessTick adds up itself and never sends here.
    /// </summary>
    public static class Grader
    {
        /// <summary>
        /// The score the check recorded on the entry (ProcessEntry itself always returns 0), or -1
        /// when the entry has no result, so that nothing is stored.
        /// </summary>
        public static int Evaluate(int index, bool force)
        {
            DynamicBinder.Answer entry = DynamicBinder.Entries[index];
            if (!force && entry.IsCompleted && entry.reviewed)
            {
                return -2;
            }
            ProgressCalculator.ProcessEntry(index);
            return entry.IsCompleted ? entry.Score : -1;
        }
    }
}
