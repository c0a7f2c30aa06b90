// Stand-in for the KS main grid control (outside code that can't be had): a toolbar, a title strip and a
// Janus GridEX bound to a table read through an OleDbConnection; deletes are written back by key.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.StatusBar;
using JBool = Janus.Windows.UI.InheritableBoolean;

namespace KS.GridMain
{
    public class KSGridMain : UserControl
    {
        public enum ConnectionTypes { OleDb }

        public delegate void ProgressChangeEventHandler(int PercentDone, string Status);
        public delegate void StatusChangeEventHandler(string Status, bool WaitCursor);
        public delegate void SelectClickedEventHandler();
        public delegate void SelectExtendedClickedEventHandler();
        public delegate void SelectAllClickedEventHandler();
        public delegate void EditRecordEventHandler();
        public delegate void RowChangeEventHandler();
        public delegate void BeforeRequeryEventHandler();

        public event ProgressChangeEventHandler ProgressChange;
        public event StatusChangeEventHandler StatusChange;
        public event SelectClickedEventHandler SelectClicked;
        public event SelectExtendedClickedEventHandler SelectExtendedClicked;
        public event SelectAllClickedEventHandler SelectAllClicked;
        public event EditRecordEventHandler EditRecord;
        public event RowChangeEventHandler RowChange;
        public event BeforeRequeryEventHandler BeforeRequery;
        public event EventHandler<CancelEventArgs> BeforeDelete;
        public event EventHandler<CancelEventArgs> CancelDelete;

        public GridEX GRD;
        public UICommandBar ToolBar1;
        public UIStatusBar SBTitle;
        public UICommand cmdEditRecord;
        public UICommand cmdNewRecord;
        public UICommand cmdEditGrid;
        public UICommand cmdDeleteRecord;
        public UICommand cmdFilter;
        public UICommand cmdGroup;
        public UICommand cmdSelect;
        public UICommand cmdSelectExtended;
        public UICommand cmdSelectAll;

        private DataSet mDS;
        private string mSQL = "";
        private string mTable = "";
        private string mKeyField = "";
        private bool mDBMode;
        private bool mSelectionToolbar = true;
        private GridEXRow mLastRow;
        private bool mRowCheckPosted;
        private int mDeleteCount;
        private int mDeleteDone;
        private readonly HashSet<DataRow> mDeletedInDB = new HashSet<DataRow>();

        public KSGridMain()
        {
            GRD = new GridEX();
            GRD.Dock = DockStyle.Fill;
            GRD.Name = "GRD";
            GRD.RowDoubleClick += (s, e) => EditRecord?.Invoke();
            GRD.CurrentCellChanged += GRD_CurrentCellChanged;
            GRD.DeletingRecords += GRD_DeletingRecords;
            GRD.DeletingRecord += GRD_DeletingRecord;
            GRD.RecordsDeleted += GRD_RecordsDeleted;

            SBTitle = new UIStatusBar();
            SBTitle.Dock = DockStyle.Top;
            UIStatusBarPanel p1 = new UIStatusBarPanel { Key = "Title", AutoSize = StatusBarPanelAutoSize.Contents };
            UIStatusBarPanel p2 = new UIStatusBarPanel { Key = "Title2", AutoSize = StatusBarPanelAutoSize.Spring };
            UIStatusBarPanel p3 = new UIStatusBarPanel { Key = "Title3", AutoSize = StatusBarPanelAutoSize.Contents };
            SBTitle.Panels.AddRange(new UIStatusBarPanel[] { p1, p2, p3 });

            ToolBar1 = new UICommandBar();
            ToolBar1.CommandBarType = CommandBarType.ToolBar;
            ToolBar1.Dock = DockStyle.Top;
            cmdEditRecord = new UICommand("cmdEditRecord", "Edit");
            cmdEditRecord.Click += (s, e) => EditRecord?.Invoke();
            cmdNewRecord = new UICommand("cmdNewRecord", "New");
            cmdEditGrid = new UICommand("cmdEditGrid", "Edit grid");
            cmdDeleteRecord = new UICommand("cmdDeleteRecord", "Delete");
            cmdDeleteRecord.Click += (s, e) => GRD.Delete();
            UICommand sep2 = new UICommand("Separator2");
            sep2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            cmdFilter = new UICommand("cmdFilter", "Filter");
            cmdFilter.Click += cmdFilter_Click;
            cmdGroup = new UICommand("cmdGroup", "Group");
            UICommand sep3 = new UICommand("Separator3");
            sep3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            cmdSelect = new UICommand("cmdSelect", "Select...");
            cmdSelect.Click += (s, e) => SelectClicked?.Invoke();
            cmdSelectExtended = new UICommand("cmdSelectExtended", "Extended select...");
            cmdSelectExtended.Click += (s, e) => SelectExtendedClicked?.Invoke();
            cmdSelectAll = new UICommand("cmdSelectAll", "Show all");
            cmdSelectAll.Click += (s, e) => SelectAllClicked?.Invoke();
            ToolBar1.Commands.AddRange(new UICommand[] { cmdEditRecord, cmdNewRecord, cmdEditGrid, cmdDeleteRecord, sep2,
                cmdFilter, cmdGroup, sep3, cmdSelect, cmdSelectExtended, cmdSelectAll });

            Controls.Add(GRD);
            Controls.Add(SBTitle);
            Controls.Add(ToolBar1);
        }

