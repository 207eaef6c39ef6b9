// Stand-in for Microsoft Project's COM object model (Microsoft.Office.Interop.MSProject): the base of its
// collections. They count from 1, take a name where the host does, and are enumerable.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.MSProject
{
    public abstract class ItemList<T> : IEnumerable
    {
        protected readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        // The name an item is found by, for collections the host lets index by name.
        protected virtual string NameOf(T item)
        {
            return null;
        }

        // A number picks the item at that position (1 is the first); a text picks the item of that name.
        // Anything else throws, as the host does.
        protected T At(object index)
        {
            string name = index as string;
            if (name == null)
            {
                return items[Convert.ToInt32(index) - 1];
            }
            foreach (T item in items)
            {
                if (NameOf(item) == name)
                {
                    return item;
                }
            }
            throw new ArgumentException("No item named " + name);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
