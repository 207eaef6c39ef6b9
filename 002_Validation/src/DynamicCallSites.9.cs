#pragma warning disable 1591

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Value type: assigning copies all eight fields, and a default instance holds null in
        /// each.
        /// </summary>
        public struct ChildEntry
        {
            public string TextValue1;
            public string TextValue2;
            public string TextValue3;
            public string TextValue4;
            public string TextValue5;
            public string TextValue6;
            public string TextValue7;
            public string TextValue8;
        }
    }
}


#pragma warning restore 1591
