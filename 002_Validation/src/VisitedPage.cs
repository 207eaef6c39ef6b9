namespace Validation
{
    /// <summary>
    /// The page a PageVisitor (ELBERA/Declarations.cs) is handed. Nothing reads a member of it.
    /// </summary>
    internal class VisitedPage
    {
    }
}
