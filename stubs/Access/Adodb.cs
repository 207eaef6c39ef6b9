// Stand-in for ADODB (ActiveX Data Objects) as the graders use it on an Access database: a
// connection executes a statement and gives a recordset over the rows the database holds for it
// (a table, a saved query, or the statement's text in Database.Results). A connection opened on
// its own reaches a database file a test put in Application.Files.
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Access.Dao;

namespace ADODB
{
    public enum CursorLocationEnum { adUseNone = 1, adUseServer = 2, adUseClient = 3 }

    /// <summary>The connection's interface, to which code casts a connection it got late-bound.</summary>
    public interface _Connection
    {
        Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1);
    }

    public class Connection : _Connection
    {
        private Database database;

        public Connection()
        {
        }

        public Connection(Database database)
        {
            this.database = database;
            State = 1;
        }

        public string ConnectionString { get; set; }
        public CursorLocationEnum CursorLocation { get; set; }
        public int ConnectionTimeout { get; set; }
        public int CommandTimeout { get; set; }
        public int State { get; private set; }

        /// <summary>
        /// Connects to the database file (one a test put in Application.Files) whose path the
        /// connection string names; a file with a password needs it in the string as well.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            string text = string.IsNullOrEmpty(ConnectionString) ? this.ConnectionString ?? "" : ConnectionString;
            Database found = null;
            foreach (KeyValuePair<string, Database> file in Microsoft.Office.Interop.Access.Application.Files)
            {
                if (text.IndexOf(file.Key, StringComparison.OrdinalIgnoreCase) >= 0 && (found == null || file.Key.Length > found.Name.Length))
                {
                    found = file.Value;
                }
            }
            if (found == null)
            {
                throw new InvalidOperationException("Could not find the database file the connection names.");
            }
            if (!string.IsNullOrEmpty(found.Password) && text.IndexOf(found.Password, StringComparison.Ordinal) < 0)
            {
                throw new UnauthorizedAccessException("Not a valid password.");
            }
            database = found;
            State = 1;
        }

        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            if (database == null || State == 0)
            {
                throw new InvalidOperationException("The connection is closed.");
            }
            DataRows rows = database.Source(CommandText);
            RecordsAffected = rows.Rows.Count;
            return new Recordset(rows);
        }

        public void Close()
        {
            State = 0;
        }
    }

    public class ConnectionClass : Connection
    {
    }

    public class Field
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class Fields
    {
        private readonly DataRows rows;
        private readonly int position;

        internal Fields(DataRows rows, int position)
        {
            this.rows = rows;
            this.position = position;
        }

        public int Count
        {
            get { return rows.Columns.Count; }
        }

        public Field this[object index]
        {
            get
            {
                if (position >= rows.Rows.Count)
                {
                    throw new InvalidOperationException("Either BOF or EOF is true, or the current record has been deleted.");
                }
                int column = index is string ? rows.Columns.FindIndex(c => string.Equals(c, (string)index, StringComparison.OrdinalIgnoreCase)) : Convert.ToInt32(index);
                if (column < 0 || column >= rows.Columns.Count)
                {
                    throw new ArgumentException("Item cannot be found in the collection: " + index);
                }
                return new Field { Name = rows.Columns[column], Value = rows.Rows[position][column] };
            }
        }
    }

    public class Recordset
    {
        private readonly DataRows rows;
        private int position;

        public Recordset(DataRows rows)
        {
            this.rows = rows;
        }

        public bool EOF
        {
            get { return position >= rows.Rows.Count; }
        }

        public bool BOF
        {
            get { return rows.Rows.Count == 0; }
        }

        public int RecordCount
        {
            get { return rows.Rows.Count; }
        }

        public Fields Fields
        {
            get { return new Fields(rows, position); }
        }

        public void MoveNext()
        {
            position++;
        }

        public void MoveFirst()
        {
            position = 0;
        }

        public void Close()
        {
        }
    }
}