        public ConnectionTypes ConnectionType { get; set; }
        public OleDbConnection OLEDBConn { get; set; }
        public System.Data.Odbc.OdbcConnection ODBCConn { get; set; }
        public System.Data.SqlClient.SqlConnection SQLConn { get; set; }
        public bool AllowAddNew { get; set; }
        public bool AllowCopy { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowExport { get; set; }
        public bool AllowPrint { get; set; }
        public string IniFilename { get; set; }
        public int MaxRecords { get; set; }
        public bool MaxRecordsVisible { get; set; }
        public string DialogTitle { get; set; } = "";

        public DataSet DS
        {
            get { return mDS; }
        }

        public bool SelectionToolbarVisible
        {
            get { return mSelectionToolbar; }
            set
            {
                mSelectionToolbar = value;
                JBool v = value ? JBool.True : JBool.False;
                cmdSelect.Visible = v;
                cmdSelectExtended.Visible = v;
                cmdSelectAll.Visible = v;
            }
        }

        public string Title
        {
            get { return SBTitle.Panels["Title"].Text; }
            set { SBTitle.Panels["Title"].Text = value; }
        }

        public string Title2
        {
            get { return SBTitle.Panels["Title2"].Text; }
            set { SBTitle.Panels["Title2"].Text = value; }
        }

        public string Title3
        {
            get { return SBTitle.Panels["Title3"].Text; }
            set { SBTitle.Panels["Title3"].Text = value; }
        }

        public bool TitleVisible
        {
            get { return SBTitle.Visible; }
            set { SBTitle.Visible = value; }
        }

        // Reads the rows of sql into DS and binds the grid; with refetch only the rows are read again.
        public bool OpenSQL(string sql, string table, string keyField, bool refetch)
        {
            mSQL = sql;
            mTable = table;
            mKeyField = keyField;
            mDBMode = true;
            if (refetch && mDS != null && GRD.RootTable != null)
            {
                Reload();
                return true;
            }
            GRD.DataSource = null;
            if (mDS != null)
            {
                mDS.Dispose();
            }
            mDS = new DataSet();
            Fill(mDS.Tables.Add(table));
            GRD.DataSource = mDS.Tables[0];
            GRD.RetrieveStructure();
            return true;
        }

        public void Requery()
        {
            BeforeRequery?.Invoke();
            if (mDBMode && mDS != null)
            {
                Reload();
            }
        }

        // Reads one record again by its key and shows the new values.
        public void RequeryRow(GridEXRow row, bool flag)
        {
            if (!mDBMode || row == null || row.RowType != RowType.Record)
            {
                return;
            }
            DataRow dr = row.DataRow;
            using (OleDbCommand cmd = new OleDbCommand(mSQL + " WHERE " + mKeyField + " = ?", OLEDBConn))
            {
                cmd.Parameters.AddWithValue("@" + mKeyField, dr[mKeyField]);
                using (OleDbDataReader rd = cmd.ExecuteReader())
                {
                    if (rd.Read())
                    {
                        for (int i = 0; i < rd.FieldCount; i++)
                        {
                            DataColumn c = dr.Table.Columns[rd.GetName(i)];
                            if (c != null && !c.ReadOnly)
                            {
                                dr[c] = rd.GetValue(i);
                            }
                        }
                    }
                }
            }
            dr.AcceptChanges();
            GRD.RefreshRow(row);
        }

        // Value of the column in the current record, or null when the current row is no record.
        public object CurrentValue(string column)
        {
            GridEXRow r = GRD.CurrentRow;
            if (r == null || r.RowType != RowType.Record)
            {
                return null;
            }
            return r.Cells[column].Value;
        }

        public void MoveToID(int id)
        {
            if (GRD.RootTable == null || mKeyField == "")
            {
                return;
            }
            GRD.Find(new GridEXFilterCondition(GRD.RootTable.Columns[mKeyField], ConditionOperator.Equal, id.ToString()), -1, 1);
        }

        // Column layout in IniFilename, one line per column: Key=visible,width,position.
        public void ReadINI()
        {
            if (GRD.RootTable == null || string.IsNullOrEmpty(IniFilename) || !File.Exists(IniFilename))
            {
                return;
            }
            List<KeyValuePair<int, GridEXColumn>> pos = new List<KeyValuePair<int, GridEXColumn>>();
            foreach (string line in File.ReadAllLines(IniFilename))
            {
                int eq = line.IndexOf('=');
                string[] v = eq > 0 ? line.Substring(eq + 1).Split(',') : new string[0];
                int width, position;
                if (v.Length != 3 || !int.TryParse(v[1], out width) || !int.TryParse(v[2], out position))
                {
                    continue;
                }
                foreach (GridEXColumn c in GRD.RootTable.Columns)
                {
                    if (c.Key == line.Substring(0, eq))
                    {
                        c.Visible = v[0] == "1";
                        c.Width = width;
                        pos.Add(new KeyValuePair<int, GridEXColumn>(position, c));
                    }
                }
            }
            pos.Sort((a, b) => a.Key.CompareTo(b.Key));
            foreach (KeyValuePair<int, GridEXColumn> p in pos)
            {
                p.Value.Position = p.Key;
            }
        }

        public void WriteINI()
        {
            if (GRD.RootTable == null || string.IsNullOrEmpty(IniFilename))
            {
                return;
            }
            List<string> lines = new List<string> { "[Columns]" };
            foreach (GridEXColumn c in GRD.RootTable.Columns)
            {
                lines.Add(c.Key + "=" + (c.Visible ? "1" : "0") + "," + c.Width + "," + c.Position);
            }
            File.WriteAllLines(IniFilename, lines.ToArray());
        }

        // Read-only list: whole rows, multiple selection; double-click and Enter raise EditRecord.
        public void SetSelectable()
        {
            GRD.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GRD.MultiSelect = true;
            GRD.AllowUserToAddRows = false;
            GRD.AllowUserToDeleteRows = false;
        }

        // Binds a detached DataSet; deletes then no longer reach the database.
        public void SetDataset(DataSet ds)
        {
            mDBMode = false;
            GRD.DataSource = null;
            if (mDS != null && mDS != ds)
            {
                mDS.Dispose();
            }
            mDS = ds;
            GRD.DataSource = ds.Tables[0];
            GRD.RetrieveStructure();
        }

        public void ClearGroups()
        {
            if (GRD.RootTable != null)
            {
                GRD.RootTable.Groups.Clear();
            }
        }

        public void GroupByColumn(int columnIndex)
        {
            GRD.RootTable.Groups.Add(new GridEXGroup(GRD.RootTable.Columns[columnIndex]));
        }

        // Unbinds and releases the data so the database file can be deleted; the connection stays open.
        public void ClearGrid()
        {
            GRD.DataSource = null;
            if (mDS != null)
            {
                mDS.Dispose();
                mDS = null;
            }
            mDBMode = false;
            mLastRow = null;
            mDeletedInDB.Clear();
        }

        public void ShowFieldListDialog()
        {
            if (GRD.RootTable == null)
            {
                return;
            }
            using (Dialog.frmFieldList dlg = new Dialog.frmFieldList(GRD.RootTable))
            {
                dlg.Text = DialogTitle;
                dlg.ShowDialog(this);
            }
        }

        // Loads a copy of the picture, so the file is not locked.
        public void LoadWatermarkImage(string file)
        {
            if (!File.Exists(file))
            {
                return;
            }
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(file)))
            using (Image img = Image.FromStream(ms))
            {
                GRD.WatermarkImage.Image = new Bitmap(img);
            }
        }

