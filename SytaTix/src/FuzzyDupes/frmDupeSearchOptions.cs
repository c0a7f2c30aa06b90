/*
 * Asks for the two duplicate-search thresholds: similarity from 1 to 100 percent, default 90, and
 * cluster share from 0 to 1, default 0.66667, in steps of 0.05. After the dialog closes, the
 * caller reads bOK and both properties.
 */
using System;
using System.Windows.Forms;

namespace SytaTix.FuzzyDupes
{
    /// <summary>
    /// Asks for the options of the duplicate search; bOK is set only when the dialog is closed through OK.
    /// </summary>
    public class frmDupeSearchOptions : Form
    {
        public bool bOK;

        public frmDupeSearchOptions()
        {
            InitializeComponent();
        }

        /// <summary>Minimum similarity of two tracks in percent.</summary>
        public double Threshold
        {
            get { return (double)numThreshold.Value; }
            // NumericUpDown throws for a value outside 1 to 100.
            set { numThreshold.Value = (decimal)value; }
        }

        /// <summary>Share (0-1) of a group's tracks a track must be similar to, to join the group.</summary>
        public double ClusterThreshold
        {
            get { return (double)numClusterThreshold.Value; }
            set { numClusterThreshold.Value = (decimal)value; }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Closes without setting a DialogResult, so bOK alone marks OK apart from Cancel or
            // the close box; Enter also clicks this button, as AcceptButton.
            bOK = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblThreshold = new System.Windows.Forms.Label();
            this.numThreshold = new System.Windows.Forms.NumericUpDown();
            this.lblClusterThreshold = new System.Windows.Forms.Label();
            this.numClusterThreshold = new System.Windows.Forms.NumericUpDown();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClusterThreshold)).BeginInit();
            this.SuspendLayout();
            // 
            // lblThreshold
            // 
            this.lblThreshold.AutoSize = true;
            this.lblThreshold.Location = new System.Drawing.Point(12, 16);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Text = "Similarity threshold (%):";
            // 
            // numThreshold
            // 
            this.numThreshold.Location = new System.Drawing.Point(200, 12);
            this.numThreshold.Minimum = new decimal(1);
            this.numThreshold.Maximum = new decimal(100);
            this.numThreshold.Name = "numThreshold";
            this.numThreshold.Size = new System.Drawing.Size(80, 20);
            this.numThreshold.TabIndex = 0;
            this.numThreshold.Value = new decimal(90);
            // 
            // lblClusterThreshold
            // 
            this.lblClusterThreshold.AutoSize = true;
            this.lblClusterThreshold.Location = new System.Drawing.Point(12, 46);
            this.lblClusterThreshold.Name = "lblClusterThreshold";
            this.lblClusterThreshold.Text = "Cluster threshold (0-1):";
            // 
            // numClusterThreshold
            // 
            this.numClusterThreshold.DecimalPlaces = 5;
            this.numClusterThreshold.Increment = 0.05m;
            this.numClusterThreshold.Location = new System.Drawing.Point(200, 42);
            this.numClusterThreshold.Minimum = new decimal(0);
            this.numClusterThreshold.Maximum = new decimal(1);
            this.numClusterThreshold.Name = "numClusterThreshold";
            this.numClusterThreshold.Size = new System.Drawing.Size(80, 20);
            this.numClusterThreshold.TabIndex = 1;
            this.numClusterThreshold.Value = 0.66667m;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(124, 80);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 25);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(205, 80);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 25);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            // 
            // frmDupeSearchOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(292, 117);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.numThreshold);
            this.Controls.Add(this.lblClusterThreshold);
            this.Controls.Add(this.numClusterThreshold);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDupeSearchOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Duplicate search";
            ((System.ComponentModel.ISupportInitialize)(this.numThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numClusterThreshold)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblThreshold;
        private System.Windows.Forms.NumericUpDown numThreshold;
        private System.Windows.Forms.Label lblClusterThreshold;
        private System.Windows.Forms.NumericUpDown numClusterThreshold;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
    }
}
