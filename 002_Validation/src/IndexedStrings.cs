using System.Collections.Generic;

namespace Validation
{
    /// <summary>
    /// The interface texts by number (StateHolder.Texts). Numbers come from the text catalogue and
    /// need not be contiguous; a number the catalogue did not hold reads as an empty string.
    /// </summary>
    public class IndexedStrings
    {
        private readonly Dictionary<int, string> texts = new Dictionary<int, string>();

        public string this[int index]
        {
            get
            {
                string text;
                return this.texts.TryGetValue(index, out text) ? text : "";
            }
            set
            {
                this.texts[index] = value;
            }
        }

        public int Count
        {
            get { return this.texts.Count; }
        }

        public bool Contains(int index)
        {
            return this.texts.ContainsKey(index);
        }
    }
}
