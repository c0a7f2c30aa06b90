using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// Licence key entry: a valid key is stored and read back as the program's licence.
    /// </summary>
    public class frmLicense : Form
    {
        public frmLicense()
        {
            InitializeComponent();
            this.Text = "Enter license key - " + Program.DialogTitle;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            string key = txtKey.Text.Trim();
            if (key == "")
                return;
            // ReadLicense shows its own message for a bad key; the dialog stays open then.
            if (!modLicense.ReadLicense(key))
                return;
            modLicense.WriteLicense(key);
            DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Testing a key clears the licence state, so the stored key is read again in any case.
            modLicense.ReadLicense("");
            base.OnFormClosed(e);
        }

        private IContainer components = null;
        private Label lblKey;
        private TextBox txtKey;
        private Button cmdOK, cmdCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblKey = new Label { Text = "Please enter your license key:", Location = new Point(12, 12), AutoSize = true };
            this.txtKey = new TextBox { Location = new Point(12, 34), Size = new Size(420, 80), Multiline = true, ScrollBars = ScrollBars.Vertical };
            this.cmdOK = new Button { Text = "OK", Location = new Point(250, 124), Size = new Size(88, 26) };
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);
            this.cmdCancel = new Button { Text = "Cancel", Location = new Point(344, 124), Size = new Size(88, 26), DialogResult = DialogResult.Cancel };
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(444, 162);
            this.Controls.AddRange(new Control[] { lblKey, txtKey, cmdOK, cmdCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmLicense";
        }
    }
}
