/*
 * A search dialog that gathers criteria and turns them into a filter on a Janus GridEX whose root
 * table has Artist, Album, Title, Remark, Year, Path, Genre and Medium columns. The constructor
 * fills the genre list from Genres.Audio and the medium list from the distinct Medium values in
 * the Tracks table over Program.DbConn. When the keyword box has text, the per-field boxes are
 * disabled, and ApplyFilter ORs that keyword across four columns. Otherwise ApplyFilter ANDs each
 * filled field. All conditions share one match operator, chosen by the radio buttons.
 */
using System;
using System.Windows.Forms;
using KS.VisualStyles;
using System.Data.OleDb;
using System.Data;
using TagLib;
using KS.Common.Extensions;
using Janus.Windows.EditControls;
using KS.Common;
using KS.FuzzyDupesNet.v7;

namespace SytaTix
{
    public class frmSelect : VistaWindow
    {
        /// <summary>
        /// Set to true only by the OK button. Cancel and Escape close the form without touching it,
        /// so a caller reads it to tell the two apart.
        /// </summary>
        public bool bOK = false;

        private System.ComponentModel.IContainer components;
        internal UIButton cmdReset;
        internal UIButton cmdCancel;
        internal UIButton cmdOK;
        private Label label1;
        private Janus.Windows.GridEX.EditControls.EditBox txtSearchAll;
        private Label label2;
        private UIComboBox cboMedium;
        private UIGroupBox uiGroupBox1;
        private Label label7;
        private Label label6;
        private Label label5;
        private UIComboBox cboGenre;
        private Label label4;
        private Janus.Windows.GridEX.EditControls.EditBox txtArtist;
        private Label label3;
        private Janus.Windows.GridEX.EditControls.EditBox txtRemark;
        private Janus.Windows.GridEX.EditControls.EditBox txtTitle;
        private Janus.Windows.GridEX.EditControls.EditBox txtYear;
        private Janus.Windows.GridEX.EditControls.EditBox txtAlbum;
        private Label label8;
        private UIGroupBox uiGroupBox2;
        private UIRadioButton radSearchAll;
        private UIRadioButton radSearchStart;
        private UIRadioButton radSearchPart;
        private Janus.Windows.GridEX.EditControls.EditBox txtPath;
        private Label label9;

        /// <summary>
        /// InitializeComponent must run first because the fill methods use the combo boxes.
        /// EnableControls runs last so the field boxes match the still-empty keyword box, which
        /// leaves them enabled.
        /// </summary>
        public frmSelect()
        {
            InitializeComponent();

            FillGenres();
            FillMedia();
            this.EnableControls();
        }

        private void frmSelect_Load(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// cmdOK has no DialogResult of its own, so the handler records the choice and closes the
        /// form itself.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.bOK = true;
            this.Close();
        }
        /// <summary>
        /// Activated fires each time the form regains focus, so every reopening puts the cursor in
        /// the keyword box with its old text selected for overwriting.
        /// </summary>
        private void frmSelect_Activated(object sender, EventArgs e)
        {
            txtSearchAll.Focus();
            txtSearchAll.SelectAll();
        }
        /// <summary>
        /// No blank item is added here. An empty genre text simply adds no Genre condition in
        /// ApplyFilter.
        /// </summary>
        public void FillGenres()
        {
            cboGenre.Items.Clear();
            foreach (string genre in Genres.Audio)
            {
                cboGenre.Items.Add(genre);
            }
        }
        /// <summary>
        /// A null array leaves the current items untouched. Otherwise the list is rebuilt with one
        /// leading blank, meaning "any medium", and empty names are skipped so the blank appears
        /// only once.
        /// </summary>
        public void FillMedia(string[] MediaNames)
        {
            if (MediaNames == null)
            {
                return;
            }
            cboMedium.Items.Clear();
            cboMedium.Items.Add("");
            foreach (string MediaName in MediaNames)
            {
                if (MediaName != "")
                {
                    cboMedium.Items.Add(MediaName);
                }
            }
            // cboMedium is sorted, and an empty string sorts ahead of any name, so index 0 is the
            // blank entry.
            cboMedium.SelectedIndex = 0;
        }
        /// <summary>
        /// Without an open connection, the list holds only the blank entry. On a query error the
        /// message is shown and whatever was read so far stays in the list.
        /// </summary>
        public void FillMedia()
        {
            cboMedium.Items.Clear();
            cboMedium.Items.Add("");

            if (Program.DbConn != null && Program.DbConn.State != ConnectionState.Closed)
            {
                OleDbDataReader adoRS = null;
                OleDbCommand oleDbSelectCMD = null;
                try
                {
                    oleDbSelectCMD = new OleDbCommand();
                    oleDbSelectCMD.Connection = Program.DbConn;
                    oleDbSelectCMD.CommandText = "SELECT DISTINCT Medium FROM Tracks";
                    adoRS = oleDbSelectCMD.ExecuteReader();
                    while (adoRS.Read())
                    {
                        var value = adoRS["Medium"].SafeString();
                        // Values that SafeString turns into an empty string are dropped, so the
                        // blank entry stays unique.
                        if (value != "")
                        {
                            cboMedium.Items.Add(value);
                        }
                    }
                    adoRS.Close();
                }
                catch (Exception ex)
                {

                    Program.ErrMsgBox(ex.Message);
                }
                finally
                {
                    // These run whether reading succeeded or threw, so the reader and command are
                    // released on both paths.
                    if (adoRS != null)
                    {
                        adoRS.Dispose();
                    }
                    if (oleDbSelectCMD != null)
                    {
                        oleDbSelectCMD.Dispose();
                    }

                }
            }
            cboMedium.SelectedIndex = 0;

        }
        private void txtSearchAll_TextChanged(object sender, EventArgs e)
        {
            this.EnableControls();
        }

