/*
 * Shows the program name, file version and licence text in a fixed dialog whose controls are built
 * in code; all of it is filled in by the constructor from Program values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// Program name, version and licence state (licensee, or the days left of the trial).
    /// </summary>
    public class frmAbout : KS.VisualStyles.VistaWindow
    {
        public frmAbout()
        {
            InitializeComponent();
            this.Text = "About " + Program.DialogTitle;
            lblTitle.Text = Program.DialogTitle;
            var Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            lblVersion.Text = "Version " + Version.FileMajorPart.ToString() + "." + Version.FileMinorPart.ToString() + "." +
                Version.FileBuildPart.ToString() + ((Program.VersionZusatz != "") ? " " + Program.VersionZusatz : "");
            lblLicense.Text = Program.MarqueeTitle;
            lnkWebsite.Text = Properties.Resources.WeltadexSoftwareWebsite;
        }

        private IContainer components = null;
        private Label lblTitle, lblVersion, lblLicense;
        private LinkLabel lnkWebsite;
        private Button cmdOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveStyles();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Escape both close the dialog
        /// with DialogResult.OK; the link opens the address it displays.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new Label { Location = new Point(16, 16), AutoSize = true, Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold) };
            this.lblVersion = new Label { Location = new Point(18, 52), AutoSize = true };
            this.lblLicense = new Label { Location = new Point(18, 78), Size = new Size(380, 36) };
            this.lnkWebsite = new LinkLabel { Location = new Point(18, 118), AutoSize = true, TabIndex = 1 };
            this.lnkWebsite.LinkClicked += delegate { Program.OpenURL(lnkWebsite.Text); };
            this.cmdOK = new Button { Text = "OK", Location = new Point(310, 150), Size = new Size(88, 26), DialogResult = DialogResult.OK, TabIndex = 0 };
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdOK;
            this.ClientSize = new Size(414, 190);
            this.Controls.AddRange(new Control[] { lblTitle, lblVersion, lblLicense, lnkWebsite, cmdOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmAbout";
        }
    }
}
