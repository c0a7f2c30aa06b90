/*
 * Fixed dialog with the trial-expired message. Order opens the order page and leaves the dialog
 * open, while Close, Enter or Escape dismiss it with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SytaTix
{
    /// <summary>
    /// Reminder shown after the trial has expired, with the link to order a licence.
    /// </summary>
    public class frmEvaluationExpired : Form
    {
        public frmEvaluationExpired()
        {
            InitializeComponent();
            this.Text = Program.DialogTitle;
            lblMessage.Text = Properties.Resources.SharewareMessageExpired;
        }

        private IContainer components = null;
        private Label lblMessage;
        private Button cmdOrder, cmdClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label { Location = new Point(16, 16), Size = new Size(380, 60) };
            this.cmdOrder = new Button { Text = "Order a license...", Location = new Point(164, 86), Size = new Size(138, 26), TabIndex = 1 };
            this.cmdOrder.Click += delegate { Program.OpenURL(Properties.Resources.OrderURL); };
            this.cmdClose = new Button { Text = "Close", Location = new Point(308, 86), Size = new Size(88, 26), DialogResult = DialogResult.Cancel, TabIndex = 0 };
            this.AcceptButton = this.cmdClose;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new Size(412, 126);
            this.Controls.AddRange(new Control[] { lblMessage, cmdOrder, cmdClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "frmEvaluationExpired";
        }
    }
}
