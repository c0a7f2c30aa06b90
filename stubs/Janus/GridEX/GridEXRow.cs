// Stand-in for the Janus GridEX grid (outside code that can't be had): rows, cells and the selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Janus.Windows.GridEX
{
    public class GridEXRow
    {
        internal readonly GridEX mGrid;
        internal GridEXRow mParent;
        internal int mIndex = -1;
        internal int mLevel;
        internal int mChildren;
        internal object mGroupValue;
        internal GridEXColumn mGroupColumn;
        internal string mBaseCaption = "";
        internal bool mFormatted;
        internal readonly Dictionary<string, int> mImages = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private GridEXCellCollection mCells;

        internal GridEXRow(GridEX grid, RowType rowType, DataRow row)
        {
            mGrid = grid;
            RowType = rowType;
            DataRow = row;
        }

        public RowType RowType { get; }
        public DataRow DataRow { get; }
        public string GroupCaption { get; set; } = "";
        public bool Expanded { get; set; }

        // Number of direct child rows of a group header (sub groups or records).
        public int Children { get { return mChildren; } }

        public bool IsVisible
        {
            get { return RowType == RowType.FilterRow ? mGrid.FilterMode == FilterMode.Automatic : mIndex >= 0; }
        }

        public bool Selected
        {
            get { return mGrid.IsRowSelected(this); }
            set { mGrid.SelectRow(this, value); }
        }

        public GridEXCellCollection Cells
        {
            get
            {
                if (mCells == null)
                {
                    mCells = new GridEXCellCollection(this);
                }
                return mCells;
            }
        }

        // The records under a group header, in display order (collapsed ones included).
        public GridEXRow[] GetChildRecords()
        {
            return mGrid.ChildRecords(this);
        }

        public void Delete()
        {
            if (RowType == RowType.Record)
            {
                mGrid.DeleteRows(new List<GridEXRow> { this }, false);
            }
        }

        internal object GetValue(GridEXColumn col)
        {
            if (RowType == RowType.GroupHeader)
            {
                return col == mGroupColumn ? mGroupValue : null;
            }
            if (DataRow == null || DataRow.RowState == DataRowState.Detached)
            {
                return null;
            }
            if (DataRow.RowState == DataRowState.Deleted)
            {
                return DataRow[col.Key, DataRowVersion.Original];
            }
            return DataRow[col.Key];
        }
    }

    public class GridEXCell
    {
        private readonly GridEXRow mRow;

        internal GridEXCell(GridEXRow row, GridEXColumn column)
        {
            mRow = row;
            Column = column;
        }

        public GridEXColumn Column { get; }

        public object Value
        {
            get { return mRow.GetValue(Column); }
        }

        public int ImageIndex
        {
            get
            {
                int i;
                return mRow.mImages.TryGetValue(Column.Key, out i) ? i : -1;
            }
            set { mRow.mImages[Column.Key] = value; }
        }
    }

    public class GridEXCellCollection
    {
        private readonly GridEXRow mRow;

        internal GridEXCellCollection(GridEXRow row)
        {
            mRow = row;
        }

        private GridEXColumnCollection Columns
        {
            get { return mRow.mGrid.RootTable?.Columns; }
        }

        public int Count
        {
            get { return (mRow.RowType == RowType.FilterRow || Columns == null) ? 0 : Columns.Count; }
        }

        public GridEXCell this[string key]
        {
            get { return new GridEXCell(mRow, Columns[key]); }
        }

        public GridEXCell this[int index]
        {
            get { return new GridEXCell(mRow, Columns[index]); }
        }
    }

    public class GridEXSelectedItem
    {
        private readonly GridEXRow mRow;

        internal GridEXSelectedItem(GridEXRow row)
        {
            mRow = row;
        }

        public RowType RowType { get { return mRow.RowType; } }

        public GridEXRow GetRow()
        {
            return mRow;
        }
    }

    public class GridEXSelectedItemCollection : IEnumerable
    {
        private readonly List<GridEXSelectedItem> mList = new List<GridEXSelectedItem>();

        internal GridEXSelectedItemCollection(IEnumerable<GridEXRow> rows)
        {
            foreach (GridEXRow r in rows)
            {
                mList.Add(new GridEXSelectedItem(r));
            }
        }

        public int Count { get { return mList.Count; } }
        public GridEXSelectedItem this[int index] { get { return mList[index]; } }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }
}
