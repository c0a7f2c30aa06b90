/*
 * Borderless, topmost start-up window drawn over a stretched background image, with a version
 * label taken from the executable's file version. Main shows it before the message loop runs and
 * closes it once the main form is up.
 */
using KS.Common;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SytaTix
{
    public class frmSplash : Form
    {
        public frmSplash()
        {
            InitializeComponent();
            this.Text = Program.DialogTitle;
        }

        /// <summary>
        /// With AutoScaleMode None, returning false keeps the version label at its fixed spot on
        /// the 400 by 300 background.
        /// </summary>
        protected override bool ScaleChildren
        {
            get
            {
                return false;
            }
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            var Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            // Example: file version 2.5.0 shows "v2.5.0", while 0.0.0 leaves the label empty; a
            // non-empty VersionZusatz is appended after a space.
            if ((Version.FileMajorPart > 0) || (Version.FileMinorPart > 0) || (Version.FileBuildPart > 0))
            {
                lblVersion.Text = "v" + Version.FileMajorPart.ToString() + "." + Version.FileMinorPart.ToString() + "." +
                    Version.FileBuildPart.ToString();
            }
            else {
                lblVersion.Text = "";
            }
            if (Program.VersionZusatz != "")
            {
                lblVersion.Text += " " + Program.VersionZusatz;
            }
            lblVersion.Update();
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSplash));
            this.lblVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersion.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblVersion.Location = new System.Drawing.Point(328, 264);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(43, 21);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "1.2.3";
            // 
            // frmSplash
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = Properties.Resources.Splash2013;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.lblVersion);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmSplash";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmSplash_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblVersion;
    }
}
