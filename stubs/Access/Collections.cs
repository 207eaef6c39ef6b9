// Stand-in helper for the Access and DAO stand-ins: the 0-based collections that Access
// automation indexes by position or by name, enumerable in order. Members reached late-bound by
// names they do not declare are answered, as LateBound does, from what a test put in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Access
{
    public interface INamed
    {
        string Name { get; }
    }

    public class NamedCollection<T> : LateBound, IEnumerable<T> where T : class, INamed
    {
        protected readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[object index]
        {
            get { return Find(index); }
        }

        public T Find(object index)
        {
            if (index is string)
            {
                string name = (string)index;
                foreach (T item in items)
                {
                    if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                }
                throw new ArgumentException("Item not found in this collection: " + name);
            }
            int position = Convert.ToInt32(index);
            if (position < 0 || position >= items.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return items[position];
        }

        public bool Contains(string name)
        {
            foreach (T item in items)
            {
                if (string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public T Add(T item)
        {
            items.Add(item);
            return item;
        }

        public void Append(object item)
        {
            items.Add((T)item);
        }

        public void Delete(string name)
        {
            items.Remove(Find(name));
        }

        public void Remove(T item)
        {
            items.Remove(item);
        }

        public void Refresh()
        {
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
