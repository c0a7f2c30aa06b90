// Stand-in for the Janus GridEX grid (outside code that can't be had): table, columns, sort keys, groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public class GridEXTable
    {
        internal GridEX mGrid;
        private GridEXFilterCondition mFilter;

        internal GridEXTable(GridEX grid)
        {
            mGrid = grid;
            Columns = new GridEXColumnCollection();
            SortKeys = new GridEXSortKeyCollection(this);
            Groups = new GridEXGroupCollection(this);
        }

        public GridEXColumnCollection Columns { get; }
        public GridEXSortKeyCollection SortKeys { get; }
        public GridEXGroupCollection Groups { get; }

        // The condition last applied by ApplyFilter, or null.
        public GridEXFilterCondition FilterApplied
        {
            get { return mFilter; }
        }

        // The condition that filters the rows now: the applied one (unless empty) or the filter row's.
        public GridEXFilterCondition FilterCondition
        {
            get
            {
                if (mFilter != null && (mFilter.Column != null || mFilter.Conditions.Count > 0))
                {
                    return mFilter;
                }
                return mGrid.FilterRowCondition();
            }
        }

        public void ApplyFilter(GridEXFilterCondition condition)
        {
            mFilter = condition;
            mGrid.OnFilterChanged();
        }

        public void RemoveFilter()
        {
            mFilter = null;
            mGrid.ClearFilterRow();
            mGrid.OnFilterChanged();
        }

        internal void Changed()
        {
            mGrid.Rebuild();
        }
    }

    // Grid columns are display slots: slot i shows the column at Position i.
    public class GridEXColumn
    {
        private readonly GridEXTable mTable;
        private string mCaption;
        private int mWidth = 100;
        private bool mVisible = true;
        private bool mHasValueList;
        private string mFormat = "";

        internal GridEXColumn(GridEXTable table, string key, Type dataType)
        {
            mTable = table;
            Key = key;
            mCaption = key;
            DataType = dataType;
            ValueList = new GridEXValueListItemCollection();
        }

        public string Key { get; }
        public Type DataType { get; }

        // Index in RootTable.Columns (the field order of the data source).
        public int Index { get { return mTable.Columns.IndexOf(this); } }

        public string Caption
        {
            get { return mCaption; }
            set { mCaption = value ?? ""; mTable.mGrid.ApplyColumn(this); }
        }

        public int Width
        {
            get { return mWidth; }
            set { mWidth = Math.Max(value, 5); mTable.mGrid.ApplyColumn(this); }
        }

        internal void SetWidth(int width)
        {
            mWidth = width;
        }

        public bool Visible
        {
            get { return mVisible; }
            set { mVisible = value; mTable.mGrid.ApplyColumn(this); }
        }

        public int Position
        {
            get { return mTable.Columns.mOrder.IndexOf(this); }
            set
            {
                List<GridEXColumn> o = mTable.Columns.mOrder;
                o.Remove(this);
                o.Insert(Math.Max(0, Math.Min(value, o.Count)), this);
                mTable.mGrid.ApplyColumns();
            }
        }

        public ColumnType ColumnType { get; set; }

        public string FormatString
        {
            get { return mFormat; }
            set { mFormat = value ?? ""; mTable.mGrid.Invalidate(); }
        }

        public bool HasValueList
        {
            get { return mHasValueList; }
            set { mHasValueList = value; }
        }

        public GridEXValueListItemCollection ValueList { get; }

        public TextAlignment TextAlignment { get; set; }
        public TextAlignment HeaderAlignment { get; set; }
        public int LeftMargin { get; set; }
        public bool AllowSize { get; set; } = true;
        public EditType EditType { get; set; }
        public FilterEditType FilterEditType { get; set; }

        // The text shown for a cell value: value-list text, FormatString, or the value itself.
        internal string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return "";
            }
            if (mHasValueList)
            {
                foreach (GridEXValueListItem item in ValueList)
                {
                    if (object.Equals(item.Value, value) || Convert.ToString(item.Value) == Convert.ToString(value))
                    {
                        return item.Text;
                    }
                }
            }
            IFormattable f = value as IFormattable;
            if (f != null && mFormat != "")
            {
                return f.ToString(mFormat, null);
            }
            return Convert.ToString(value);
        }
    }

    public class GridEXColumnCollection : IEnumerable
    {
        private readonly List<GridEXColumn> mList = new List<GridEXColumn>();
        internal readonly List<GridEXColumn> mOrder = new List<GridEXColumn>();

        public int Count { get { return mList.Count; } }
        public GridEXColumn this[int index] { get { return mList[index]; } }

        public int IndexOf(GridEXColumn column)
        {
            return mList.IndexOf(column);
        }

        // An unknown key throws, as the callers' error handling expects.
        public GridEXColumn this[string key]
        {
            get
            {
                foreach (GridEXColumn c in mList)
                {
                    if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return c;
                    }
                }
                throw new ArgumentException("Column not found: " + key);
            }
        }

        internal void Add(GridEXColumn col)
        {
            mList.Add(col);
            mOrder.Add(col);
        }

        internal GridEXColumn Find(string key)
        {
            return mList.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    public class GridEXSortKey
    {
        public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridEXColumn Column { get; }
        public SortOrder SortOrder { get; }
    }

    public class GridEXSortKeyCollection : IEnumerable
    {
        private readonly List<GridEXSortKey> mList = new List<GridEXSortKey>();
        private readonly GridEXTable mTable;

        internal GridEXSortKeyCollection(GridEXTable table)
        {
            mTable = table;
        }

        public int Count { get { return mList.Count; } }
        public GridEXSortKey this[int index] { get { return mList[index]; } }

        public void Add(string columnKey, SortOrder sortOrder)
        {
            Add(new GridEXSortKey(mTable.Columns[columnKey], sortOrder));
        }

        public void Add(GridEXSortKey key)
        {
            mList.RemoveAll(k => k.Column == key.Column);
            mList.Add(key);
            mTable.Changed();
        }

        public void Clear()
        {
            mList.Clear();
            mTable.Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    public class GridEXGroup
    {
        public GridEXGroup(GridEXColumn column) : this(column, SortOrder.Ascending)
        {
        }

        public GridEXGroup(GridEXColumn column, SortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridEXColumn Column { get; }
        public SortOrder SortOrder { get; }
    }

    public class GridEXGroupCollection : IEnumerable
    {
        private readonly List<GridEXGroup> mList = new List<GridEXGroup>();
        private readonly GridEXTable mTable;

        internal GridEXGroupCollection(GridEXTable table)
        {
            mTable = table;
        }

        public int Count { get { return mList.Count; } }
        public GridEXGroup this[int index] { get { return mList[index]; } }

        public void Add(GridEXGroup group)
        {
            mList.Add(group);
            mTable.Changed();
        }

        public void Clear()
        {
            mList.Clear();
            mTable.Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    public class GridEXValueListItem
    {
        public GridEXValueListItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; }
        public string Text { get; }
    }

    public class GridEXValueListItemCollection : IEnumerable
    {
        private readonly List<GridEXValueListItem> mList = new List<GridEXValueListItem>();

        public int Count { get { return mList.Count; } }

        public void Add(object value, string text)
        {
            mList.Add(new GridEXValueListItem(value, text));
        }

        public void Clear()
        {
            mList.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }

    public class GridEXWatermarkImage
    {
        private readonly Control mOwner;
        private Image mImage;

        internal GridEXWatermarkImage(Control owner)
        {
            mOwner = owner;
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; mOwner.Invalidate(); }
        }

        public ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleCenter;
        public int Alpha { get; set; } = 255;
    }
}
