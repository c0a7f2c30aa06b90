// Stand-in for the Janus tab control (outside code that can't be had): pages shown one at a time under an optional tab strip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    /// <summary>
    /// Imitates a tab control: pages fill the control, and each set of SelectedIndex rebuilds the
    /// strip's buttons and shows only the page at that index, while EndInit and AddRange set the
    /// current index again to refresh it.
    /// </summary>
    public enum PageBorder
    {
        Custom
    }

    public class UITabPage : Panel
    {
    }

    public class UITabPageCollection
    {
        internal readonly List<UITabPage> List = new List<UITabPage>();
        private readonly UITab mTab;

        internal UITabPageCollection(UITab tab)
        {
            mTab = tab;
        }

        public void AddRange(UITabPage[] pages)
        {
            foreach (UITabPage p in pages)
            {
                List.Add(p);
                p.Dock = DockStyle.Fill;
                mTab.Controls.Add(p);
                p.BringToFront();
            }
            mTab.SelectedIndex = mTab.SelectedIndex;
        }
    }

    public class UITab : Control, ISupportInitialize
    {
        private readonly ToolStrip mStrip = new ToolStrip();
        private int mSelected;

        public UITab()
        {
            TabPages = new UITabPageCollection(this);
            mStrip.GripStyle = ToolStripGripStyle.Hidden;
            mStrip.Dock = DockStyle.Top;
            Controls.Add(mStrip);
        }

        public UITabPageCollection TabPages { get; }
        public PageBorder PageBorder { get; set; }

        public bool ShowTabs
        {
            get { return mStrip.Visible; }
            set { mStrip.Visible = value; }
        }

        public int SelectedIndex
        {
            get { return mSelected; }
            set
            {
                mSelected = value;
                mStrip.Items.Clear();
                for (int i = 0; i < TabPages.List.Count; i++)
                {
                    UITabPage p = TabPages.List[i];
                    p.Visible = i == value;
                    int index = i;
                    ToolStripButton b = new ToolStripButton(p.Text, null, (s, e) => SelectedIndex = index);
                    b.Checked = i == value;
                    mStrip.Items.Add(b);
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            SelectedIndex = mSelected;
        }
    }
}
