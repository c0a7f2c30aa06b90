// Stand-in for the Janus status bar (outside code that can't be had): built on the WinForms StatusStrip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
    /// <summary>
    /// Imitates a status bar on the WinForms StatusStrip, where a ProgressBar panel swaps its label
    /// for a ToolStripProgressBar made on first use. AddRange links each panel to the bar and adds
    /// the item its PanelType selects at that moment, so the type has to be set before adding.
    /// ImageIndex reads the bar's ImageList only when set, so it gives an image only on a panel
    /// already added. Double-clicks are hit-tested back to a panel and raised as PanelDoubleClick.
    /// </summary>
    public enum StatusBarPanelType
    {
        Text,
        ProgressBar
    }

    public class StatusBarEventArgs : EventArgs
    {
        public StatusBarEventArgs(UIStatusBarPanel panel)
        {
            Panel = panel;
        }

        public UIStatusBarPanel Panel { get; }
    }

    public delegate void StatusBarEventHandler(object sender, StatusBarEventArgs e);

    public class StatusBarFormatStyle
    {
        private readonly UIStatusBar mBar;
        private Color mBackColor;

        internal StatusBarFormatStyle(UIStatusBar bar)
        {
            mBar = bar;
        }

        public Color BackColor
        {
            get { return mBackColor; }
            set
            {
                mBackColor = value;
                foreach (UIStatusBarPanel p in mBar.Panels.List)
                {
                    p.Item.BackColor = value;
                }
            }
        }
    }

    // One panel: a status label, or a progress bar for PanelType.ProgressBar.
    public class UIStatusBarPanel
    {
        private readonly ToolStripStatusLabel mLabel = new ToolStripStatusLabel();
        private ToolStripProgressBar mProgress;
        private StatusBarPanelAutoSize mAutoSize = StatusBarPanelAutoSize.None;
        private int mImageIndex = -1;
        internal UIStatusBar mBar;

        public UIStatusBarPanel()
        {
            mLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
            mLabel.BorderStyle = Border3DStyle.SunkenOuter;
            mLabel.TextAlign = ContentAlignment.MiddleLeft;
            mLabel.ImageAlign = ContentAlignment.MiddleLeft;
            mLabel.AutoSize = false;
            mLabel.Width = 100;
        }

        public string Key { get; set; }
        public Color BorderColor { get; set; }
        public StatusBarPanelType PanelType { get; set; }

        internal ToolStripItem Item
        {
            get
            {
                if (PanelType != StatusBarPanelType.ProgressBar)
                {
                    return mLabel;
                }
                if (mProgress == null)
                {
                    mProgress = new ToolStripProgressBar();
                    mProgress.AutoSize = false;
                    mProgress.Width = mLabel.Width;
                }
                return mProgress;
            }
        }

        public string Text
        {
            get { return mLabel.Text; }
            set { mLabel.Text = value; }
        }

        public string ToolTipText
        {
            get { return mLabel.ToolTipText; }
            set { mLabel.ToolTipText = value; }
        }

        public int Width
        {
            get { return Item.Width; }
            set { mLabel.Width = value; Item.Width = value; }
        }

        public bool Visible
        {
            get { return Item.Available; }
            set { Item.Available = value; }
        }

        public int ProgressBarValue
        {
            get { return mProgress == null ? 0 : mProgress.Value; }
            set { ((ToolStripProgressBar)Item).Value = Math.Max(0, Math.Min(100, value)); }
        }

        public StatusBarPanelAutoSize AutoSize
        {
            get { return mAutoSize; }
            set
            {
                mAutoSize = value;
                mLabel.Spring = value == StatusBarPanelAutoSize.Spring;
                mLabel.AutoSize = value != StatusBarPanelAutoSize.None;
            }
        }

        public int ImageIndex
        {
            get { return mImageIndex; }
            set
            {
                mImageIndex = value;
                ImageList list = mBar == null ? null : mBar.ImageList;
                mLabel.Image = list != null && value >= 0 && value < list.Images.Count ? list.Images[value] : null;
            }
        }
    }

    public class UIStatusBarPanelCollection
    {
        internal readonly List<UIStatusBarPanel> List = new List<UIStatusBarPanel>();
        private readonly UIStatusBar mBar;

        internal UIStatusBarPanelCollection(UIStatusBar bar)
        {
            mBar = bar;
        }

        public UIStatusBarPanel this[int index]
        {
            get { return List[index]; }
        }

        // Keys are found ignoring case.
        public UIStatusBarPanel this[string key]
        {
            get { return List.Find(p => string.Equals(p.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public void AddRange(UIStatusBarPanel[] panels)
        {
            foreach (UIStatusBarPanel p in panels)
            {
                List.Add(p);
                p.mBar = mBar;
                mBar.Items.Add(p.Item);
            }
        }
    }

    public class UIStatusBar : StatusStrip
    {
        public UIStatusBar()
        {
            Panels = new UIStatusBarPanelCollection(this);
            PanelsFormatStyle = new StatusBarFormatStyle(this);
            SizingGrip = false;
            RenderMode = ToolStripRenderMode.ManagerRenderMode;
        }

        public event StatusBarEventHandler PanelDoubleClick;

        public UIStatusBarPanelCollection Panels { get; }
        public StatusBarFormatStyle PanelsFormatStyle { get; }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ToolStripItem item = GetItemAt(e.Location);
            UIStatusBarPanel p = Panels.List.Find(x => x.Item == item);
            if (p != null)
            {
                PanelDoubleClick?.Invoke(this, new StatusBarEventArgs(p));
            }
        }
    }
}
