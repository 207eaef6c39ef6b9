namespace Validation
{
    /// <summary>The cache of downloaded task files; ProgressCalculator.Cache holds it.</summary>
    public partial class CacheFiles
    {
    }
}
