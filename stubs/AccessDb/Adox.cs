// Stand-in for ADOX (Microsoft ADO Ext. for DDL) and ADODB.Connection over the Access engine stand-in: catalog objects become SQLite DDL.
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adBoolean = 11,
        adDate = 7,
        adInteger = 3,
        adLongVarWChar = 203,
        adVarWChar = 202
    }

    public enum ColumnAttributesEnum
    {
        adColFixed = 1,
        adColNullable = 2
    }

    public enum AllowNullsEnum
    {
        adIndexNullsAllow = 0,
        adIndexNullsDisallow = 1,
        adIndexNullsIgnore = 2,
        adIndexNullsIgnoreAny = 4
    }

    public class Catalog
    {
        private readonly Tables mTables;

        public Catalog()
        {
            mTables = new Tables(this);
        }

        public object ActiveConnection { get; private set; }
        public Tables Tables { get { return mTables; } }

        internal SqliteConnection Conn { get { return ((ADODB.Connection)ActiveConnection).mConn; } }

        // Makes a new, empty database file; the file must not exist yet.
        public object Create(string ConnectString)
        {
            string file = OleDbConnection.FileOf(ConnectString);
            if (File.Exists(file))
            {
                throw new OleDbException("Database already exists.");
            }
            ActiveConnection = new ADODB.Connection(OleDbConnection.OpenFile(file));
            return ActiveConnection;
        }
    }

    public class Property
    {
        public object Value { get; set; }
    }

    public class Properties
    {
        private readonly Dictionary<string, Property> mItems = new Dictionary<string, Property>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Reading any name creates an empty Property here, so unknown names give a null Value.
        /// ADOX raises an error for a name that is not in the collection.
        /// </summary>
        public Property this[object Item]
        {
            get
            {
                Property p;
                if (!mItems.TryGetValue(Item.ToString(), out p))
                {
                    p = new Property();
                    mItems[Item.ToString()] = p;
                }
                return p;
            }
        }
    }

    public class Column
    {
        public string Name { get; set; }
        public DataTypeEnum Type { get; set; }
        public int DefinedSize { get; set; }
        public ColumnAttributesEnum Attributes { get; set; }
        public Properties Properties { get; } = new Properties();

        internal bool AutoIncrement { get { return Properties["AutoIncrement"].Value is bool && (bool)Properties["AutoIncrement"].Value; } }

        internal string Ddl()
        {
            if (AutoIncrement)
            {
                return "[" + Name + "] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL";
            }
            string s = "[" + Name + "] " + JetSql.DeclOf(Type, DefinedSize);
            if ((Attributes & ColumnAttributesEnum.adColNullable) == 0)
            {
                // A required Yes/No field is No when a row leaves it out.
                s += Type == DataTypeEnum.adBoolean ? " NOT NULL DEFAULT 0" : " NOT NULL";
            }
            return s;
        }
    }

    public class Columns : List<Column>
    {
        public Column this[string Item] { get { return this.First(c => string.Equals(c.Name, Item, StringComparison.OrdinalIgnoreCase)); } }

        public void Append(object Item, DataTypeEnum Type, int DefinedSize)
        {
            // Item is only used through ToString here, so a Column object passed as Item becomes a
            // column named after its type. ADOX appends the Column object itself.
            Add(new Column { Name = Item.ToString(), Type = Type, DefinedSize = DefinedSize });
        }
    }

    public class Index
    {
        public string Name { get; set; }
        public bool PrimaryKey { get; set; }
        public bool Unique { get; set; }
        public AllowNullsEnum IndexNulls { get; set; }
        public Columns Columns { get; } = new Columns();
    }

    public class Indexes : List<Index>
    {
        private readonly Table mTable;

        internal Indexes(Table table)
        {
            mTable = table;
        }

        // An index appended to a table that is already in the catalog is built at once.
        public void Append(object Item, object Columns)
        {
            // The Columns argument is ignored and Item must be an Index. ADOX also accepts an
            // index name as Item, with its columns taken from that argument.
            Add((Index)Item);
            if (mTable.Catalog != null)
            {
                mTable.Create((Index)Item);
            }
        }
    }

    public class Table
    {
        public Table()
        {
            Indexes = new Indexes(this);
        }

        public string Name { get; set; }
        public Catalog ParentCatalog { get; set; }
        public Columns Columns { get; } = new Columns();
        public Indexes Indexes { get; private set; }
        internal Catalog Catalog { get; set; }

        internal void Create(Index idx)
        {
            // The AutoIncrement column is already the table's key (SQLite's rowid), which Access calls PrimaryKey.
            if (idx.PrimaryKey && idx.Columns.Count == 1 && Columns.Any(c => c.AutoIncrement && string.Equals(c.Name, idx.Columns[0].Name, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }
            string sql = "CREATE " + (idx.Unique || idx.PrimaryKey ? "UNIQUE " : "") + "INDEX [" + idx.Name + "] ON [" + Name + "] ("
                + string.Join(", ", idx.Columns.Select(c => "[" + c.Name + "]")) + ")";
            if (idx.IndexNulls == AllowNullsEnum.adIndexNullsIgnore)
            {
                sql += " WHERE " + string.Join(" OR ", idx.Columns.Select(c => "[" + c.Name + "] IS NOT NULL"));
            }
            JetSql.Run(Catalog.Conn, sql, null);
        }
    }

    public class Tables : List<Table>
    {
        private readonly Catalog mCatalog;

        internal Tables(Catalog catalog)
        {
            mCatalog = catalog;
        }

        public void Append(object Item)
        {
            var t = (Table)Item;
            JetSql.Run(mCatalog.Conn, "CREATE TABLE [" + t.Name + "] (" + string.Join(", ", t.Columns.Select(c => c.Ddl())) + ")", null);
            Add(t);
            t.Catalog = mCatalog;
            foreach (Index idx in t.Indexes)
            {
                t.Create(idx);
            }
        }
    }
}

namespace ADODB
{
    public class Connection
    {
        internal readonly SqliteConnection mConn;

        internal Connection(SqliteConnection conn)
        {
            mConn = conn;
        }

        public void Close()
        {
            mConn.Close();
        }
    }
}
