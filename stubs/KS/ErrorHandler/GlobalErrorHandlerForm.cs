// Stand-in for KS.ErrorHandler.GlobalErrorHandlerForm (outside KS library that can't be had): shows an unhandled error.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KS.ErrorHandler
{
    public class GlobalErrorHandlerForm : Form
    {
        private TextBox txtError;
        private Button cmdCopy;
        private Button cmdClose;

        public GlobalErrorHandlerForm()
        {
            txtError = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                Location = new Point(12, 12), Size = new Size(560, 290) };
            cmdCopy = new Button { Text = "&Copy", Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(416, 314), Size = new Size(75, 25) };
            cmdClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(497, 314), Size = new Size(75, 25) };
            cmdCopy.Click += (s, e) =>
            {
                try
                {
                    Clipboard.SetText(txtError.Text);
                }
                catch (Exception)
                {
                }
            };
            Text = "Unexpected error";
            ClientSize = new Size(584, 351);
            MinimumSize = new Size(300, 200);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = false;
            AcceptButton = cmdClose;
            CancelButton = cmdClose;
            Controls.Add(txtError);
            Controls.Add(cmdCopy);
            Controls.Add(cmdClose);
        }

        public string ErrorMessage
        {
            get { return txtError.Text; }
            set { txtError.Text = value; txtError.Select(0, 0); }
        }

        /// <summary>Shows the error; an owner that is disposed or belongs to another thread is left out.</summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            try
            {
                var c = owner as Control;
                if (c != null && (c.IsDisposed || !c.IsHandleCreated || c.InvokeRequired || !c.Visible))
                    owner = null;
                return owner == null ? base.ShowDialog() : base.ShowDialog(owner);
            }
            catch (Exception)
            {
                try
                {
                    return MessageBox.Show(txtError.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                    return DialogResult.Cancel;
                }
            }
        }
    }
}
