/*
 * A modal dialog that collects conditions over a grid's columns, joins them with And, and applies
 * them as the grid's filter. InitDialog must run first: it fills mFields from the grid's non-image
 * columns, sorted by shown text, and cboField's items follow the same order, which AddCondition
 * and the list selection rely on. The conditions live in mAtoms, and each change to them goes
 * through FillList, which rebuilds the list view and calls EnableControls to update the button
 * states. Relation names select grid operators through the parallel arrays mRelations and
 * mOperators. Save and Load write and read tab-separated lines of field key, relation name and
 * value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace VALSANO.DBQuery
{
    /// <summary>
    /// Extended query screen: a list of conditions (field, relation, value), all of which a row must meet.
    /// The conditions stay in the dialog between uses and can be saved to and loaded from query files.
    /// </summary>
    public class frmSelectExtended : Form
    {
        public enum DBTypes
        {
            MSAccess
        }

        // Relation names as stored in QryAtom.Relation and in query files; the shown text is Resources.relation_<name>.
        private static readonly string[] mRelations = { "Equal", "NotEqual", "GreaterThan", "LessThan", "GreaterOrEqual", "LessOrEqual",
            "Contains", "NotContains", "Empty", "NotEmpty", "StartsWith", "NotStartsWith", "EndsWith", "NotEndsWith" };
        /// <summary>
        /// Parallel to mRelations: entry i is the operator for relation name i, so both arrays must
        /// keep the same order and length, 14 entries each.
        /// </summary>
        private static readonly ConditionOperator[] mOperators = { ConditionOperator.Equal, ConditionOperator.NotEqual,
            ConditionOperator.GreaterThan, ConditionOperator.LessThan, ConditionOperator.GreaterThanOrEqualTo, ConditionOperator.LessThanOrEqualTo,
            ConditionOperator.Contains, ConditionOperator.NotContains, ConditionOperator.IsEmpty, ConditionOperator.NotIsEmpty,
            ConditionOperator.BeginsWith, ConditionOperator.NotBeginsWith, ConditionOperator.EndsWith, ConditionOperator.NotEndsWith };

        /// <summary>
        /// Set to true only by the OK button.
        /// </summary>
        public bool bOK = false;
        /// <summary>
        /// Starting folder for the Load and Save file dialogs.
        /// </summary>
        public string QueryFilesDefaultDir = "";

        /// <summary>
        /// FillList rebuilds the list view from this in the same order, so a list row index is also
        /// an mAtoms index.
        /// </summary>
        private readonly QryAtomList mAtoms = new QryAtomList();
        /// <summary>
        /// Kept in the same order as cboField's items, so cboField.SelectedIndex indexes this list.
        /// </summary>
        private readonly List<GridEXColumn> mFields = new List<GridEXColumn>();
        private ComboBox cboField;
        private ComboBox cboRelation;
        private ComboBox cboValue;
        private ListView lvwConditions;
        private Button cmdAdd;
        private Button cmdRemove;
        private Button cmdClear;
        private Button cmdLoad;
        private Button cmdSave;
        private Button cmdOK;
        private Button cmdCancel;

        public frmSelectExtended()
        {
            InitializeComponent();
            // Items are added in mRelations order, so cboRelation.SelectedIndex indexes
            // mRelations.
            foreach (string r in mRelations)
            {
                cboRelation.Items.Add(RelationText(r));
            }
            cboRelation.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            cboField = new ComboBox();
            cboRelation = new ComboBox();
            cboValue = new ComboBox();
            lvwConditions = new ListView();
            cmdAdd = new Button();
            cmdRemove = new Button();
            cmdClear = new Button();
            cmdLoad = new Button();
            cmdSave = new Button();
            cmdOK = new Button();
            cmdCancel = new Button();
            SuspendLayout();

            AddLabel("Field:", 12);
            AddLabel("Relation:", 190);
            AddLabel("Value:", 348);
            cboField.DropDownStyle = ComboBoxStyle.DropDownList;
            cboField.SetBounds(12, 30, 170, 21);
            cboField.SelectedIndexChanged += cboField_SelectedIndexChanged;
            cboRelation.DropDownStyle = ComboBoxStyle.DropDownList;
            cboRelation.SetBounds(190, 30, 150, 21);
            cboRelation.SelectedIndexChanged += (s, e) => EnableControls();
            cboValue.SetBounds(348, 30, 178, 21);
            cboValue.TextChanged += (s, e) => EnableControls();
            SetButton(cmdAdd, "&Add", 30, cmdAdd_Click);

            lvwConditions.SetBounds(12, 62, 514, 222);
            lvwConditions.View = View.Details;
            lvwConditions.FullRowSelect = true;
            lvwConditions.HideSelection = false;
            lvwConditions.Columns.Add("Field", 170);
            lvwConditions.Columns.Add("Relation", 150);
            lvwConditions.Columns.Add("Value", 170);
            lvwConditions.SelectedIndexChanged += lvwConditions_SelectedIndexChanged;
            SetButton(cmdRemove, "&Remove", 62, cmdRemove_Click);
            SetButton(cmdClear, "C&lear", 92, (s, e) => { mAtoms.Clear(); FillList(); });
            SetButton(cmdLoad, "L&oad...", 140, cmdLoad_Click);
            SetButton(cmdSave, "&Save...", 170, cmdSave_Click);
            SetButton(cmdOK, "OK", 296, (s, e) => { AddPendingCondition(); bOK = true; Close(); });
            SetButton(cmdCancel, "Cancel", 296, (s, e) => Close());
            cmdOK.Left = 428;
            cmdCancel.DialogResult = DialogResult.Cancel;

            Label lblInfo = new Label();
            lblInfo.Text = "A track is shown when it meets all conditions.";
            lblInfo.SetBounds(12, 300, 400, 17);
            Controls.AddRange(new Control[] { cboField, cboRelation, cboValue, cmdAdd, lvwConditions, cmdRemove, cmdClear, cmdLoad, cmdSave,
                cmdOK, cmdCancel, lblInfo });

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(632, 332);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Extended selection";
            ResumeLayout(false);
        }

        private void AddLabel(string text, int x)
        {
            Label l = new Label();
            l.Text = text;
            l.SetBounds(x, 12, 150, 17);
            Controls.Add(l);
        }

        private void SetButton(Button b, string text, int y, EventHandler click)
        {
            b.Text = text;
            b.SetBounds(534, y, 88, 23);
            b.Click += click;
        }

        /// <summary>
        /// Builds the field list from the grid's columns (image columns left out), sorted by caption.
        /// </summary>
        public void InitDialog(GridEX grid, DBTypes dbType)
        {
            // Clearing first lets InitDialog run again without listing fields twice.
            mFields.Clear();
            cboField.Items.Clear();
            if (grid.RootTable != null)
            {
                foreach (GridEXColumn c in grid.RootTable.Columns)
                {
                    if (c.ColumnType != ColumnType.Image)
                    {
                        mFields.Add(c);
                    }
                }
            }
            // Sorting mFields before cboField is filled keeps the two lists in step.
            mFields.Sort((a, b) => string.Compare(FieldText(a), FieldText(b), StringComparison.CurrentCultureIgnoreCase));
            foreach (GridEXColumn c in mFields)
            {
                cboField.Items.Add(FieldText(c));
            }
            if (cboField.Items.Count > 0)
            {
                cboField.SelectedIndex = 0;
            }
            EnableControls();
        }

        /// <summary>
        /// Applies the conditions, joined with And, to the grid as its filter; no condition shows all rows.
        /// </summary>
        public void ApplyFilter(GridEX grid)
        {
            GridEXFilterCondition filter = new GridEXFilterCondition();
            foreach (QryAtom a in mAtoms)
            {
                // A condition whose column is no longer in the grid, or whose relation name is not
                // in mRelations, is skipped instead of failing.
                GridEXColumn col = FindColumn(grid, a.Key);
                int r = Array.IndexOf(mRelations, a.Relation);
                if (col != null && r >= 0)
                {
                    // The relation's index r picks the matching operator from mOperators.
                    filter.AddCondition(LogicalOperator.And, new GridEXFilterCondition(col, mOperators[r], FilterValue(col, a.Value)));
                }
            }
            // Requires grid.RootTable to be set.
            grid.RootTable.ApplyFilter(filter);
        }

        private static GridEXColumn FindColumn(GridEX grid, string key)
        {
            if (grid.RootTable != null)
            {
                foreach (GridEXColumn c in grid.RootTable.Columns)
                {
                    // Keys are matched ignoring case here, while the list selection and Load match
                    // them exactly.
                    if (string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        // Yes/No of a boolean field are compared as the cell's True/False.
        private static string FilterValue(GridEXColumn col, string value)
        {
            if (col.DataType == typeof(bool))
            {
                // Any other text is passed on as typed.
                if (value == Properties.Resources.C_STR_True)
                {
                    return bool.TrueString;
                }
                if (value == Properties.Resources.C_STR_False)
                {
                    return bool.FalseString;
                }
            }
            return value;
        }

        private static string FieldText(GridEXColumn c)
        {
            // A column without a caption is shown by its key.
            return string.IsNullOrEmpty(c.Caption) ? c.Key : c.Caption;
        }

        private static string RelationText(string relation)
        {
            // A relation with no resource text is shown by its name.
            return Properties.Resources.ResourceManager.GetString("relation_" + relation, Properties.Resources.Culture) ?? relation;
        }

        private bool NeedsValue
        {
            // With no relation selected a value counts as needed; only Empty and NotEmpty need
            // none.
            get { return cboRelation.SelectedIndex < 0 || (mRelations[cboRelation.SelectedIndex] != "Empty" && mRelations[cboRelation.SelectedIndex] != "NotEmpty"); }
        }

        private bool CanAdd
        {
            // The value box must be non-empty only when the relation needs a value.
            get { return cboField.SelectedIndex >= 0 && cboRelation.SelectedIndex >= 0 && (!NeedsValue || cboValue.Text != ""); }
        }

        private void EnableControls()
        {
            // Every state is derived from the current selections and mAtoms, so this is called
            // after each change.
            cboValue.Enabled = NeedsValue;
            cmdAdd.Enabled = CanAdd;
            cmdRemove.Enabled = lvwConditions.SelectedIndices.Count > 0;
            cmdClear.Enabled = mAtoms.Count > 0;
            cmdSave.Enabled = mAtoms.Count > 0;
        }

        private void cboField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A boolean field offers Yes and No as its values.
            cboValue.Items.Clear();
            // Valid because mFields and cboField share one order.
            if (cboField.SelectedIndex >= 0 && mFields[cboField.SelectedIndex].DataType == typeof(bool))
            {
                cboValue.Items.Add(Properties.Resources.C_STR_True);
                cboValue.Items.Add(Properties.Resources.C_STR_False);
            }
            EnableControls();
        }

        private void AddCondition()
        {
            GridEXColumn c = mFields[cboField.SelectedIndex];
            // The relation is stored by name, not by its shown text, so query files and
            // ApplyFilter do not depend on the resource language; a relation that needs no value
            // stores an empty one.
            mAtoms.Add(c.Key, FieldText(c), mRelations[cboRelation.SelectedIndex], NeedsValue ? cboValue.Text : "", cboField.SelectedIndex, c.Key);
            FillList();
        }

        // OK with no condition in the list takes the one filled in above.
        private void AddPendingCondition()
        {
            // Only when the list is empty, so once any condition has been added, an editor left
            // half filled is ignored.
            if (mAtoms.Count == 0 && CanAdd)
            {
                AddCondition();
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            AddCondition();
            // The field and relation stay selected, so the next condition on the same field needs
            // only a new value.
            cboValue.Text = "";
            cboValue.Focus();
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            // The list is not rebuilt until after the loop, so SelectedIndices keeps naming the
            // original positions; removing from the last one backwards stops the earlier removals
            // from shifting the ones still to go.
            for (int i = lvwConditions.SelectedIndices.Count - 1; i >= 0; i--)
            {
                mAtoms.RemoveAt(lvwConditions.SelectedIndices[i]);
            }
            FillList();
        }

        // Shows a selected condition in the editor, to be changed and added again.
        private void lvwConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no row or several rows selected, the editor keeps its contents.
            if (lvwConditions.SelectedIndices.Count == 1)
            {
                QryAtom a = mAtoms[lvwConditions.SelectedIndices[0]];
                // The key must match exactly; if the field is no longer in the grid, the field box
                // keeps its choice while the relation and value are still copied.
                int f = mFields.FindIndex(c => c.Key == a.Key);
                if (f >= 0)
                {
                    cboField.SelectedIndex = f;
                }
                // Array.IndexOf gives -1 for an unknown relation name, which clears the relation
                // box.
                cboRelation.SelectedIndex = Array.IndexOf(mRelations, a.Relation);
                cboValue.Text = a.Value;
            }
            EnableControls();
        }

        private void FillList()
        {
            // BeginUpdate and EndUpdate keep the list from redrawing once per added item.
            lvwConditions.BeginUpdate();
            lvwConditions.Items.Clear();
            foreach (QryAtom a in mAtoms)
            {
                lvwConditions.Items.Add(new ListViewItem(new string[] { a.Field, RelationText(a.Relation), a.Value }));
            }
            lvwConditions.EndUpdate();
            EnableControls();
        }

        // Query file: one condition a line, "field key<TAB>relation<TAB>value".
        private void cmdSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.InitialDirectory = QueryFilesDefaultDir;
                dlg.Filter = "Queries (*.qry)|*.qry|All files (*.*)|*.*";
                dlg.DefaultExt = "qry";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                StringBuilder sb = new StringBuilder();
                foreach (QryAtom a in mAtoms)
                {
                    // The key is written, not the shown text, and each line ends with CRLF.
                    sb.Append(a.Key).Append('\t').Append(a.Relation).Append('\t').Append(a.Value).Append("\r\n");
                }
                try
                {
                    // A write error is shown and the conditions stay as they are.
                    File.WriteAllText(dlg.FileName, sb.ToString(), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // Lines whose field is not in the grid, or whose relation is unknown, are left out.
        private void cmdLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = QueryFilesDefaultDir;
                dlg.Filter = "Queries (*.qry)|*.qry|All files (*.*)|*.*";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                string[] lines;
                try
                {
                    lines = File.ReadAllLines(dlg.FileName, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The conditions are replaced only after the file has been read, so a read error
                // leaves them unchanged.
                mAtoms.Clear();
                foreach (string line in lines)
                {
                    string[] p = line.Split('\t');
                    // A line must split into exactly three parts, which keeps p[1] and p[2] in
                    // range. For example, "Title<TAB>Contains<TAB>love" with a Title field gives a
                    // condition, while "Title<TAB>Contains" has two parts and is dropped.
                    int f = p.Length == 3 ? mFields.FindIndex(c => c.Key == p[0]) : -1;
                    if (f >= 0 && Array.IndexOf(mRelations, p[1]) >= 0)
                    {
                        // The shown text is taken from the current grid column, not from the file.
                        mAtoms.Add(p[0], FieldText(mFields[f]), p[1], p[2], f, p[0]);
                    }
                }
                FillList();
            }
        }
    }
}
