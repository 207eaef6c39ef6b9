namespace Validation
{
    /// <summary>
    /// Grades the entry being answered through the dispatcher. Without force, an entry already
    /// graded and reviewed is not graded again (-2: nothing to store or show).
    /// </summary>
    public static class Grader
    {
        public static int Evaluate(int index, bool force)
        {
            DynamicBinder.Answer entry = DynamicBinder.Entries[index];
            if (!force && entry.IsCompleted && entry.reviewed)
            {
                return -2;
            }
            return ProgressCalculator.ProcessEntry(index);
        }
    }
}
