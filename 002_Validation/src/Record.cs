namespace Validation
{
    /// <summary>
    /// What the CAD checks read, kept in StateHolder.Keys: Input is the open drawing, reached late-bound,
    /// and ItemValue the member of it a check took and reads on from. A check stores ItemValue through
    /// StateHolder.Keys (or a local naming the same record), and later reads go through StateHolder.Keys,
    /// so this is a class: every holder of it sees the same values.
    /// </summary>
    public class Record
    {
        public dynamic Input;
        public dynamic ItemValue;
    }
}
