// Stand-in for the KS grid row reader (outside code that can't be had): the data rows of the grid's selection.
using System.Collections.Generic;
using System.Data;
using Janus.Windows.GridEX;

namespace KS.GridMain
{
    public class clsGridRowEnumerator
    {
        public enum GridReaderModes { Selected, SelectedItems, ReadSelection }

        private readonly List<DataRow> mRows = new List<DataRow>();
        private int mPos;

        // Takes the selected records in grid order; a selected group header stands for all its records.
        public void InitRead(KSGridMain grid, GridReaderModes mode)
        {
            mRows.Clear();
            mPos = 0;
            HashSet<DataRow> seen = new HashSet<DataRow>();
            foreach (GridEXSelectedItem item in grid.GRD.SelectedItems)
            {
                GridEXRow r = item.GetRow();
                GridEXRow[] recs = r.RowType == RowType.GroupHeader ? r.GetChildRecords() : new GridEXRow[] { r };
                foreach (GridEXRow rec in recs)
                {
                    if (rec.RowType == RowType.Record && rec.DataRow.RowState != DataRowState.Deleted
                        && rec.DataRow.RowState != DataRowState.Detached && seen.Add(rec.DataRow))
                    {
                        mRows.Add(rec.DataRow);
                    }
                }
            }
        }

        public bool EOF
        {
            get { return mPos >= mRows.Count; }
        }

        public DataRow Read()
        {
            return mRows[mPos++];
        }
    }
}
