/*
 * Creates and upgrades the Jet database file that holds the Tracks table of track metadata.
 * CreateDB builds a fresh file through ADOX, replacing any existing file, and defines the table's
 * columns and indexes. UpdateDB works on an already open OleDb connection and a DataSet whose
 * first table is read as Tracks. It widens the Extension and MPEG text columns when they are
 * narrower than the sizes CreateDB gives them, and it adds the Path index if that index is absent.
 * Both methods report failures through Program.ErrMsgBox and return false instead of throwing.
 */
using ADOX;
using KS.Common;
using System;
using System.Data;
using System.Data.OleDb;

namespace SytaTix
{
    internal class clsDB
    {
        /// <summary>
        /// Builds an OLE DB connection string for the file at Source, using the provider named in
        /// Program.MDAC_PROVIDER. Source is inserted as given, without quoting.
        /// </summary>
        private string GetDBConnectionString(string Source)
        {
            return "Provider=" + Program.MDAC_PROVIDER + ";" + "Data Source=" + Source + ";Persist Security Info=False";
        }

        public bool CreateDB(string FName)
        {
            // Any existing file is deleted first so that the new database replaces it. If the
            // delete fails, for example because the file is open, the error is shown and nothing
            // is created.
            if (HelperFunctions.FileExists(FName))
            {
                try
                {
                    System.IO.File.Delete(FName);
                }
                catch (Exception ex)
                {
                    Program.ErrMsgBox(ex.Message);
                    return false;
                }
            }

            Catalog cat = null;
            Table tbl;
            Index idx;
            try
            {
                cat = new Catalog();

                // Creates the empty database file and opens cat.ActiveConnection to it.
                // Program.MDAC_ENGINE selects the Jet file format.
                cat.Create(string.Format("Provider={0};" + "Data Source={1};" + "Jet OLEDB:Engine Type={2};", Program.MDAC_PROVIDER, FName, Program.MDAC_ENGINE));

                tbl = new Table();
                tbl.Name = "Tracks";
                // ParentCatalog is set before the columns are used so that provider-specific
                // column properties become available. The AutoIncrement property set on ID right
                // after depends on this.
                tbl.ParentCatalog = cat;
                tbl.Columns.Append("ID", DataTypeEnum.adInteger, 0);
                tbl.Columns["ID"].Properties["AutoIncrement"].Value = true;
                tbl.Columns.Append("Medium", DataTypeEnum.adVarWChar, 255);
                // ADOX columns are not nullable by default, so each optional field is explicitly
                // marked adColNullable.
                tbl.Columns["Medium"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Path", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Path"].Attributes = ColumnAttributesEnum.adColNullable;
                // Extension is limited to 5 characters and MPEG to 50. UpdateDB checks for these
                // widths and widens older files to them.
                tbl.Columns.Append("Extension", DataTypeEnum.adVarWChar, 5);
                tbl.Columns["Extension"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Artist", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Artist"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Album", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Album"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Title", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Title"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Genre", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Genre"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Year", DataTypeEnum.adVarWChar, 4);
                tbl.Columns["Year"].Attributes = ColumnAttributesEnum.adColNullable;
                // adLongVarWChar with size 0 gives an unbounded long text column, unlike the
                // 255-character limit on the other text fields.
                tbl.Columns.Append("Remark", DataTypeEnum.adLongVarWChar, 0);
                tbl.Columns["Remark"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Track", DataTypeEnum.adInteger, 0);
                tbl.Columns["Track"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Composer", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Composer"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Conductor", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Conductor"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Orchestra", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Orchestra"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Opus", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Opus"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("URL", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["URL"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("OrigArtist", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["OrigArtist"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("EncodedBy", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["EncodedBy"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Copyright", DataTypeEnum.adVarWChar, 255);
                tbl.Columns["Copyright"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Bitrate", DataTypeEnum.adInteger, 0);
                tbl.Columns["Bitrate"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("FileSize", DataTypeEnum.adInteger, 0);
                tbl.Columns["FileSize"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("StereoMode", DataTypeEnum.adVarWChar, 15);
                tbl.Columns["StereoMode"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Length", DataTypeEnum.adVarWChar, 8);
                tbl.Columns["Length"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("MPEG", DataTypeEnum.adVarWChar, 50);
                tbl.Columns["MPEG"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Frames", DataTypeEnum.adInteger, 0);
                tbl.Columns["Frames"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("SampleRate", DataTypeEnum.adInteger, 0);
                tbl.Columns["SampleRate"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Copyrighted", DataTypeEnum.adBoolean, 0);
                tbl.Columns.Append("Original", DataTypeEnum.adBoolean, 0);
                tbl.Columns.Append("Created", DataTypeEnum.adDate, 0);
                tbl.Columns["Created"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Changed", DataTypeEnum.adDate, 0);
                tbl.Columns["Changed"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("Random", DataTypeEnum.adInteger, 0);
                tbl.Columns["Random"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("NumListened", DataTypeEnum.adInteger, 0);
                tbl.Columns["NumListened"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("LastListened", DataTypeEnum.adDate, 0);
                tbl.Columns["LastListened"].Attributes = ColumnAttributesEnum.adColNullable;
                tbl.Columns.Append("FileTime", DataTypeEnum.adDate, 0);
                tbl.Columns["FileTime"].Attributes = ColumnAttributesEnum.adColNullable;
                cat.Tables.Append(tbl);

                // ID becomes the primary key, which makes it unique and non-null, and it pairs
                // with the AutoIncrement setting on that column.
                idx = new Index();
                idx.Name = "PrimaryKey";
                idx.Columns.Append("ID", DataTypeEnum.adInteger, 0);
                idx.PrimaryKey = true;
                idx.Unique = true;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Medium";
                idx.Columns.Append("Medium", DataTypeEnum.adVarWChar, 0);
                // adIndexNullsIgnore leaves rows whose value is null out of the index. The
                // remaining indexes repeat this pattern and do not set Unique, so duplicate values
                // are allowed.
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Path";
                idx.Columns.Append("Path", DataTypeEnum.adVarWChar, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Artist";
                idx.Columns.Append("Artist", DataTypeEnum.adVarWChar, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Album";
                idx.Columns.Append("Album", DataTypeEnum.adVarWChar, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Title";
                idx.Columns.Append("Title", DataTypeEnum.adVarWChar, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Year";
                idx.Columns.Append("Year", DataTypeEnum.adVarWChar, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "Random";
                idx.Columns.Append("Random", DataTypeEnum.adInteger, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "NumListened";
                idx.Columns.Append("NumListened", DataTypeEnum.adInteger, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);

                idx = new Index();
                idx.Name = "LastListened";
                idx.Columns.Append("LastListened", DataTypeEnum.adDate, 0);
                idx.IndexNulls = AllowNullsEnum.adIndexNullsIgnore;
                tbl.Indexes.Append(idx, null);
            }
            catch (Exception ex)
            {
                // Any failure while defining the schema is shown to the user and reported as
                // false. The finally block below still runs.
                Program.ErrMsgBox(ex.Message);
                return false;
            }
            finally
            {
                if (cat != null)
                {
                    // The finally block closes the catalog's connection and releases the COM
                    // object whether or not creation succeeded. Each step has its own empty catch,
                    // so a failure while closing neither stops the release nor replaces the
                    // method's result.
                    try
                    {
                        ((ADODB.Connection)cat.ActiveConnection).Close();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(cat);
                    }
                    catch (Exception)
                    {
                    }
                    cat = null;
                }
            }
            return true;
        }

        /// <summary>
        /// Brings a database with an older layout up to the schema CreateDB produces. DBConn must
        /// be open, and DS.Tables[0] is taken as the Tracks table. The steps run in order, and the
        /// method returns false at the first failure, leaving the later steps undone.
        /// </summary>
        public bool UpdateDB(OleDbConnection DBConn, DataSet DS)
        {
            OleDbCommand sql = null;

            if (DS != null && DS.Tables.Count > 0 && DS.Tables[0].Columns.Contains("Extension"))
            {
                // Widens Extension when its loaded width is below 5. For example, a MaxLength of 3
                // triggers the ALTER, while 5 or more leaves the column alone. A DataColumn whose
                // width was never filled reports -1, which also counts as below 5, so the ALTER
                // runs in that case too.
                if (DS.Tables[0].Columns["Extension"].MaxLength < 5)
                {
                    try
                    {
                        sql = new OleDbCommand();
                        sql.Connection = DBConn;
                        sql.CommandText = "Alter table Tracks Alter Column Extension TEXT(5)";
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                        return false;
                    }
                    finally
                    {
                        if (sql != null)
                        {
                            sql.Dispose();
                            sql = null;
                        }
                    }
                }
            }

            // The same check for MPEG against 50 characters. It runs whether or not the Extension
            // step altered anything, but not after that step failed.
            if (DS != null && DS.Tables.Count > 0 && DS.Tables[0].Columns.Contains("MPEG"))
            {
                if (DS.Tables[0].Columns["MPEG"].MaxLength < 50)
                {
                    try
                    {
                        sql = new OleDbCommand();
                        sql.Connection = DBConn;
                        sql.CommandText = "Alter table Tracks Alter Column MPEG TEXT(50)";
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                        return false;
                    }
                    finally
                    {
                        if (sql != null)
                        {
                            sql.Dispose();
                            sql = null;
                        }
                    }
                }
            }

            DataTable tmpDT = null;
            try
            {
                // Asks the provider for index rows named Path on table Tracks. The restriction
                // array follows the OLE DB Indexes schema order: catalog, schema, index name,
                // type, table name.
                tmpDT = DBConn.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] { null, null, "Path", null, "Tracks" });
                // Only an empty result creates the index, and a null result table counts as
                // nothing to do. The statement matches the Path index CreateDB defines, including
                // ignoring nulls.
                if (tmpDT != null && tmpDT.Rows.Count == 0)
                {
                    try
                    {
                        sql = new OleDbCommand();
                        sql.Connection = DBConn;
                        sql.CommandText = "CREATE INDEX Path ON Tracks(Path ASC) WITH IGNORE NULL";
                        sql.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                        return false;
                    }
                    finally
                    {
                        if (sql != null)
                        {
                            sql.Dispose();
                            sql = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer catch covers the schema query itself, while the inner catch handles a
                // failing CREATE INDEX.
                Program.ErrMsgBox(ex.Message);
                return false;
            }
            finally
            {
                // The schema table is disposed on every path, including early returns from the
                // inner catch.
                if (tmpDT != null)
                {
                    tmpDT.Dispose();
                }
            }
            return true;
        }
    }

}
