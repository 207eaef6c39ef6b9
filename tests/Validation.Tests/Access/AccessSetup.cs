using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;

namespace Validation.Tests
{
    // Builds the Access stand-in (stubs/Access) the way the checks read it: an application holding
    // an open database, and the entry being graded.
    internal static class AccessSetup
    {
        public static string S(int id)
        {
            return StringTable.Decode(id);
        }

        /// <summary>Sets the entry graded, the Access version and an application with this database open.</summary>
        public static Application Start(int entryId, string version, Database database)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = version;
            Application application = new Application();
            application.Open(database);
            DynamicCallSites3.Application2 = application;
            return application;
        }

        public static DynamicBinder.Answer Entry
        {
            get { return DynamicBinder.Entries[0]; }
        }

        public static Field Field(string name, short type, int size, int attributes)
        {
            return new Field { Name = name, Type = type, Size = size, Attributes = attributes };
        }

        public static TableDef Table(string name, params Field[] fields)
        {
            TableDef table = new TableDef { Name = name };
            foreach (Field field in fields)
            {
                table.Fields.Add(field);
            }
            return table;
        }

        /// <summary>Rows with one column, one value a row.</summary>
        public static DataRows Column(string column, params object[] values)
        {
            DataRows rows = new DataRows(column);
            foreach (object value in values)
            {
                rows.Add(value);
            }
            return rows;
        }

        /// <summary>A late-bound object answering the given members: name, value, name, value, ...</summary>
        public static LateBound Late(params object[] members)
        {
            LateBound late = new LateBound();
            for (int i = 0; i < members.Length; i += 2)
            {
                late.Set((string)members[i], members[i + 1]);
            }
            return late;
        }
    }
}
