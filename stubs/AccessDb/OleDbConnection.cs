// Stand-in for the Access database engine (ACE OLE DB provider, System.Data.OleDb): the .mdb file is a SQLite database opened through Mono.Data.Sqlite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string mConnStr = "";
        internal SqliteConnection mConn;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            mConnStr = connectionString;
        }

        public override string ConnectionString
        {
            get { return mConnStr; }
            set { mConnStr = value ?? ""; }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return FileOf(mConnStr); } }
        /// <summary>
        /// An unopened connection gives an empty string here, where OleDbConnection throws
        /// InvalidOperationException because the connection is closed.
        /// </summary>
        public override string ServerVersion { get { return mConn != null ? mConn.ServerVersion : ""; } }
        public override ConnectionState State { get { return mConn == null ? ConnectionState.Closed : mConn.State; } }

        // Returns the Access file named by an ACE/Jet connection string; another provider is not registered here.
        internal static string FileOf(string connStr)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = connStr };
            object prov, src;
            b.TryGetValue("Provider", out prov);
            string p = (prov ?? "").ToString();
            if (!p.StartsWith("Microsoft.ACE.OLEDB.", StringComparison.OrdinalIgnoreCase) && !p.StartsWith("Microsoft.Jet.OLEDB.", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The '" + p + "' provider is not registered on the local machine.");
            }
            b.TryGetValue("Data Source", out src);
            return (src ?? "").ToString();
        }

        internal static SqliteConnection OpenFile(string file)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            c.Open();
            return c;
        }

        public override void Open()
        {
            if (mConn != null && mConn.State == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            }
            string file = FileOf(mConnStr);
            if (!File.Exists(file))
            {
                throw new OleDbException("Could not find file '" + Path.GetFullPath(file == "" ? "." : file) + "'.");
            }
            try
            {
                mConn = OpenFile(file);
                Rows("SELECT count(*) FROM sqlite_master");
            }
            catch (SqliteException ex)
            {
                Close();
                throw new OleDbException(ex.Message, ex);
            }
        }

        public override void Close()
        {
            if (mConn != null)
            {
                mConn.Dispose();
                mConn = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The isolation level argument is ignored and the SQLite transaction begins at its own
            // default, where OleDbConnection hands the requested level to the provider.
            return new OleDbTransaction(this, Live().BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        internal SqliteConnection Live()
        {
            if (mConn == null || mConn.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection has been disabled or is not open.");
            }
            return mConn;
        }

        // Columns: one row per table column, as the ACE provider lists them (DATA_TYPE is the OleDbType,
        // CHARACTER_MAXIMUM_LENGTH is the text width and 0 for a memo).
        public override DataTable GetSchema(string collectionName)
        {
            // Only the Columns collection is known here and any other name throws, where
            // OleDbConnection also serves MetaDataCollections, Tables, Indexes and others; the
            // table built has just these six of the provider's many columns.
            if (!string.Equals(collectionName, "Columns", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("The requested collection (" + collectionName + ") is not defined.");
            }
            var dt = new DataTable("Columns");
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("COLUMN_NAME", typeof(string));
            dt.Columns.Add("ORDINAL_POSITION", typeof(long));
            dt.Columns.Add("IS_NULLABLE", typeof(bool));
            dt.Columns.Add("DATA_TYPE", typeof(int));
            dt.Columns.Add("CHARACTER_MAXIMUM_LENGTH", typeof(long));
            foreach (string table in Tables())
            {
                foreach (DataRow r in Rows("PRAGMA table_info(" + JetSql.Quote(table) + ")").Rows)
                {
                    int width;
                    OleDbType t = JetSql.TypeOf(r["type"].ToString(), out width);
                    dt.Rows.Add(table, r["name"].ToString(), Convert.ToInt64(r["cid"]) + 1, Convert.ToInt64(r["notnull"]) == 0, (int)t,
                        t == OleDbType.WChar ? (object)(long)width : DBNull.Value);
                }
            }
            return dt;
        }

        // Indexes (restrictions: TABLE_CATALOG, TABLE_SCHEMA, INDEX_NAME, TYPE, TABLE_NAME): one row per index column.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only the Indexes schema is served here and every other Guid throws, where
            // OleDbConnection serves many schemas; the result has seven of the provider's columns,
            // and of the restrictions only INDEX_NAME and TABLE_NAME are applied, while catalog,
            // schema and TYPE are ignored.
            if (schema != OleDbSchemaGuid.Indexes)
            {
                throw new ArgumentException("The schema is not supported by this provider.");
            }
            var dt = new DataTable("Indexes");
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("INDEX_NAME", typeof(string));
            dt.Columns.Add("PRIMARY_KEY", typeof(bool));
            dt.Columns.Add("UNIQUE", typeof(bool));
            dt.Columns.Add("NULLS", typeof(int));
            dt.Columns.Add("ORDINAL_POSITION", typeof(long));
            dt.Columns.Add("COLUMN_NAME", typeof(string));
            string wantIndex = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
            string wantTable = restrictions != null && restrictions.Length > 4 ? restrictions[4] as string : null;
            foreach (string table in Tables())
            {
                if (wantTable != null && !string.Equals(wantTable, table, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // The rowid key of an AutoIncrement column has no SQLite index: it is the Access PrimaryKey.
                foreach (DataRow r in Rows("PRAGMA table_info(" + JetSql.Quote(table) + ")").Rows)
                {
                    if (Convert.ToInt64(r["pk"]) == 1 && r["type"].ToString().ToUpperInvariant() == "INTEGER"
                        && (wantIndex == null || string.Equals(wantIndex, "PrimaryKey", StringComparison.OrdinalIgnoreCase)))
                    {
                        dt.Rows.Add(table, "PrimaryKey", true, true, 1, 1L, r["name"].ToString());
                    }
                }
                foreach (DataRow ix in Rows("PRAGMA index_list(" + JetSql.Quote(table) + ")").Rows)
                {
                    string name = ix["name"].ToString();
                    if (wantIndex != null && !string.Equals(wantIndex, name, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    foreach (DataRow r in Rows("PRAGMA index_info(" + JetSql.Quote(name) + ")").Rows)
                    {
                        dt.Rows.Add(table, name, ix["origin"].ToString() == "pk", Convert.ToInt64(ix["unique"]) == 1,
                            Convert.ToInt64(ix["partial"]) == 1 ? 2 : 0, Convert.ToInt64(r["seqno"]) + 1, r["name"].ToString());
                    }
                }
            }
            return dt;
        }

        private System.Collections.Generic.IEnumerable<string> Tables()
        {
            foreach (DataRow r in Rows("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name").Rows)
            {
                yield return r[0].ToString();
            }
        }

        internal DataTable Rows(string sql)
        {
            using (var c = new SqliteCommand(sql, Live()))
            using (var r = c.ExecuteReader())
            {
                var t = new DataTable();
                t.Load(r);
                return t;
            }
        }
    }

    public sealed class OleDbTransaction : DbTransaction
    {
        private readonly OleDbConnection mConn;
        internal readonly SqliteTransaction mTx;

        internal OleDbTransaction(OleDbConnection conn, SqliteTransaction tx)
        {
            mConn = conn;
            mTx = tx;
        }

        protected override DbConnection DbConnection { get { return mConn; } }
        public override IsolationLevel IsolationLevel { get { return mTx.IsolationLevel; } }

        public override void Commit()
        {
            mTx.Commit();
        }

        public override void Rollback()
        {
            mTx.Rollback();
        }
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message) : base(message)
        {
        }

        internal OleDbException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public sealed class OleDbSchemaGuid
    {
        /// <summary>
        /// Only the Indexes field exists here; the library class defines one field for each schema
        /// rowset.
        /// </summary>
        public static readonly Guid Indexes = new Guid("c8b52220-5cf3-11ce-ade5-00aa0044773d");
    }
}
