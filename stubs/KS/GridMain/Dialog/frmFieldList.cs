// Stand-in for the KS grid field-list dialog (outside code that can't be had): shows, hides and orders the columns.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace KS.GridMain.Dialog
{
    public class frmFieldList : Form
    {
        private readonly CheckedListBox lstFields = new CheckedListBox();
        private readonly List<GridEXColumn> mColumns = new List<GridEXColumn>();

        public frmFieldList(GridEXTable table)
        {
            foreach (GridEXColumn c in table.Columns)
            {
                mColumns.Add(c);
            }
            mColumns.Sort((a, b) => a.Position.CompareTo(b.Position));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 360);
            lstFields.SetBounds(10, 10, 210, 340);
            lstFields.CheckOnClick = true;
            lstFields.IntegralHeight = false;
            foreach (GridEXColumn c in mColumns)
            {
                lstFields.Items.Add(c.Caption == "" ? c.Key : c.Caption, c.Visible);
            }
            Button cmdUp = AddButton("Up", 10, (s, e) => MoveItem(-1));
            Button cmdDown = AddButton("Down", 40, (s, e) => MoveItem(1));
            Button cmdOK = AddButton("OK", 290, cmdOK_Click);
            Button cmdCancel = AddButton("Cancel", 320, null);
            cmdCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            Controls.Add(lstFields);
        }

        private Button AddButton(string text, int top, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.SetBounds(230, top, 80, 25);
            if (click != null)
            {
                b.Click += click;
            }
            Controls.Add(b);
            return b;
        }

        private void MoveItem(int step)
        {
            int i = lstFields.SelectedIndex;
            int j = i + step;
            if (i < 0 || j < 0 || j >= mColumns.Count)
            {
                return;
            }
            GridEXColumn c = mColumns[i];
            bool chk = lstFields.GetItemChecked(i);
            object item = lstFields.Items[i];
            mColumns.RemoveAt(i);
            mColumns.Insert(j, c);
            lstFields.Items.RemoveAt(i);
            lstFields.Items.Insert(j, item);
            lstFields.SetItemChecked(j, chk);
            lstFields.SelectedIndex = j;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < mColumns.Count; i++)
            {
                mColumns[i].Visible = lstFields.GetItemChecked(i);
                mColumns[i].Position = i;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
