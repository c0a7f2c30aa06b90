// Stand-in for the Access database engine (ACE OLE DB provider): the Jet SQL and DDL the program sends, as SQLite runs it.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        internal static readonly Regex AlterColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\S+)\s+ALTER\s+COLUMN\s+(\[[^\]]+\]|\S+)\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex IgnoreNull = new Regex(@"^(\s*CREATE\s+(?:UNIQUE\s+)?INDEX\s+.+?\((.+)\))\s*WITH\s+IGNORE\s+NULL\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        internal static string Quote(string name)
        {
            return "[" + name + "]";
        }

        internal static string Unquote(string name)
        {
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2) : name;
        }

        // SQLite declared type of an ADOX column or a Jet DDL type name.
        internal static string DeclOf(ADOX.DataTypeEnum type, int size)
        {
            switch (type)
            {
                case ADOX.DataTypeEnum.adInteger: return "INT";
                case ADOX.DataTypeEnum.adVarWChar: return "VARCHAR(" + (size > 0 ? size : 255) + ")";
                case ADOX.DataTypeEnum.adLongVarWChar: return "MEMO";
                case ADOX.DataTypeEnum.adBoolean: return "BOOLEAN";
                default: return "DATETIME";
            }
        }

        internal static string DeclOf(string jetType)
        {
            Match m = Regex.Match(jetType, @"^(?:TEXT|VARCHAR|CHAR)\s*\(\s*(\d+)\s*\)$", RegexOptions.IgnoreCase);
            return m.Success ? "VARCHAR(" + m.Groups[1].Value + ")" : jetType;
        }

        // The OleDbType the ACE provider reports for a declared type; width is the text size, 0 for a memo.
        internal static OleDbType TypeOf(string decl, out int width)
        {
            width = 0;
            string d = decl.ToUpperInvariant();
            Match m = Regex.Match(d, @"\(\s*(\d+)");
            if (d.Contains("CHAR") || d.Contains("TEXT") || d == "MEMO")
            {
                width = m.Success ? int.Parse(m.Groups[1].Value) : 0;
                return OleDbType.WChar;
            }
            if (d.Contains("INT"))
            {
                return OleDbType.Integer;
            }
            if (d.Contains("BOOL"))
            {
                return OleDbType.Boolean;
            }
            return d.Contains("DATE") ? OleDbType.Date : OleDbType.Variant;
        }

        // Placeholders become @p1..@pN (? is always a new one, a repeated @name is the same one), Now
        // becomes the local time, @@IDENTITY the last AutoIncrement value, "text" a 'text' literal, and
        // CREATE INDEX ... WITH IGNORE NULL a partial index.
        internal static string Translate(string sql, out int count)
        {
            Match ix = IgnoreNull.Match(sql);
            if (ix.Success)
            {
                var cond = new List<string>();
                foreach (string col in ix.Groups[2].Value.Split(','))
                {
                    cond.Add(Regex.Replace(col, @"\s+(ASC|DESC)\s*$", "", RegexOptions.IgnoreCase).Trim() + " IS NOT NULL");
                }
                sql = ix.Groups[1].Value + " WHERE " + string.Join(" OR ", cond);
            }
            var sb = new StringBuilder(sql.Length + 16);
            var names = new List<string>();
            int i = 0;
            while (i < sql.Length)
            {
                char ch = sql[i];
                int j = i + 1;
                if (ch == '\'' || ch == '"')
                {
                    var lit = new StringBuilder();
                    while (j < sql.Length && (sql[j] != ch || (j + 1 < sql.Length && sql[j + 1] == ch)))
                    {
                        lit.Append(sql[j]);
                        j += sql[j] == ch ? 2 : 1;
                    }
                    sb.Append('\'').Append(lit.ToString().Replace("'", "''")).Append('\'');
                    j++;
                }
                else if (ch == '[')
                {
                    j = sql.IndexOf(']', i) + 1;
                    if (j == 0)
                    {
                        j = sql.Length;
                    }
                    sb.Append(sql, i, j - i);
                }
                else if (ch == '?')
                {
                    names.Add(null);
                    sb.Append("@p").Append(names.Count);
                }
                else if (ch == '@')
                {
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_' || sql[j] == '@'))
                    {
                        j++;
                    }
                    string name = sql.Substring(i, j - i);
                    if (name.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                    {
                        sb.Append("last_insert_rowid()");
                    }
                    else
                    {
                        int k = names.FindIndex(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase));
                        if (k < 0)
                        {
                            names.Add(name);
                            k = names.Count - 1;
                        }
                        sb.Append("@p").Append(k + 1);
                    }
                }
                else if (char.IsLetter(ch) || ch == '_')
                {
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_'))
                    {
                        j++;
                    }
                    string word = sql.Substring(i, j - i);
                    if (word.Equals("Now", StringComparison.OrdinalIgnoreCase) && (i == 0 || sql[i - 1] != '.'))
                    {
                        Match p = Regex.Match(sql.Substring(j), @"^\s*\(\s*\)");
                        j += p.Length;
                        // SQLite's datetime gives text in year-month-day hours:minutes:seconds
                        // form, while Access's Now gives a Date value.
                        sb.Append("datetime('now','localtime')");
                    }
                    else
                    {
                        sb.Append(word);
                    }
                }
                else
                {
                    sb.Append(ch);
                }
                i = j;
            }
            count = names.Count;
            return sb.ToString();
        }

        // ALTER TABLE t ALTER COLUMN c type: SQLite cannot change a column, so the table is built anew
        // with the new type, its rows, indexes and AutoIncrement counter carried over.
        internal static void Rebuild(SqliteConnection c, string table, string column, string decl)
        {
            DataTable t = Rows(c, "SELECT type, sql FROM sqlite_master WHERE tbl_name=@p1 AND sql IS NOT NULL", table);
            string create = null;
            var indexes = new List<string>();
            foreach (DataRow r in t.Rows)
            {
                if (r[0].ToString() == "table")
                {
                    create = r[1].ToString();
                }
                else
                {
                    indexes.Add(r[1].ToString());
                }
            }
            if (create == null)
            {
                throw new OleDbException("The Microsoft Access database engine cannot find the input table or query '" + table + "'.");
            }
            Regex col = new Regex(@"(?<=[(,]\s*)(\[" + Regex.Escape(column) + @"\]|""" + Regex.Escape(column) + @"""|" + Regex.Escape(column) + @"\b)\s+\w+(\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);
            if (!col.IsMatch(create))
            {
                throw new OleDbException("The field '" + column + "' does not exist in table '" + table + "'.");
            }
            create = col.Replace(create, "$1 " + decl, 1);
            create = Regex.Replace(create, @"^\s*CREATE\s+TABLE\s+(\[[^\]]+\]|""[^""]+""|\S+?)\s*\(", "CREATE TABLE [~alter] (", RegexOptions.IgnoreCase);
            DataTable seq = Rows(c, "SELECT seq FROM sqlite_sequence WHERE name=@p1", table);
            Run(c, "SAVEPOINT alter_column", null);
            try
            {
                Run(c, create, null);
                Run(c, "INSERT INTO [~alter] SELECT * FROM " + Quote(table), null);
                Run(c, "DROP TABLE " + Quote(table), null);
                Run(c, "ALTER TABLE [~alter] RENAME TO " + Quote(table), null);
                if (seq.Rows.Count > 0)
                {
                    Run(c, "DELETE FROM sqlite_sequence WHERE name=@p1", table);
                    Run(c, "INSERT INTO sqlite_sequence (name, seq) VALUES (@p1, " + Convert.ToInt64(seq.Rows[0][0]) + ")", table);
                }
                foreach (string s in indexes)
                {
                    Run(c, s, null);
                }
                Run(c, "RELEASE alter_column", null);
            }
            catch
            {
                Run(c, "ROLLBACK TO alter_column", null);
                Run(c, "RELEASE alter_column", null);
                throw;
            }
        }

        internal static void Run(SqliteConnection c, string sql, string p1)
        {
            using (var cmd = new SqliteCommand(sql, c))
            {
                if (p1 != null)
                {
                    cmd.Parameters.Add(new SqliteParameter("@p1") { Value = p1 });
                }
                cmd.ExecuteNonQuery();
            }
        }

        private static DataTable Rows(SqliteConnection c, string sql, string p1)
        {
            using (var cmd = new SqliteCommand(sql, c))
            {
                cmd.Parameters.Add(new SqliteParameter("@p1") { Value = p1 });
                using (var r = cmd.ExecuteReader())
                {
                    var t = new DataTable();
                    t.Load(r);
                    return t;
                }
            }
        }
    }
}
