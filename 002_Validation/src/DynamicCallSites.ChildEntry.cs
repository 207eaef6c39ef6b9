/*
 * Declares a plain value type of eight public string fields with no logic, and silences
 * missing-XML-doc warnings around it.
 */
#pragma warning disable 1591

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// As a struct, assignment copies every field, and a default instance has all fields null.
        /// </summary>
        public struct ChildEntry
        {
            public string Name2;
            public string Key;
            public string Value2;
            public string Kind;
            public string Position;
            public string Hint;
            public string Label;
            public string Role;
        }
    }
}


#pragma warning restore 1591
