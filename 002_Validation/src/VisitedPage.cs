namespace Validation
{
    /// <summary>
    /// The page a PageVisitor (ELBERA/A9.cs) is handed. Nothing reads a member of it.
    /// </summary>
    internal class VisitedPage
    {
    }
}
