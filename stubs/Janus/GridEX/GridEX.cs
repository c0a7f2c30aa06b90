// Stand-in for the Janus GridEX grid (outside code that can't be had): built on a virtual-mode WinForms DataGridView
// over a DataTable, with sort keys, filter conditions, a filter row and group-header rows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// This stub derives from DataGridView, so it also exposes DataGridView's own members and
    /// events; the Janus GridEX is a control of its own, not a DataGridView.
    /// </summary>
    public class GridEX : DataGridView
    {
        private DataTable mTable;
        private GridEXTable mRoot;
        private readonly Dictionary<DataRow, GridEXRow> mRecords = new Dictionary<DataRow, GridEXRow>();
        private readonly Dictionary<string, GridEXRow> mHeaders = new Dictionary<string, GridEXRow>();
        private readonly List<GridEXRow> mTree = new List<GridEXRow>();
        private readonly List<GridEXRow> mDisplay = new List<GridEXRow>();
        private readonly GridEXRow mFilterRow;
        private readonly Dictionary<string, string> mFilterValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private FilterMode mFilterMode = FilterMode.None;
        private int mBindSuspend;
        private bool mDirty;
        private bool mRebuildPosted;
        private Rectangle mDragBox = Rectangle.Empty;
        private MouseEventArgs mPendingDown;
        private bool mDownOnGlyph;
        private int mShownOffset;
        private bool mApplying;

        public event RowLoadEventHandler FormattingRow;
        public event RowDragEventHandler RowDrag;
        public event RowActionEventHandler RowDoubleClick;
        public event EventHandler FilterApplied;
        public event EventHandler SortKeysChanged;
        public event CancelEventHandler DeletingRecords;
        public event RowActionCancelEventHandler DeletingRecord;
        public event EventHandler RecordsDeleted;

        public GridEX()
        {
            VirtualMode = true;
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = true;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            BackgroundColor = SystemColors.Window;
            DoubleBuffered = true;
            mFilterRow = new GridEXRow(this, RowType.FilterRow, null);
            WatermarkImage = new GridEXWatermarkImage(this);
            HorizontalScrollBar.VisibleChanged += (s, e) => PlaceScrollBars();
            VerticalScrollBar.VisibleChanged += (s, e) => PlaceScrollBars();
        }

        // The program leaves the grid's layout suspended (the Janus grid lays out nothing), so the scroll bars are placed here.
        private void PlaceScrollBars()
        {
            OnLayout(new LayoutEventArgs(this, "Bounds"));
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceScrollBars();
        }

        // null until a data source is bound and its structure retrieved.
        public GridEXTable RootTable { get { return mRoot; } }
        public ImageList ImageList { get; set; }
        public GroupMode GroupMode { get; set; } = GroupMode.Expanded;
        public GridEXWatermarkImage WatermarkImage { get; }
        public GridEXRow FilterRow { get { return mFilterRow; } }

        public TabKeyBehavior TabKeyBehavior
        {
            get { return StandardTab ? TabKeyBehavior.ControlNavigation : TabKeyBehavior.ColumnNavigation; }
            set { StandardTab = value == TabKeyBehavior.ControlNavigation; }
        }

        // A DataTable or a DataView (its table); RetrieveStructure then creates RootTable.
        public new object DataSource
        {
            get { return mTable; }
            set
            {
                DataView v = value as DataView;
                // Any value other than a DataView or DataTable throws an InvalidCastException in
                // this stub; the Janus grid also binds other sources, such as data sets and lists.
                mTable = v != null ? v.Table : (DataTable)value;
                mRoot = null;
                mRecords.Clear();
                mHeaders.Clear();
                mTree.Clear();
                mDisplay.Clear();
                Rows.Clear();
                Columns.Clear();
            }
        }

        public FilterMode FilterMode
        {
            get { return mFilterMode; }
            set
            {
                if (mFilterMode == value)
                {
                    return;
                }
                mFilterMode = value;
                if (value != FilterMode.Automatic)
                {
                    mFilterValues.Clear();
                }
                Rebuild();
            }
        }

        // 1 while the filter row is shown as the first grid row.
        private int FilterOffset
        {
            get { return mShownOffset; }
        }

        // Number of visible rows (group headers included, filter row not).
        public new int RowCount
        {
            get { return mDisplay.Count; }
        }

        // Index of the current row among the visible rows, or -1.
        public int Row
        {
            get
            {
                int i = CurrentCellAddress.Y - FilterOffset;
                return (i >= 0 && i < mDisplay.Count) ? i : -1;
            }
            set { MoveTo(value); }
        }

        public new GridEXRow CurrentRow
        {
            get
            {
                int y = CurrentCellAddress.Y;
                if (y < 0)
                {
                    return null;
                }
                if (y < FilterOffset)
                {
                    return mFilterRow;
                }
                return y - FilterOffset < mDisplay.Count ? mDisplay[y - FilterOffset] : null;
            }
        }

        public GridEXSelectedItemCollection SelectedItems
        {
            get
            {
                List<int> idx = new List<int>();
                foreach (DataGridViewRow r in SelectedRows)
                {
                    if (r.Index >= FilterOffset && r.Index - FilterOffset < mDisplay.Count)
                    {
                        idx.Add(r.Index - FilterOffset);
                    }
                }
                idx.Sort();
                return new GridEXSelectedItemCollection(idx.ConvertAll(i => mDisplay[i]));
            }
        }

        // Creates RootTable with one column per field of the bound table; drops sort keys, groups and filter.
        public void RetrieveStructure()
        {
            DataSource = mTable;
            mFilterValues.Clear();
            if (mTable == null)
            {
                return;
            }
            GridEXTable t = new GridEXTable(this);
            foreach (DataColumn dc in mTable.Columns)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.SortMode = DataGridViewColumnSortMode.Programmatic;
                c.ValueType = typeof(string);
                Columns.Add(c);
                t.Columns.Add(new GridEXColumn(t, dc.ColumnName, dc.DataType));
            }
            mRoot = t;
            ApplyColumns();
            Rebuild();
        }

        // Shows each column in the grid column (slot) of its Position.
        internal void ApplyColumns()
        {
            if (mRoot == null)
            {
                return;
            }
            foreach (GridEXColumn c in mRoot.Columns)
            {
                ApplyColumn(c);
            }
            SetSortGlyphs();
            Invalidate();
        }

        internal void ApplyColumn(GridEXColumn c)
        {
            int i = c.Position;
            if (mRoot == null || i < 0 || i >= ColumnCount)
            {
                return;
            }
            mApplying = true;
            DataGridViewColumn slot = Columns[i];
            slot.Tag = c;
            slot.Name = c.Key;
            slot.HeaderText = c.Caption;
            slot.Width = c.Width;
            slot.Visible = c.Visible;
            mApplying = false;
            InvalidateColumn(i);
        }

        private void SetSortGlyphs()
        {
            foreach (DataGridViewColumn c in Columns)
            {
                System.Windows.Forms.SortOrder glyph = System.Windows.Forms.SortOrder.None;
                foreach (GridEXSortKey k in mRoot.SortKeys)
                {
                    if (k.Column == c.Tag)
                    {
                        glyph = k.SortOrder == Janus.Windows.GridEX.SortOrder.Ascending ? System.Windows.Forms.SortOrder.Ascending : System.Windows.Forms.SortOrder.Descending;
                    }
                }
                c.HeaderCell.SortGlyphDirection = glyph;
            }
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            GridEXColumn c = e.Column.Tag as GridEXColumn;
            if (!mApplying && c != null)
            {
                c.SetWidth(e.Column.Width);
            }
            base.OnColumnWidthChanged(e);
        }

        // Re-reads the rows of the bound table, keeping columns, sort keys, groups and filter.
        public void Refetch()
        {
            mRecords.Clear();
            Rebuild();
        }

        public void SuspendBinding()
        {
            mBindSuspend++;
        }

        public void ResumeBinding()
        {
            if (mBindSuspend > 0 && --mBindSuspend == 0 && mDirty)
            {
                Rebuild();
            }
        }

        public override void Refresh()
        {
            foreach (GridEXRow r in mDisplay)
            {
                r.mFormatted = false;
            }
            base.Refresh();
        }

        public bool MoveFirst()
        {
            return MoveTo(0);
        }

        public void ExpandGroups()
        {
            foreach (GridEXRow r in mTree)
            {
                r.Expanded = true;
            }
            RefreshDisplay();
        }

        // The visible rows in display order.
        public GridEXRow[] GetRows()
        {
            return mDisplay.ToArray();
        }

        // The data rows that pass the filter, in display order (collapsed groups included).
        public DataRow[] GetDataRows()
        {
            List<DataRow> l = new List<DataRow>();
            foreach (GridEXRow r in mTree)
            {
                if (r.RowType == RowType.Record)
                {
                    l.Add(r.DataRow);
                }
            }
            return l.ToArray();
        }

        internal GridEXRow[] ChildRecords(GridEXRow header)
        {
            List<GridEXRow> l = new List<GridEXRow>();
            for (int i = mTree.IndexOf(header) + 1; i > 0 && i < mTree.Count && mTree[i].mLevel > header.mLevel; i++)
            {
                if (mTree[i].RowType == RowType.Record)
                {
                    l.Add(mTree[i]);
                }
            }
            return l.ToArray();
        }

        // Raises FormattingRow again for the row and redraws it.
        public void RefreshRow(GridEXRow row)
        {
            row.mFormatted = false;
            if (row.mIndex >= 0)
            {
                InvalidateRow(row.mIndex + FilterOffset);
            }
        }

        // Makes the first matching record from startRow on (direction 1 or -1) current, expanding its groups.
        public bool Find(GridEXFilterCondition condition, int startRow, int direction)
        {
            int i = (startRow >= 0 && startRow < mDisplay.Count) ? mTree.IndexOf(mDisplay[startRow]) + direction : (direction < 0 ? mTree.Count - 1 : 0);
            for (; i >= 0 && i < mTree.Count; i += direction)
            {
                GridEXRow r = mTree[i];
                if (r.RowType == RowType.Record && condition.Evaluate(r.DataRow))
                {
                    for (GridEXRow p = r.mParent; p != null; p = p.mParent)
                    {
                        p.Expanded = true;
                    }
                    RefreshDisplay();
                    return MoveTo(r.mIndex);
                }
            }
            return false;
        }

        // Deletes the selected records, asking DeletingRecords once and DeletingRecord per record.
        public void Delete()
        {
            List<GridEXRow> rows = new List<GridEXRow>();
            foreach (GridEXSelectedItem item in SelectedItems)
            {
                if (item.RowType == RowType.Record)
                {
                    rows.Add(item.GetRow());
                }
            }
            if (rows.Count == 0)
            {
                return;
            }
            CancelEventArgs e = new CancelEventArgs();
            DeletingRecords?.Invoke(this, e);
            if (!e.Cancel)
            {
                DeleteRows(rows, true);
            }
        }

        internal void DeleteRows(List<GridEXRow> rows, bool ask)
        {
            foreach (GridEXRow r in rows)
            {
                if (ask)
                {
                    RowActionCancelEventArgs e = new RowActionCancelEventArgs(r);
                    DeletingRecord?.Invoke(this, e);
                    if (e.Cancel)
                    {
                        break;
                    }
                }
                if (r.DataRow.RowState != DataRowState.Deleted && r.DataRow.RowState != DataRowState.Detached)
                {
                    r.DataRow.Delete();
                }
            }
            RecordsDeleted?.Invoke(this, EventArgs.Empty);
            if (ask)
            {
                Rebuild();
            }
            else
            {
                PostRebuild();
            }
        }

        internal bool IsRowSelected(GridEXRow row)
        {
            if (row.RowType == RowType.FilterRow)
            {
                return FilterOffset == 1 && CurrentCellAddress.Y == 0;
            }
            return row.mIndex >= 0 && (Rows.GetRowState(row.mIndex + FilterOffset) & DataGridViewElementStates.Selected) != 0;
        }

        internal void SelectRow(GridEXRow row, bool value)
        {
            if (row.mIndex >= 0 && row.RowType != RowType.FilterRow)
            {
                Rows[row.mIndex + FilterOffset].Selected = value;
            }
        }

        internal GridEXFilterCondition FilterRowCondition()
        {
            if (mFilterMode != FilterMode.Automatic || mRoot == null)
            {
                return null;
            }
            GridEXFilterCondition c = null;
            foreach (KeyValuePair<string, string> kv in mFilterValues)
            {
                GridEXColumn col = mRoot.Columns.Find(kv.Key);
                if (col != null && kv.Value != "")
                {
                    if (c == null)
                    {
                        c = new GridEXFilterCondition();
                    }
                    c.AddCondition(LogicalOperator.And, new GridEXFilterCondition(col, ConditionOperator.Contains, kv.Value));
                }
            }
            return c;
        }

        internal void ClearFilterRow()
        {
            mFilterValues.Clear();
        }

        internal void OnFilterChanged()
        {
            Rebuild();
            FilterApplied?.Invoke(this, EventArgs.Empty);
        }

        private bool MoveTo(int index)
        {
            if (index < 0 || index >= mDisplay.Count || ColumnCount == 0)
            {
                return false;
            }
            int col = CurrentColumn();
            if (col < 0)
            {
                return false;
            }
            CurrentCell = this[col, index + FilterOffset];
            ClearSelection();
            Rows[index + FilterOffset].Selected = true;
            return true;
        }

        // The current column, else the first visible one.
        private int CurrentColumn()
        {
            int col = CurrentCellAddress.X;
            if (col >= 0 && Columns[col].Visible)
            {
                return col;
            }
            foreach (DataGridViewColumn c in Columns)
            {
                if (c.Visible)
                {
                    return c.Index;
                }
            }
            return -1;
        }

        private GridEXRow DisplayRow(int rowIndex)
        {
            if (rowIndex < FilterOffset)
            {
                return rowIndex < 0 ? null : mFilterRow;
            }
            rowIndex -= FilterOffset;
            return rowIndex < mDisplay.Count ? mDisplay[rowIndex] : null;
        }

        private void PostRebuild()
        {
            if (!IsHandleCreated)
            {
                Rebuild();
            }
            else if (!mRebuildPosted)
            {
                mRebuildPosted = true;
                BeginInvoke(new MethodInvoker(Rebuild));
            }
        }

        // Filters and sorts the records and builds the group tree, then the visible rows.
        internal void Rebuild()
        {
            mRebuildPosted = false;
            if (mBindSuspend > 0)
            {
                mDirty = true;
                return;
            }
            mDirty = false;
            mTree.Clear();
            if (mRoot == null || mTable == null)
            {
                RefreshDisplay();
                return;
            }
            GridEXFilterCondition f1 = mRoot.FilterApplied;
            GridEXFilterCondition f2 = FilterRowCondition();
            List<GridEXRow> recs = new List<GridEXRow>();
            foreach (DataRow dr in mTable.Rows)
            {
                if (dr.RowState == DataRowState.Deleted || dr.RowState == DataRowState.Detached)
                {
                    continue;
                }
                if ((f1 == null || f1.Evaluate(dr)) && (f2 == null || f2.Evaluate(dr)))
                {
                    GridEXRow r;
                    if (!mRecords.TryGetValue(dr, out r))
                    {
                        r = new GridEXRow(this, RowType.Record, dr);
                        mRecords.Add(dr, r);
                    }
                    recs.Add(r);
                }
            }
            List<KeyValuePair<GridEXColumn, SortOrder>> keys = new List<KeyValuePair<GridEXColumn, SortOrder>>();
            foreach (GridEXGroup g in mRoot.Groups)
            {
                keys.Add(new KeyValuePair<GridEXColumn, SortOrder>(g.Column, g.SortOrder));
            }
            foreach (GridEXSortKey k in mRoot.SortKeys)
            {
                keys.Add(new KeyValuePair<GridEXColumn, SortOrder>(k.Column, k.SortOrder));
            }
            if (keys.Count > 0)
            {
                // The key values are read once per record, then an index array is sorted (stable by index).
                DataColumn[] cols = keys.ConvertAll(k => mTable.Columns[k.Key.Key]).ToArray();
                object[][] vals = new object[recs.Count][];
                int[] idx = new int[recs.Count];
                for (int i = 0; i < recs.Count; i++)
                {
                    idx[i] = i;
                    vals[i] = new object[cols.Length];
                    for (int j = 0; j < cols.Length; j++)
                    {
                        vals[i][j] = recs[i].DataRow[cols[j]];
                    }
                }
                Array.Sort(idx, (a, b) =>
                {
                    for (int j = 0; j < cols.Length; j++)
                    {
                        int c = CompareValues(vals[a][j], vals[b][j]);
                        if (c != 0)
                        {
                            return keys[j].Value == Janus.Windows.GridEX.SortOrder.Descending ? -c : c;
                        }
                    }
                    return a - b;
                });
                List<GridEXRow> sorted = new List<GridEXRow>(recs.Count);
                foreach (int i in idx)
                {
                    sorted.Add(recs[i]);
                }
                recs = sorted;
            }
            SetSortGlyphs();
            BuildLevel(recs, 0, recs.Count, 0, null, "");
            RefreshDisplay();
        }

        private static int CompareValues(object a, object b)
        {
            bool na = a == null || a == DBNull.Value;
            bool nb = b == null || b == DBNull.Value;
            if (na || nb)
            {
                return na == nb ? 0 : (na ? -1 : 1);
            }
            if (a is string)
            {
                return string.Compare((string)a, Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
            }
            IComparable ca = a as IComparable;
            if (ca != null && a.GetType() == b.GetType())
            {
                return ca.CompareTo(b);
            }
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }

        private void BuildLevel(List<GridEXRow> recs, int start, int end, int level, GridEXRow parent, string path)
        {
            if (level == mRoot.Groups.Count)
            {
                for (int i = start; i < end; i++)
                {
                    GridEXRow r = recs[i];
                    r.mParent = parent;
                    r.mLevel = level;
                    mTree.Add(r);
                }
                if (parent != null)
                {
                    parent.mChildren = end - start;
                }
                return;
            }
            GridEXColumn col = mRoot.Groups[level].Column;
            int j;
            for (int i = start; i < end; i = j)
            {
                object v = recs[i].DataRow[col.Key];
                string text = col.FormatValue(v);
                for (j = i + 1; j < end && col.FormatValue(recs[j].DataRow[col.Key]) == text; j++)
                {
                }
                string key = path + "\u0001" + text;
                GridEXRow h;
                if (!mHeaders.TryGetValue(key, out h))
                {
                    h = new GridEXRow(this, RowType.GroupHeader, null);
                    h.Expanded = GroupMode == GroupMode.Expanded;
                    mHeaders.Add(key, h);
                }
                h.mParent = parent;
                h.mLevel = level;
                h.mGroupColumn = col;
                h.mGroupValue = v;
                h.mBaseCaption = col.Caption + ": " + text;
                h.mChildren = 0;
                mTree.Add(h);
                if (parent != null)
                {
                    parent.mChildren++;
                }
                BuildLevel(recs, i, j, level + 1, h, key);
            }
        }

        // Recomputes the visible rows from the tree (expanded state), keeping current row and selection.
        private void RefreshDisplay()
        {
            GridEXRow current = CurrentRow;
            List<GridEXRow> sel = new List<GridEXRow>();
            foreach (GridEXSelectedItem item in SelectedItems)
            {
                sel.Add(item.GetRow());
            }
            foreach (GridEXRow r in mDisplay)
            {
                r.mIndex = -1;
            }
            mDisplay.Clear();
            if (mShownOffset != (mFilterMode == FilterMode.Automatic ? 1 : 0))
            {
                mShownOffset = 1 - mShownOffset;
                Rows.Clear();
            }
            foreach (GridEXRow r in mTree)
            {
                if (r.mParent == null || (r.mParent.mIndex >= 0 && r.mParent.Expanded))
                {
                    r.mIndex = mDisplay.Count;
                    r.mFormatted = false;
                    mDisplay.Add(r);
                }
                else
                {
                    r.mIndex = -1;
                }
            }
            if (ColumnCount == 0)
            {
                return;
            }
            int n = mDisplay.Count + FilterOffset;
            if (base.RowCount != n)
            {
                if (n < base.RowCount)
                {
                    Rows.Clear();
                }
                base.RowCount = n;
            }
            if (current != null && (current.mIndex >= 0 || current == mFilterRow && FilterOffset == 1))
            {
                int col = CurrentColumn();
                if (col >= 0)
                {
                    CurrentCell = this[col, current == mFilterRow ? 0 : current.mIndex + FilterOffset];
                }
            }
            else if (CurrentCell != null)
            {
                CurrentCell = null;
            }
            ClearSelection();
            foreach (GridEXRow r in sel)
            {
                if (r.mIndex >= 0)
                {
                    Rows[r.mIndex + FilterOffset].Selected = true;
                }
            }
            Invalidate();
        }

        private void Toggle(GridEXRow header)
        {
            header.Expanded = !header.Expanded;
            RefreshDisplay();
        }

        private void EnsureFormatted(GridEXRow r)
        {
            if (r != null && !r.mFormatted && r.RowType != RowType.FilterRow)
            {
                r.mFormatted = true;
                r.GroupCaption = r.mBaseCaption;
                FormattingRow?.Invoke(this, new RowLoadEventArgs(r));
            }
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            GridEXRow r = DisplayRow(e.RowIndex);
            GridEXColumn col = Columns[e.ColumnIndex].Tag as GridEXColumn;
            if (r == null || col == null)
            {
                return;
            }
            if (r.RowType == RowType.FilterRow)
            {
                string s;
                e.Value = mFilterValues.TryGetValue(col.Key, out s) ? s : "";
            }
            else if (r.RowType == RowType.Record && col.ColumnType != ColumnType.Image)
            {
                e.Value = col.FormatValue(r.GetValue(col));
            }
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            GridEXColumn col = Columns[e.ColumnIndex].Tag as GridEXColumn;
            if (e.RowIndex < FilterOffset && col != null)
            {
                mFilterValues[col.Key] = Convert.ToString(e.Value) ?? "";
                BeginInvoke(new MethodInvoker(() => { if (mRoot != null) OnFilterChanged(); }));
            }
            base.OnCellValuePushed(e);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            // Only the filter row is editable.
            e.Cancel = e.RowIndex >= FilterOffset;
            base.OnCellBeginEdit(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.RowIndex < FilterOffset)
            {
                e.CellStyle.BackColor = SystemColors.Info;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            GridEXRow r = DisplayRow(e.RowIndex);
            EnsureFormatted(r);
            if (r != null && r.RowType == RowType.GroupHeader)
            {
                bool sel = (e.State & DataGridViewElementStates.Selected) != 0;
                Rectangle b = e.RowBounds;
                Graphics g = e.Graphics;
                using (Brush bg = new SolidBrush(sel ? DefaultCellStyle.SelectionBackColor : SystemColors.Control))
                {
                    g.FillRectangle(bg, b);
                }
                Rectangle box = new Rectangle(b.X + r.mLevel * 16 + 4, b.Y + (b.Height - 9) / 2, 8, 8);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.X + 6, box.Y + 4);
                if (!r.Expanded)
                {
                    g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Y + 6);
                }
                Rectangle tr = new Rectangle(box.Right + 6, b.Y, Math.Max(0, b.Right - box.Right - 6), b.Height);
                using (Font f = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, r.GroupCaption, f, tr, sel ? DefaultCellStyle.SelectionForeColor : SystemColors.ControlText,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
                g.DrawLine(SystemPens.ControlDark, b.Left, b.Bottom - 1, b.Right, b.Bottom - 1);
                e.Handled = true;
                return;
            }
            base.OnRowPrePaint(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            GridEXRow r = e.RowIndex >= 0 ? DisplayRow(e.RowIndex) : null;
            GridEXColumn col = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex].Tag as GridEXColumn : null;
            if (r != null && col != null && r.RowType == RowType.Record && col.ColumnType == ColumnType.Image)
            {
                EnsureFormatted(r);
                e.PaintBackground(e.CellBounds, true);
                int i = r.Cells[col.Key].ImageIndex;
                if (ImageList != null && i >= 0 && i < ImageList.Images.Count)
                {
                    Size s = ImageList.ImageSize;
                    Rectangle cb = e.CellBounds;
                    e.Graphics.DrawImage(ImageList.Images[i], cb.X + (cb.Width - s.Width) / 2, cb.Y + (cb.Height - s.Height) / 2, s.Width, s.Height);
                }
                e.Handled = true;
                return;
            }
            base.OnCellPainting(e);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            GridEXColumn col = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex].Tag as GridEXColumn : null;
            if (col == null || e.Button != MouseButtons.Left || mRoot == null)
            {
                return;
            }
            SortOrder order = Janus.Windows.GridEX.SortOrder.Ascending;
            foreach (GridEXSortKey k in mRoot.SortKeys)
            {
                if (k.Column == col && k.SortOrder == Janus.Windows.GridEX.SortOrder.Ascending)
                {
                    order = Janus.Windows.GridEX.SortOrder.Descending;
                }
            }
            SuspendBinding();
            if ((ModifierKeys & Keys.Control) == 0)
            {
                mRoot.SortKeys.Clear();
            }
            mRoot.SortKeys.Add(new GridEXSortKey(col, order));
            ResumeBinding();
            SortKeysChanged?.Invoke(this, EventArgs.Empty);
        }

        private bool OnGlyph(GridEXRow r, int x)
        {
            int gx = r.mLevel * 16 + 4 - HorizontalScrollingOffset;
            return x >= gx - 3 && x <= gx + 12;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTestInfo hit = HitTest(e.X, e.Y);
            GridEXRow r = hit.Type == DataGridViewHitTestType.Cell ? DisplayRow(hit.RowIndex) : null;
            mDownOnGlyph = r != null && r.RowType == RowType.GroupHeader && e.Button == MouseButtons.Left && OnGlyph(r, e.X);
            mDragBox = Rectangle.Empty;
            if (r != null && r.RowType != RowType.FilterRow)
            {
                Size d = SystemInformation.DragSize;
                mDragBox = new Rectangle(e.X - d.Width / 2, e.Y - d.Height / 2, d.Width, d.Height);
                // Pressing on a row of a multiple selection keeps the selection for dragging it, or for the context menu.
                if (ModifierKeys == Keys.None && !mDownOnGlyph && r.Selected && SelectedRows.Count > 1)
                {
                    mPendingDown = e.Button == MouseButtons.Right ? null : e;
                    Focus();
                    return;
                }
                if (e.Button == MouseButtons.Right && !r.Selected)
                {
                    MoveTo(r.mIndex);
                }
            }
            base.OnMouseDown(e);
            if (mDownOnGlyph)
            {
                Toggle(r);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!mDragBox.IsEmpty && e.Button != MouseButtons.None && !mDragBox.Contains(e.Location))
            {
                mDragBox = Rectangle.Empty;
                mPendingDown = null;
                RowDrag?.Invoke(this, new RowDragEventArgs(e.Button));
                return;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mDragBox = Rectangle.Empty;
            if (mPendingDown != null)
            {
                base.OnMouseDown(mPendingDown);
                mPendingDown = null;
            }
            base.OnMouseUp(e);
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            GridEXRow r = e.RowIndex >= 0 ? DisplayRow(e.RowIndex) : null;
            if (r == null)
            {
                return;
            }
            if (r.RowType == RowType.GroupHeader)
            {
                if (!mDownOnGlyph)
                {
                    Toggle(r);
                }
            }
            else if (r.RowType == RowType.Record)
            {
                RowDoubleClick?.Invoke(this, new RowActionEventArgs(r));
            }
        }

        // Enter on a record acts as a double-click; on a group header it expands or collapses the group.
        private bool ProcessEnter(Keys keyData)
        {
            GridEXRow r = CurrentRow;
            if (keyData != Keys.Enter || IsCurrentCellInEditMode || r == null || r.RowType == RowType.FilterRow)
            {
                return false;
            }
            if (r.RowType == RowType.GroupHeader)
            {
                Toggle(r);
            }
            else
            {
                RowDoubleClick?.Invoke(this, new RowActionEventArgs(r));
            }
            return true;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return ProcessEnter(keyData) || base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            return ProcessEnter(e.KeyData) || base.ProcessDataGridViewKey(e);
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
    }
}
