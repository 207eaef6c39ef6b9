namespace Validation
{
    /// <summary>
    /// The page a PageVisitor (ELBERA/A9.cs) is handed. Nothing reads a member of it.
    /// </summary>
    internal class cf975d4a0dde3c949b11d325c90959cce
    {
    }
}
