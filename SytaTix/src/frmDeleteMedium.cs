/*
 * Dialog that deletes every track of a chosen medium through the shared Program.DbConn, which must
 * be open while the dialog is shown. Loading fills the list with the distinct non-empty Medium
 * values, and choosing one enables Delete. Delete asks for confirmation, runs one parameterised
 * DELETE and closes with OK. A failing query shows its message and leaves the dialog open with no
 * result set.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using KS.Common;
using KS.VisualStyles;

namespace SytaTix
{
    /// <summary>
    /// Deletes every track of one medium from the catalogue, after asking. DialogResult is OK when
    /// tracks were deleted.
    /// </summary>
    public class frmDeleteMedium : VistaWindow
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblMedium;
        private Janus.Windows.EditControls.UIComboBox cboMedium;
        private Janus.Windows.EditControls.UIButton cmdOK;
        private Janus.Windows.EditControls.UIButton cmdCancel;

        public frmDeleteMedium()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMedium = new System.Windows.Forms.Label();
            this.cboMedium = new Janus.Windows.EditControls.UIComboBox();
            this.cmdOK = new Janus.Windows.EditControls.UIButton();
            this.cmdCancel = new Janus.Windows.EditControls.UIButton();
            this.SuspendLayout();
            this.lblMedium.AutoSize = true;
            this.lblMedium.Location = new System.Drawing.Point(12, 14);
            this.lblMedium.Name = "lblMedium";
            this.lblMedium.Text = "Delete all tracks of this medium from the database:";
            this.cboMedium.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboMedium.Location = new System.Drawing.Point(12, 36);
            this.cboMedium.Name = "cboMedium";
            this.cboMedium.Size = new System.Drawing.Size(316, 21);
            this.cboMedium.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cboMedium.SelectedIndexChanged += new System.EventHandler(this.cboMedium_SelectedIndexChanged);
            this.cmdOK.Enabled = false;
            this.cmdOK.Location = new System.Drawing.Point(162, 72);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(80, 24);
            this.cmdOK.Text = "Delete";
            this.cmdOK.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(248, 72);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(80, 24);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(340, 108);
            this.Controls.Add(this.lblMedium);
            this.Controls.Add(this.cboMedium);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeleteMedium";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete medium";
            this.Load += new System.EventHandler(this.frmDeleteMedium_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void frmDeleteMedium_Load(object sender, EventArgs e)
        {
            try
            {
                using (var cmd = new OleDbCommand("SELECT DISTINCT Medium FROM Tracks", Program.DbConn))
                using (OleDbDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string medium = r["Medium"].SafeString();
                        // Rows with an empty medium are not offered, so they cannot be deleted
                        // here.
                        if (medium != "")
                            cboMedium.Items.Add(medium);
                    }
                }
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
            }
        }

        private void cboMedium_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list accepts only its own entries, so any selection is a medium that was read at
            // load time.
            cmdOK.Enabled = cboMedium.SelectedIndex >= 0;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            string medium = cboMedium.Text;
            // Nothing happens unless the user answers Yes to the question that names the medium.
            if (medium == "" || Program.QuestionMsgBox(string.Format(Properties.Resources.DeleteMediumQuestion, medium)) != DialogResult.Yes)
                return;
            try
            {
                Program.CursorWait();
                using (var cmd = new OleDbCommand("DELETE FROM Tracks WHERE Medium=?", Program.DbConn))
                {
                    cmd.Parameters.AddWithValue("Medium", medium);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // The wait cursor is restored before the error box, and the early return keeps the
                // dialog open.
                Program.CursorDefault();
                Program.ErrMsgBox(ex.Message);
                return;
            }
            Program.CursorDefault();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
