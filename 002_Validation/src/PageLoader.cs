/*
 * When host mode is Open2, this reads one row through QueryRunner, then replaces StateHolder.Texts
 * with an empty IndexedStrings and fills it from a second query that selects the caller's column,
 * keyed by an integer column.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Validation
{
    internal class PageLoader
    {
        public PageLoader()
        {
        }

        public void LoadPages(string columnName)
        {
            // In any other mode nothing runs and StateHolder.Texts keeps its earlier contents.
            if (Difficulty.Current2 == Difficulty.HostModeKind.Open2)
            {
                MySql.Data.MySqlClient.MySqlDataReader reader = null;
                QueryRunner.ExecuteReader(StringTable.Decode(1696602), ref reader, StringTable.Decode(1696742), true, true);

                reader.Read();
                reader.GetInt32(StringTable.Decode(114482));
                reader.Close();

                // Texts is reset before the name check, so a rejected column leaves it empty.
                StateHolder.Texts = new IndexedStrings();

                // columnName is pasted into the query text, so only letters, digits and
                // underscores pass: "name_en" loads, "name-en" returns.
                if (string.IsNullOrEmpty(columnName) || !columnName.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                    return;

                QueryRunner.ExecuteReader(StringTable.Decode(1696829) + columnName + StringTable.Decode(1696852), ref reader, StringTable.Decode(1696919), true, true);
                while (reader.Read()) StateHolder.Texts[reader.GetInt32(StringTable.Decode(26957))] = reader.GetString(columnName);
                reader.Close();
            }
        }
    }
}
