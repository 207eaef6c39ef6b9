namespace Validation
{
    internal partial class DynamicCallSites
    {
        public struct ImportedFile
        {
            public DynamicCallSites.ImportEntry[] Items;
            public string Label;
            public int Count;
        }
    }
}
