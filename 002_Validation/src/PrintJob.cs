/*
 * Groups plain data as nested value types of PrintJob: metric counters, key/text pairs,
 * mode-tagged entries, a private integer triple and a profile record. There are no methods, and
 * fields default to zero or null.
 */
using System;

namespace Validation
{
    public partial class PrintJob
    {
        public struct Metrics
        {
            public int Sequence;
            public int Offset;
            public int Total;
            public int Ratio;
            public int Margin;
            public int Limit;
            public int Weight;
            public int Score;
            public int Rank;
            public int Bias;
        }

        /// <summary>
        /// Each value is a distinct bit, so modes can be combined with bitwise OR; for example,
        /// Read | Write gives 3.
        /// </summary>
        public enum AccessMode
        {
            Read = 1,
            Write = 2,
            Execute = 4,
            Delete = 8
        }

        public struct TextPair
        {
            public string Key;
            public string Text;
        }

        public struct Entry
        {
            public int Index;
            public int Count;
            public int Position;
            public PrintJob.AccessMode Mode;
            /// <summary>
            /// Unlike the other fields, this one is visible only within the same assembly.
            /// </summary>
            internal int Tag;
        }

        private struct Triple
        {
            public int First;
            public int Second;
            public int Third;
        }

        public struct Profile
        {
            public int Id;
            public string Name;
            public string Title;
            public int Level;
            public string Description;
        }
    }
}
