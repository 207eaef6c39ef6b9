using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// File name (without folder or extension) of the learner's database that the table
        /// checks open and compare with CurrentProject.FullName.
        /// </summary>
        internal static string databaseFileName;

        /// <summary>
        /// The four Office modes the table checks tell apart: any of them picks the newer file
        /// extension and connection string, and each reads its own registry key.
        /// </summary>
        internal static bool IsCompactMode;

        internal static bool IsRepairMode;

        internal static bool IsLegacyFormat;

        internal static bool IsAuditMode;

        /// <summary>
        /// Puts query text in one comparable form: line breaks are kept as single "\n", each line
        /// is trimmed and its runs of white space become one space, empty lines are dropped, and
        /// the text is upper-cased (Access SQL ignores case).
        /// </summary>
        internal static string NormalizeSql(string sql)
        {
            string[] lines = (sql ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            return string.Join("\n", lines
                .Select(line => Regex.Replace(line.Trim(), @"\s+", " "))
                .Where(line => line.Length > 0)).ToUpperInvariant();
        }

        /// <summary>
        /// True when two query texts are the same after NormalizeSql; the order of the two
        /// arguments does not matter.
        /// </summary>
        internal static bool SqlMatches(string first, string second)
        {
            return NormalizeSql(first) == NormalizeSql(second);
        }

        /// <summary>
        /// True when the table of the open database has a field of that name (Access compares
        /// names without case).
        /// </summary>
        private static bool FieldExists(string tableName, string fieldName)
        {
            Fields fields = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields;
            for (int index = 0; index <= fields.Count - 1; index++)
            {
                if (string.Equals(fields[index].Name, fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// How alike two texts are, from 0 to 100: 100 minus the share of the longer text that
        /// the edit distance (insert, delete, replace one character) takes up.
        /// </summary>
        private static int Similarity(string text, string expected)
        {
            text = text ?? "";
            expected = expected ?? "";
            int longer = Math.Max(text.Length, expected.Length);
            if (longer == 0)
            {
                return 100;
            }
            int[] previous = new int[expected.Length + 1];
            int[] current = new int[expected.Length + 1];
            for (int j = 0; j <= expected.Length; j++)
            {
                previous[j] = j;
            }
            for (int i = 1; i <= text.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= expected.Length; j++)
                {
                    int replace = previous[j - 1] + (text[i - 1] == expected[j - 1] ? 0 : 1);
                    current[j] = Math.Min(replace, Math.Min(previous[j] + 1, current[j - 1] + 1));
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return (int)Math.Round(100.0 * (longer - previous[expected.Length]) / longer);
        }

        /// <summary>
        /// Opens the database file in Access, starting Access when none is held. Returns false
        /// when it could not be opened, for instance because a database is already open; the
        /// callers then go on with whatever project Access has open.
        /// </summary>
        private static bool OpenDatabase(string path)
        {
            try
            {
                DynamicCallSites3.StartApplication();
                DynamicCallSites3.Application2.OpenCurrentDatabase(path, false, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Makes sure the application reference is set, attaching to the running Access when it is
        /// not. Returns whether an instance is held.
        /// </summary>
        private static bool AttachApplication(ref Microsoft.Office.Interop.Access.Application application)
        {
            if (application == null)
            {
                try
                {
                    application = (Microsoft.Office.Interop.Access.Application)Marshal.GetActiveObject(StringTable.Decode(227817));
                }
                catch
                {
                }
            }
            return application != null;
        }

        /// <summary>Adds a message at the end of the list, growing it by one.</summary>
        private static void AppendMessage(ref string[] messages, string message)
        {
            int count = messages == null ? 0 : messages.Length;
            Array.Resize(ref messages, count + 1);
            messages[count] = message;
        }

        /// <summary>
        /// Orders the graded items by the member named memberName (highest first when descending),
        /// so items[0] holds the best result; items that tie keep their order.
        /// </summary>
        private static void MergeResults(ref CandidateResult[] items, string memberName, bool descending)
        {
            FieldInfo member = typeof(CandidateResult).GetField(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (member == null)
            {
                throw new ArgumentException("The result items have no member " + memberName + ".", "memberName");
            }
            Func<CandidateResult, object> key = item => member.GetValue(item);
            items = (descending ? items.OrderByDescending(key) : items.OrderBy(key)).ToArray();
        }

        /// <summary>True when the list holds the name (ignoring case when asked).</summary>
        private static bool ContainsName(string[] names, string name, bool ignoreCase)
        {
            if (names == null)
            {
                return false;
            }
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return names.Any(entry => string.Equals(entry, name, comparison));
        }

        /// <summary>Adds a name to the list; returns false when it was already there.</summary>
        private static bool AddName(ref string[] names, string name)
        {
            if (ContainsName(names, name, false))
            {
                return false;
            }
            AppendMessage(ref names, name);
            return true;
        }

        /// <summary>
        /// Splits an action text such as "=Action(Argument1, Argument2)" into its parts: parts[0]
        /// is the action's name, then its arguments without quotes or brackets. Returns the name.
        /// </summary>
        private static string ParseAction(string action, ref string[] parts)
        {
            string text = (action ?? "").Trim().TrimStart('=').Trim();
            int open = text.IndexOf('(');
            string name = open < 0 ? text : text.Substring(0, open);
            string arguments = open < 0 ? "" : text.Substring(open + 1).TrimEnd().TrimEnd(')');
            string[] values = arguments.Length == 0 ? new string[0] : arguments.Split(',');
            parts = new string[values.Length + 1];
            parts[0] = name.Trim();
            for (int index = 0; index < values.Length; index++)
            {
                parts[index + 1] = values[index].Trim().Trim('"', '\'', '[', ']');
            }
            return parts[0];
        }
    }
}