        /// <summary>
        /// Keyword mode and field mode are exclusive. Typing "a" in the keyword box disables the
        /// seven field controls, and clearing it re-enables them. cboMedium is left alone because
        /// both modes use it. Disabled boxes keep their text, but ApplyFilter ignores them in
        /// keyword mode.
        /// </summary>
        private void EnableControls()
        {
            bool bKwIsSet = txtSearchAll.Text != "";
            txtAlbum.Enabled =
                cboGenre.Enabled =
                txtArtist.Enabled =
                txtRemark.Enabled =
                txtTitle.Enabled =
                txtYear.Enabled =
                txtPath.Enabled =
                !bKwIsSet;

        }

        /// <summary>
        /// Clearing txtSearchAll raises TextChanged, which runs EnableControls and re-enables the
        /// field boxes. The Count check avoids setting an index on an empty list.
        /// </summary>
        public void Reset()
        {
            txtSearchAll.Text =
            txtAlbum.Text =
            cboGenre.Text =
            txtArtist.Text =
            txtRemark.Text =
            txtTitle.Text =
            txtYear.Text =
            txtPath.Text = "";

            if (cboMedium.Items.Count > 0)
            {
                cboMedium.SelectedIndex = 0;
            }
            radSearchPart.Checked = true;
        }
        private void cmdReset_Click(object sender, EventArgs e)
        {
            this.Reset();
            txtSearchAll.Focus();
        }

        /// <summary>
        /// The operator chosen here applies to every condition, Medium included. radSearchPart
        /// gives Contains, radSearchStart gives BeginsWith, and any other state, meaning
        /// radSearchAll, gives Equal.
        /// </summary>
        public void ApplyFilter(Janus.Windows.GridEX.GridEX GRD)
        {
            Janus.Windows.GridEX.GridEXFilterCondition grandFilter = null;
            Janus.Windows.GridEX.ConditionOperator ConOp;

            if (radSearchPart.Checked)
            {
                ConOp = Janus.Windows.GridEX.ConditionOperator.Contains;
            }
            else if (radSearchStart.Checked)
            {
                ConOp = Janus.Windows.GridEX.ConditionOperator.BeginsWith;
            }
            else
            {
                ConOp = Janus.Windows.GridEX.ConditionOperator.Equal;
            }
            // Keyword "Blue" in Contains mode gives Artist, Album, Title or Remark containing
            // "Blue". Year, Path and Genre are not searched in this mode. A selected medium is
            // appended with And after the four Or conditions.
            if (txtSearchAll.Text != "")
            {
                grandFilter = new Janus.Windows.GridEX.GridEXFilterCondition();
                grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.Or,
                    new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Artist"], ConOp, txtSearchAll.Text));
                grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.Or,
                    new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Album"], ConOp, txtSearchAll.Text));
                grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.Or,
                    new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Title"], ConOp, txtSearchAll.Text));
                grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.Or,
                    new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Remark"], ConOp, txtSearchAll.Text));             
                if (cboMedium.Text != "")
                {                    
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Medium"], ConOp, cboMedium.Text));
                }
            }
            else
            {
                // With Artist "Miles", Year "1959" and BeginsWith, the filter is Artist begins
                // with "Miles" AND Year begins with "1959". The Year text is passed as typed, not
                // converted to a number. If every field is empty, the condition is applied with no
                // children.
                grandFilter = new Janus.Windows.GridEX.GridEXFilterCondition();
                if (txtArtist.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Artist"], ConOp, txtArtist.Text));
                }
                if (txtAlbum.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Album"], ConOp, txtAlbum.Text));
                }
                if (txtTitle.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Title"], ConOp, txtTitle.Text));
                }
                if (txtYear.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Year"], ConOp, txtYear.Text));
                }
                if (txtRemark.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Remark"], ConOp, txtRemark.Text));
                }
                if (txtPath.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Path"], ConOp, txtPath.Text));
                }
                if (cboGenre.Text != "")
                {
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Genre"], ConOp, cboGenre.Text));
                }
                if (cboMedium.Text != "")
                {                    
                    grandFilter.AddCondition(Janus.Windows.GridEX.LogicalOperator.And,
                        new Janus.Windows.GridEX.GridEXFilterCondition(GRD.RootTable.Columns["Medium"], ConOp, cboMedium.Text));
                }
            }
            // Both branches create grandFilter, so it is never null at this point.
            GRD.RootTable.ApplyFilter(grandFilter);
        }

