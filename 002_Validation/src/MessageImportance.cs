namespace Validation
{
    /// <summary>The kind of entry RegistryHelper.AddEntry writes: Normal is a plain text value.</summary>
    public enum MessageImportance
    {
        Normal
    }
}
