// Stand-in for the Access database engine (ACE OLE DB provider): a reader over SQLite rows, typed as Access types them.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    // Access has no 64-bit integers here: SQLite's Int64 (AutoIncrement keys, Count, @@IDENTITY) reads as Int32.
    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader mR;
        private readonly SqliteCommand mCmd;

        internal OleDbDataReader(SqliteDataReader r, SqliteCommand cmd)
        {
            mR = r;
            mCmd = cmd;
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return mR.FieldCount; } }
        public override bool HasRows { get { return mR.HasRows; } }
        public override bool IsClosed { get { return mR.IsClosed; } }
        public override int RecordsAffected { get { return mR.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override void Close()
        {
            if (!mR.IsClosed)
            {
                mR.Close();
                mCmd.Dispose();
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

        public override bool Read()
        {
            return mR.Read();
        }

        public override bool NextResult()
        {
            return mR.NextResult();
        }

        public override Type GetFieldType(int ordinal)
        {
            Type t = mR.GetFieldType(ordinal);
            return t == typeof(long) ? typeof(int) : t;
        }

        public override object GetValue(int ordinal)
        {
            object v = mR.GetValue(ordinal);
            return v is long ? (object)Convert.ToInt32(v) : v;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
            {
                values[i] = GetValue(i);
            }
            return n;
        }

        public override DataTable GetSchemaTable()
        {
            DataTable t = mR.GetSchemaTable();
            foreach (DataRow r in t.Rows)
            {
                if (r["DataType"] as Type == typeof(long))
                {
                    r["DataType"] = typeof(int);
                    r["ColumnSize"] = 4;
                }
            }
            return t;
        }

        public override string GetName(int ordinal) { return mR.GetName(ordinal); }
        public override int GetOrdinal(string name) { return mR.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return mR.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return mR.IsDBNull(ordinal); }
        /// <summary>
        /// Each typed getter converts the value with Convert, so GetInt32 on a Double or text
        /// column, or GetString on a number, succeeds here, where OleDbDataReader throws
        /// InvalidCastException unless the column already has that type.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return mR.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return mR.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return mR.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }

        public override IEnumerator GetEnumerator()
        {
            return new DbEnumerator(this);
        }
    }
}
