// Stand-in for the Janus GridEX edit controls (outside code that can't be had): a TextBox with an optional button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
    public enum EditButtonStyle { NoButton, Ellipsis, Button, TextButton }

    // The button is a sibling laid over the right end of the box (a TextBox does not show child controls on Mono).
    public class EditBox : TextBox
    {
        private readonly Button mButton = new Button();
        private EditButtonStyle mStyle = EditButtonStyle.NoButton;

        public event EventHandler ButtonClick;

        public EditBox()
        {
            mButton.TabStop = false;
            // A smaller font keeps the caption visible on a button as low as the box.
            mButton.Font = new Font(Control.DefaultFont.FontFamily, 7f);
            mButton.Click += (s, e) => ButtonClick?.Invoke(this, EventArgs.Empty);
        }

        public EditButtonStyle ButtonStyle
        {
            get { return mStyle; }
            set { mStyle = value; PlaceButton(); }
        }

        public string ButtonText
        {
            get { return mButton.Text; }
            set { mButton.Text = value; PlaceButton(); }
        }

        public Image Image { get; set; }
        public Janus.Windows.GridEX.VisualStyle VisualStyle { get; set; }

        private void PlaceButton()
        {
            if (mStyle == EditButtonStyle.Ellipsis)
            {
                mButton.Text = "...";
            }
            if (Parent == null || mStyle == EditButtonStyle.NoButton)
            {
                mButton.Visible = false;
                return;
            }
            if (mButton.Parent != Parent)
            {
                Parent.Controls.Add(mButton);
            }
            int w = Math.Max(24, TextRenderer.MeasureText(mButton.Text, mButton.Font).Width + 10);
            mButton.SetBounds(Right - w, Top, w, Height);
            mButton.Visible = Visible;
            mButton.Enabled = Enabled;
            mButton.BringToFront();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            PlaceButton();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            PlaceButton();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceButton();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            PlaceButton();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            PlaceButton();
        }
    }

    // Only named by a using alias in the program.
    public class GridEXPopupMenu : ContextMenuStrip
    {
    }
}