        /// <summary>
        /// RemoveStyles runs only on an explicit dispose, before the designer components and the
        /// base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveStyles();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and wiring. cmdOK is the AcceptButton, so Enter runs cmdOK_Click.
        /// cmdCancel is the CancelButton with DialogResult.Cancel, so Escape closes the form.
        /// radSearchPart starts checked, matching what Reset restores. cboMedium is a sorted
        /// drop-down list, so users can only pick a listed medium.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelect));
            this.cmdReset = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSearchAll = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboMedium = new Janus.Windows.EditControls.UIComboBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.txtPath = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtRemark = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtYear = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtAlbum = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboGenre = new Janus.Windows.EditControls.UIComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtArtist = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.radSearchAll = new Janus.Windows.EditControls.UIRadioButton();
            this.radSearchStart = new Janus.Windows.EditControls.UIRadioButton();
            this.radSearchPart = new Janus.Windows.EditControls.UIRadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdReset
            // 
            this.cmdReset.HighlightActiveButton = false;
            resources.ApplyResources(this.cmdReset, "cmdReset");
            this.cmdReset.Name = "cmdReset";
            this.cmdReset.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmdReset.Click += new System.EventHandler(this.cmdReset_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cmdCancel, "cmdCancel");
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // cmdOK
            // 
            resources.ApplyResources(this.cmdOK, "cmdOK");
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtSearchAll
            // 
            resources.ApplyResources(this.txtSearchAll, "txtSearchAll");
            this.txtSearchAll.Name = "txtSearchAll";
            this.txtSearchAll.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.txtSearchAll.TextChanged += new System.EventHandler(this.txtSearchAll_TextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboMedium
            // 
            this.cboMedium.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            resources.ApplyResources(this.cboMedium, "cboMedium");
            this.cboMedium.Name = "cboMedium";
            this.cboMedium.Sorted = true;
            this.cboMedium.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.txtPath);
            this.uiGroupBox1.Controls.Add(this.label9);
            this.uiGroupBox1.Controls.Add(this.txtRemark);
            this.uiGroupBox1.Controls.Add(this.txtTitle);
            this.uiGroupBox1.Controls.Add(this.txtYear);
            this.uiGroupBox1.Controls.Add(this.txtAlbum);
            this.uiGroupBox1.Controls.Add(this.label8);
            this.uiGroupBox1.Controls.Add(this.label7);
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.label5);
            this.uiGroupBox1.Controls.Add(this.cboGenre);
            this.uiGroupBox1.Controls.Add(this.label4);
            this.uiGroupBox1.Controls.Add(this.txtArtist);
            this.uiGroupBox1.Controls.Add(this.label3);
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Thin;
            resources.ApplyResources(this.uiGroupBox1, "uiGroupBox1");
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtPath
            // 
            resources.ApplyResources(this.txtPath, "txtPath");
            this.txtPath.Name = "txtPath";
            this.txtPath.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // txtRemark
            // 
            resources.ApplyResources(this.txtRemark, "txtRemark");
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // txtTitle
            // 
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // txtYear
            // 
            resources.ApplyResources(this.txtYear, "txtYear");
            this.txtYear.Name = "txtYear";
            this.txtYear.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // txtAlbum
            // 
            resources.ApplyResources(this.txtAlbum, "txtAlbum");
            this.txtAlbum.Name = "txtAlbum";
            this.txtAlbum.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cboGenre
            // 
            resources.ApplyResources(this.cboGenre, "cboGenre");
            this.cboGenre.Name = "cboGenre";
            this.cboGenre.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtArtist
            // 
            resources.ApplyResources(this.txtArtist, "txtArtist");
            this.txtArtist.Name = "txtArtist";
            this.txtArtist.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.radSearchAll);
            this.uiGroupBox2.Controls.Add(this.radSearchStart);
            this.uiGroupBox2.Controls.Add(this.radSearchPart);
            resources.ApplyResources(this.uiGroupBox2, "uiGroupBox2");
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // radSearchAll
            // 
            resources.ApplyResources(this.radSearchAll, "radSearchAll");
            this.radSearchAll.Name = "radSearchAll";
            this.radSearchAll.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radSearchStart
            // 
            resources.ApplyResources(this.radSearchStart, "radSearchStart");
            this.radSearchStart.Name = "radSearchStart";
            this.radSearchStart.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // radSearchPart
            // 
            this.radSearchPart.Checked = true;
            resources.ApplyResources(this.radSearchPart, "radSearchPart");
            this.radSearchPart.Name = "radSearchPart";
            this.radSearchPart.TabStop = true;
            this.radSearchPart.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            // 
            // frmSelect
            // 
            this.AcceptButton = this.cmdOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.cboMedium);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSearchAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdReset);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelect";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmSelect_Activated);
            this.Load += new System.EventHandler(this.frmSelect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
