using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    internal partial class ExamRunner
    {
        /// <summary>
        /// Puts the session's entries in the order of their sort keys (shuffle key, question id or
        /// list position, set when they were loaded) and the saved items with them, so that
        /// savedItems[i] stays the item of DynamicBinder.Entries[i]. Equal keys keep their order.
        /// </summary>
        public static void PrepareOrder(ref BusyScope.SavedItem[] savedItems)
        {
            int[] order = Enumerable.Range(0, DynamicBinder.Entries.Length).OrderBy(i => DynamicBinder.Entries[i].SortKey).ToArray();
            DynamicBinder.Entries = order.Select(i => DynamicBinder.Entries[i]).ToArray();
            if (savedItems.Length == order.Length)
            {
                BusyScope.SavedItem[] items = savedItems;
                savedItems = order.Select(i => items[i]).ToArray();
            }
        }

        /// <summary>
        /// The numbers of a list joined by the list separator; parts that are not numbers are left
        /// out.
        /// </summary>
        public static void SplitToInts(string list, ref int[] values)
        {
            List<int> numbers = new List<int>();
            foreach (string part in (list ?? "").Split(new string[] { StringTable.Decode(33192) }, StringSplitOptions.RemoveEmptyEntries))
            {
                int number;
                if (int.TryParse(part.Trim(), out number))
                {
                    numbers.Add(number);
                }
            }
            values = numbers.ToArray();
        }

        /// <summary>
        /// The address of the page's help on the program's web site, or "" when no site is set.
        /// </summary>
        public static string GetPageLink(int pageId)
        {
            if (string.IsNullOrEmpty(StateHolder.WebBaseUrl))
            {
                return "";
            }
            return StateHolder.WebBaseUrl.TrimEnd('/') + "/" + pageId.ToString();
        }
    }
}
