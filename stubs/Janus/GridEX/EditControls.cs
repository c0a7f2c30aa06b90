// Stand-in for the Janus GridEX edit controls (outside code that can't be had): a TextBox with an optional button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
    public enum EditButtonStyle { NoButton, Ellipsis, Button, TextButton }

    public class EditBox : TextBox
    {
        private readonly Button mButton = new Button();
        private EditButtonStyle mStyle = EditButtonStyle.NoButton;

        public event EventHandler ButtonClick;

        public EditBox()
        {
            mButton.Dock = DockStyle.Right;
            mButton.Width = 24;
            mButton.Visible = false;
            mButton.Cursor = Cursors.Default;
            mButton.Click += (s, e) => ButtonClick?.Invoke(this, EventArgs.Empty);
            Controls.Add(mButton);
        }

        public EditButtonStyle ButtonStyle
        {
            get { return mStyle; }
            set
            {
                mStyle = value;
                mButton.Visible = value != EditButtonStyle.NoButton;
                UpdateButton();
            }
        }

        public string ButtonText
        {
            get { return mButton.Text; }
            set { mButton.Text = value; UpdateButton(); }
        }

        public Image Image { get; set; }
        public Janus.Windows.GridEX.VisualStyle VisualStyle { get; set; }

        private void UpdateButton()
        {
            if (mStyle == EditButtonStyle.Ellipsis)
            {
                mButton.Text = "...";
            }
            mButton.Width = Math.Max(24, TextRenderer.MeasureText(mButton.Text, Font).Width + 10);
        }
    }

    // Only named by a using alias in the program.
    public class GridEXPopupMenu : ContextMenuStrip
    {
    }
}
