// Stand-in for the Access database engine (ACE OLE DB provider): commands, with the Jet SQL turned into SQLite SQL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : DbCommand
    {
        private string mText = "";
        private OleDbConnection mConn;
        private OleDbTransaction mTx;
        private readonly OleDbParameterCollection mParams = new OleDbParameterCollection();

        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            mText = cmdText ?? "";
            mConn = connection;
        }

        public override string CommandText { get { return mText; } set { mText = value ?? ""; } }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; } = true;
        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;
        public new OleDbConnection Connection { get { return mConn; } set { mConn = value; } }
        protected override DbConnection DbConnection { get { return mConn; } set { mConn = (OleDbConnection)value; } }
        public new OleDbParameterCollection Parameters { get { return mParams; } }
        protected override DbParameterCollection DbParameterCollection { get { return mParams; } }
        protected override DbTransaction DbTransaction { get { return mTx; } set { mTx = (OleDbTransaction)value; } }

        /// <summary>
        /// This does nothing, so a running command is not stopped. The ADO.NET OleDbCommand tries
        /// to cancel it.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new OleDbParameter();
        }

        // The SQLite command for this text; the ? and @name placeholders take the parameters in order.
        private SqliteCommand Build()
        {
            if (mConn == null)
            {
                // The message names ExecuteReader even when the call came from ExecuteNonQuery or
                // ExecuteScalar. The real OleDbCommand names the method that was called.
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            }
            SqliteConnection conn = mConn.Live();
            int count;
            string text = JetSql.Translate(mText, out count);
            if (count > mParams.Count)
            {
                throw new OleDbException("No value given for one or more required parameters.");
            }
            var c = new SqliteCommand(text, conn);
            // No check is made here that a command on a connection with a pending transaction has
            // its Transaction set. The real OleDbCommand throws InvalidOperationException in that
            // case.
            if (mTx != null)
            {
                c.Transaction = mTx.mTx;
            }
            for (int i = 0; i < count; i++)
            {
                object v = mParams[i].Value;
                c.Parameters.Add(new SqliteParameter("@p" + (i + 1)) { Value = v ?? DBNull.Value });
            }
            return c;
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                Match m = JetSql.AlterColumn.Match(mText);
                if (m.Success)
                {
                    JetSql.Rebuild(mConn.Live(), JetSql.Unquote(m.Groups[1].Value), JetSql.Unquote(m.Groups[2].Value), JetSql.DeclOf(m.Groups[3].Value));
                    return 0;
                }
                using (SqliteCommand c = Build())
                {
                    return c.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message, ex);
            }
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
            {
                return r.Read() ? r.GetValue(0) : null;
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return (OleDbDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            return (OleDbDataReader)ExecuteDbDataReader(behavior);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand c = Build();
            try
            {
                return new OleDbDataReader(c.ExecuteReader(behavior), c);
            }
            catch (SqliteException ex)
            {
                c.Dispose();
                throw new OleDbException(ex.Message, ex);
            }
        }
    }

    public enum OleDbType
    {
        Boolean = 11,
        Date = 7,
        Integer = 3,
        Variant = 12,
        WChar = 130
    }

    public sealed class OleDbParameter : DbParameter
    {
        private string mName = "";
        private string mSource = "";
        private object mValue;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            mName = name ?? "";
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return mName; } set { mName = value ?? ""; } }
        public override int Size { get; set; }
        public override string SourceColumn { get { return mSource; } set { mSource = value ?? ""; } }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> mList = new List<OleDbParameter>();

        public override int Count { get { return mList.Count; } }
        public override object SyncRoot { get { return ((ICollection)mList).SyncRoot; } }
        public new OleDbParameter this[int index] { get { return mList[index]; } set { mList[index] = value; } }
        /// <summary>
        /// A name that is not present makes IndexOf return -1, so the list throws
        /// ArgumentOutOfRangeException. The real OleDbParameterCollection throws
        /// IndexOutOfRangeException naming the parameter.
        /// </summary>
        public new OleDbParameter this[string name] { get { return mList[IndexOf(name)]; } set { mList[IndexOf(name)] = value; } }

        public override int Add(object value)
        {
            mList.Add((OleDbParameter)value);
            return mList.Count - 1;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            var p = new OleDbParameter(name, value);
            mList.Add(p);
            return p;
        }

        public override void AddRange(Array values)
        {
            foreach (object o in values)
            {
                Add(o);
            }
        }

        public override void Clear()
        {
            mList.Clear();
        }

        public override bool Contains(object value)
        {
            return mList.Contains((OleDbParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)mList).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return mList.IndexOf((OleDbParameter)value);
        }

        public override int IndexOf(string parameterName)
        {
            return mList.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            mList.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            mList.Remove((OleDbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            mList.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            mList.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return mList[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return mList[IndexOf(parameterName)];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            mList[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            mList[IndexOf(parameterName)] = (OleDbParameter)value;
        }
    }
}
