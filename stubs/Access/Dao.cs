// Stand-in for DAO as Access exposes it (Microsoft.Office.Interop.Access.Dao): the engine, its
// workspaces and databases, and the table, field, index, relation, query and property definitions a
// test puts in. Recordsets are read from the rows a test puts in a table, a query definition, or
// under a statement's text in Database.Results.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Access;

namespace Microsoft.Office.Interop.Access.Dao
{
    public enum DataTypeEnum
    {
        dbBoolean = 1,
        dbByte = 2,
        dbInteger = 3,
        dbLong = 4,
        dbCurrency = 5,
        dbSingle = 6,
        dbDouble = 7,
        dbDate = 8,
        dbBinary = 9,
        dbText = 10,
        dbLongBinary = 11,
        dbMemo = 12,
        dbGUID = 15
    }

    public class DBEngine
    {
        public Workspaces Workspaces = new Workspaces();
    }

    public class Workspaces : NamedCollection<Workspace>
    {
    }

    public class Workspace : INamed
    {
        public string Name { get; set; }
        public Databases Databases = new Databases();
    }

    public class Databases : NamedCollection<Database>
    {
    }

    /// <summary>The rows a recordset reads: column names and one value array a row.</summary>
    public class DataRows
    {
        public readonly List<string> Columns = new List<string>();
        public readonly List<object[]> Rows = new List<object[]>();

        public DataRows(params string[] columns)
        {
            Columns.AddRange(columns);
        }

        public DataRows Add(params object[] values)
        {
            Rows.Add(values);
            return this;
        }
    }

    public class Database : INamed
    {
        /// <summary>The file's path.</summary>
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>A compiled database (ACCDE): its design cannot change.</summary>
        public bool Compiled { get; set; }
        public TableDefs TableDefs = new TableDefs();
        public QueryDefs QueryDefs = new QueryDefs();
        public Relations Relations = new Relations();
        public Properties Properties = new Properties();
        /// <summary>The forms the file holds: opening the file (OpenCurrentDatabase) puts them among Access's form designs.</summary>
        public List<Form> FormDesigns = new List<Form>();
        /// <summary>Rows a statement returns, keyed by its text (trimmed, case ignored).</summary>
        public Dictionary<string, DataRows> Results = new Dictionary<string, DataRows>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The rows of a table, a saved query or a statement, by name or text.</summary>
        public DataRows Source(string source)
        {
            string key = (source ?? "").Trim();
            if (TableDefs.Contains(key))
            {
                return TableDefs[key].Rows;
            }
            if (QueryDefs.Contains(key))
            {
                return QueryDefs[key].Rows;
            }
            DataRows rows;
            if (Results.TryGetValue(key, out rows))
            {
                return rows;
            }
            throw new InvalidOperationException("The database engine cannot read the source: " + source);
        }

        public Recordset OpenRecordset(string Name, object Type = null, object Options = null, object LockEdit = null)
        {
            return new Recordset(Source(Name));
        }
    }

    public class TableDefs : NamedCollection<TableDef>
    {
    }

    public class _TableDef : INamed
    {
        public string Name { get; set; }
        public int Attributes { get; set; }
        public DateTime DateCreated { get; set; }
        public string Connect { get; set; } = "";
        public string ValidationRule { get; set; } = "";
        public string ValidationText { get; set; } = "";
        public Fields Fields = new Fields();
        public Indexes Indexes = new Indexes();
        public Properties Properties = new Properties();
        public DataRows Rows = new DataRows();

        public Recordset OpenRecordset(object Type = null, object Options = null)
        {
            return new Recordset(Rows);
        }
    }

    public partial class TableDef : _TableDef
    {
    }

    public class Fields : NamedCollection<Field>
    {
    }

    public class _Field : INamed
    {
        public string Name { get; set; }
        public short Type { get; set; }
        public int Size { get; set; }
        public int Attributes { get; set; }
        public short OrdinalPosition { get; set; }
        public bool Required { get; set; }
        public bool AllowZeroLength { get; set; }
        public object DefaultValue { get; set; }
        public string ForeignName { get; set; } = "";
        public object Value { get; set; }
        public Properties Properties = new Properties();
    }

    public class Field : _Field
    {
    }

    public class Indexes : NamedCollection<Index>
    {
    }

    public class _Index : INamed
    {
        public string Name { get; set; }
        public bool Primary { get; set; }
        public bool Unique { get; set; }
        public bool Required { get; set; }
        public bool IgnoreNulls { get; set; }
        public bool Foreign { get; set; }
        /// <summary>DAO hands the index's fields out as a Variant.</summary>
        public object Fields { get; set; }
        public Properties Properties = new Properties();
    }

    public class Index : _Index
    {
    }

    public class Relations : NamedCollection<Relation>
    {
    }

    public class _Relation : INamed
    {
        public string Name { get; set; }
        public string Table { get; set; }
        public string ForeignTable { get; set; }
        public int Attributes { get; set; }
        public Fields Fields = new Fields();
    }

    public class Relation : _Relation
    {
    }

    public class QueryDefs : NamedCollection<QueryDef>
    {
    }

    public class _QueryDef : INamed
    {
        public string Name { get; set; }
        public string SQL { get; set; } = "";
        public short Type { get; set; }
        public Properties Properties = new Properties();
        public DataRows Rows = new DataRows();

        public Recordset OpenRecordset(object Type = null, object Options = null, object LockEdit = null)
        {
            return new Recordset(Rows);
        }
    }

    public class QueryDef : _QueryDef
    {
    }

    public class Properties : NamedCollection<Property>
    {
    }

    public class Property : INamed
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public short Type { get; set; }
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
            get
            {
                if (EOF)
                {
                    throw new InvalidOperationException("No current record.");
                }
                Fields fields = new Fields();
                for (int i = 0; i < rows.Columns.Count; i++)
                {
                    fields.Add(new Field { Name = rows.Columns[i], Value = rows.Rows[position][i] });
                }
                return fields;
            }
        }

        public void MoveNext()
        {
            position++;
        }

        public void MoveFirst()
        {
            position = 0;
        }

        public void MoveLast()
        {
            position = Math.Max(0, rows.Rows.Count - 1);
        }

        public void Close()
        {
        }
    }
}
