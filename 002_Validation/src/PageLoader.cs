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
            // Runs only when the host mode is Open2; otherwise nothing is queried and
            // StateHolder.Texts keeps its previous contents.
            if (Difficulty.Current2 == Difficulty.HostModeKind.Open2)
            {
                MySql.Data.MySqlClient.MySqlDataReader d = null;
                var q = QueryRunner.ExecuteReader(StringTable.Decode(1696602), ref d, StringTable.Decode(1696742), true, true);

                var s = d.Read();
                d.GetInt32(StringTable.Decode(114482));
                d.Close();

                StateHolder.Texts = new IndexedStrings();

                // The column name is spliced into the SQL text, so only letters, digits and
                // underscores pass; an empty or rejected name leaves Texts empty.
                if (string.IsNullOrEmpty(columnName) || !columnName.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                    return;

                var @do = QueryRunner.ExecuteReader(StringTable.Decode(1696829) + columnName + StringTable.Decode(1696852), ref d, StringTable.Decode(1696919), true, true);
                while (d.Read()) StateHolder.Texts[d.GetInt32(StringTable.Decode(26957))] = d.GetString(columnName);
                d.Close();
            }
        }
    }
}