        private void Fill(DataTable t)
        {
            using (OleDbCommand cmd = new OleDbCommand(mSQL, OLEDBConn))
            using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
            {
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                if (MaxRecords > 0)
                {
                    da.Fill(0, MaxRecords, t);
                }
                else
                {
                    da.Fill(t);
                }
            }
        }

        private void Reload()
        {
            GRD.SuspendBinding();
            try
            {
                DataTable t = mDS.Tables[0];
                t.Clear();
                mDeletedInDB.Clear();
                mLastRow = null;
                Fill(t);
                GRD.Refetch();
            }
            finally
            {
                GRD.ResumeBinding();
            }
        }

        private void cmdFilter_Click(object sender, CommandEventArgs e)
        {
            bool on = GRD.FilterMode != FilterMode.Automatic;
            GRD.FilterMode = on ? FilterMode.Automatic : FilterMode.None;
            cmdFilter.Checked = on ? JBool.True : JBool.False;
        }

        // Checked once the grid has settled, since a rebuild moves the current cell several times.
        private void GRD_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!mRowCheckPosted && IsHandleCreated)
            {
                mRowCheckPosted = true;
                BeginInvoke(new MethodInvoker(CheckRowChange));
            }
        }

        private void CheckRowChange()
        {
            mRowCheckPosted = false;
            GridEXRow r = GRD.CurrentRow;
            if (r != mLastRow)
            {
                mLastRow = r;
                RowChange?.Invoke();
            }
        }

        private void GRD_DeletingRecords(object sender, CancelEventArgs e)
        {
            mDeleteCount = 0;
            foreach (GridEXSelectedItem item in GRD.SelectedItems)
            {
                if (item.RowType == RowType.Record)
                {
                    mDeleteCount++;
                }
            }
            e.Cancel = !AllowDelete || MessageBox.Show(this, string.Format("Delete {0} record(s)?", mDeleteCount), DialogTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes;
            if (!e.Cancel)
            {
                BeforeDelete?.Invoke(this, e);
            }
            if (e.Cancel)
            {
                mDeleteCount = 0;
            }
            mDeleteDone = 0;
        }

        private void GRD_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            CancelDelete?.Invoke(this, e);
            if (e.Cancel)
            {
                return;
            }
            try
            {
                DeleteInDB(e.Row.DataRow);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }
            mDeleteDone++;
            ProgressChange?.Invoke(Math.Min(99, mDeleteDone * 100 / Math.Max(1, mDeleteCount)), "Deleting records...");
        }

        // Every deleted data row is removed from the database (once) and from the table.
        private void GRD_RecordsDeleted(object sender, EventArgs e)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (DataRow r in mDS.Tables[0].Rows)
            {
                if (r.RowState == DataRowState.Deleted)
                {
                    rows.Add(r);
                }
            }
            try
            {
                foreach (DataRow r in rows)
                {
                    DeleteInDB(r);
                    r.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            mDeletedInDB.Clear();
            if (mDeleteCount > 0)
            {
                mDeleteCount = 0;
                ProgressChange?.Invoke(100, "");
            }
        }

        private void DeleteInDB(DataRow r)
        {
            if (!mDBMode || mDeletedInDB.Contains(r))
            {
                return;
            }
            object key = r.RowState == DataRowState.Deleted ? r[mKeyField, DataRowVersion.Original] : r[mKeyField];
            using (OleDbCommand cmd = new OleDbCommand("DELETE FROM " + mTable + " WHERE " + mKeyField + " = ?", OLEDBConn))
            {
                cmd.Parameters.AddWithValue("@" + mKeyField, key);
                cmd.ExecuteNonQuery();
            }
            mDeletedInDB.Add(r);
        }
    }
}
