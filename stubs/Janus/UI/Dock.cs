// Stand-in for the Janus docking panels (outside code that can't be had): a static docked layout of WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Janus.Windows.UI.Dock
{
    public enum CaptionDoubleClickAction
    {
        Maximize
    }

    /// <summary>
    /// Only three dock sides exist in this stub, while Janus also has Left and Top;
    /// UIPanelManager.Apply docks Right and Bottom panels to those sides and every other value to
    /// Fill.
    /// </summary>
    public enum PanelDockStyle
    {
        Fill,
        Bottom,
        Right
    }

    public enum PanelGroupStyle
    {
        Default,
        Tab,
        HorizontalTiles,
        VerticalTiles
    }

    public enum PanelInnerAreaStyle
    {
        ContainerPanel,
        UseInnerControlArea,
        UseContainerStyle,
        Image,
        Empty
    }

    public enum PanelVisualStyle
    {
        Office2003
    }

    public enum TabDisplayMode
    {
        Text
    }

    public class FormatStyle
    {
        public Color BackColor { get; set; }
    }

    public class PanelActionEventArgs : EventArgs
    {
        public PanelActionEventArgs(UIPanelBase panel)
        {
            Panel = panel;
        }

        public UIPanelBase Panel { get; }
    }

    public delegate void PanelActionEventHandler(object sender, PanelActionEventArgs e);

    public class PanelSettings
    {
        public bool AutoHideButtonVisible { get; set; }
        public bool BorderCaption { get; set; }
        public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }
        public int CaptionHeight { get; set; } = 22;
        public bool CaptionVisible { get; set; } = true;
        /// <summary>
        /// Of these settings only CaptionHeight and CaptionVisible are read in this stub;
        /// CloseButtonVisible and AutoHideButtonVisible here draw nothing, whereas Janus panel
        /// captions show these buttons when they are on.
        /// </summary>
        public bool CloseButtonVisible { get; set; }
        public PanelInnerAreaStyle InnerAreaStyle { get; set; }
        public Size MinimumSize { get; set; }
    }

    /// <summary>
    /// None of these settings are read in this stub, so MDI child forms are not shown as tabs as
    /// the Janus tabbed MDI feature shows them.
    /// </summary>
    public class TabbedMdiSettings
    {
        public bool AllowDrag { get; set; }
        public int MaxTabSize { get; set; }
        public bool ShowCloseButton { get; set; }
        public StringTrimming TabCaptionTrimming { get; set; }
        public bool UseFormIcons { get; set; }
    }

    // Common base of panels and groups. MinimumSize/MaximumSize hold the tile limits (-1 = free);
    // a size set from code along the parent's tile direction becomes the tile's wanted size.
    public abstract class UIPanelBase : Control, ISupportInitialize
    {
        internal UIPanelManager mManager;
        internal int mWant;
        private bool mClosed;

        protected UIPanelBase()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public Guid Id { get; set; }
        public InheritableBoolean AllowResize { get; set; }
        public InheritableBoolean CaptionVisible { get; set; }
        public InheritableBoolean CloseButtonVisible { get; set; }
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public Icon LargeIcon { get; set; }
        public Image LargeImage { get; set; }
        public new Size MinimumSize { get; set; } = new Size(-1, -1);
        public new Size MaximumSize { get; set; } = new Size(-1, -1);

        public bool Closed
        {
            get { return mClosed; }
            set
            {
                mClosed = value;
                Visible = !value;
                UIPanelGroup.Relayout(this);
            }
        }

        internal UIPanelManager Manager
        {
            get
            {
                UIPanelGroup g = Parent as UIPanelGroup;
                return mManager ?? (g == null ? null : g.Manager);
            }
        }

        internal int CaptionHeight
        {
            get
            {
                UIPanelManager m = Manager;
                return m != null && m.DefaultPanelSettings.CaptionHeight > 0 ? m.DefaultPanelSettings.CaptionHeight : 22;
            }
        }

        internal bool ShowCaption
        {
            get
            {
                UIPanelManager m = Manager;
                return CaptionVisible == InheritableBoolean.True || (CaptionVisible == InheritableBoolean.Default && (m == null || m.DefaultPanelSettings.CaptionVisible));
            }
        }

        internal Color CaptionColor
        {
            get
            {
                Control c = this;
                while (c.Parent is UIPanelBase)
                {
                    c = c.Parent;
                }
                UIPanelGroup g = c as UIPanelGroup;
                return g != null && !g.ActiveCaptionFormatStyle.BackColor.IsEmpty ? g.ActiveCaptionFormatStyle.BackColor : SystemColors.ActiveCaption;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            UIPanelGroup.Relayout(this);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            UIPanelGroup g = Parent as UIPanelGroup;
            if (g != null && !g.mLaying)
            {
                bool rows = g.Rows;
                if (rows && (specified & BoundsSpecified.Height) != 0)
                {
                    mWant = height;
                }
                else if (!rows && (specified & BoundsSpecified.Width) != 0)
                {
                    mWant = width;
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
            if (g != null && !g.mLaying)
            {
                g.PerformLayout();
            }
        }

        internal void PaintCaption(Graphics g, Rectangle r, string text)
        {
            using (Brush b = new SolidBrush(CaptionColor))
            {
                g.FillRectangle(b, r);
            }
            TextRenderer.DrawText(g, text, Font, r, CaptionTextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        internal Color CaptionTextColor
        {
            get { return CaptionColor.GetBrightness() < 0.5f ? Color.White : Color.Black; }
        }
    }

    // A leaf panel: a caption (drawn, or a caption container control) above its inner container.
    public class UIPanel : UIPanelBase
    {
        private UIPanelInnerContainer mInner;
        private UIPanelCaptionContainer mCaptionControl;

        public bool ContainerCaption { get; set; }
        public PanelInnerAreaStyle InnerAreaStyle { get; set; }
        public FormatStyle InnerContainerFormatStyle { get; } = new FormatStyle();

        public UIPanelInnerContainer InnerContainer
        {
            get { return mInner; }
            set
            {
                mInner = value;
                Controls.Add(value);
            }
        }

        public UIPanelCaptionContainer ContainerCaptionControl
        {
            get { return mCaptionControl; }
            set
            {
                mCaptionControl = value;
                value.Panel = this;
                value.Height = CaptionHeight;
                Controls.Add(value);
            }
        }

        private int CaptionArea
        {
            get { return ContainerCaption && mCaptionControl != null || ShowCaption ? CaptionHeight : 0; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            int top = CaptionArea;
            if (mCaptionControl != null)
            {
                mCaptionControl.Visible = ContainerCaption;
                mCaptionControl.SetBounds(0, 0, Width, CaptionHeight);
            }
            if (mInner != null)
            {
                if (!InnerContainerFormatStyle.BackColor.IsEmpty)
                {
                    mInner.BackColor = InnerContainerFormatStyle.BackColor;
                }
                mInner.SetBounds(0, top, Width, Math.Max(0, Height - top));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!(ContainerCaption && mCaptionControl != null) && ShowCaption)
            {
                PaintCaption(e.Graphics, new Rectangle(0, 0, Width, CaptionHeight), Text);
            }
        }
    }

    // A group tiles its panels (HorizontalTiles/Default: rows, VerticalTiles: columns). A Tab group
    // draws no tab strip here: it tiles its panels as rows, so none is hidden (one panel fills it).
    // A root group docked to a side has a caption with an auto-hide pin; auto-hidden it shrinks to a strip.
    public class UIPanelGroup : UIPanelBase
    {
        private const int Strip = 24;
        internal bool mLaying;
        internal PanelGroupStyle mStyle;
        internal Splitter mSplitter;
        private bool mAutoHide;
        private int mDockSize;

        public UIPanelGroup()
        {
            Panels = new UIPanelCollection(this);
        }

        public UIPanelCollection Panels { get; }
        public FormatStyle ActiveCaptionFormatStyle { get; } = new FormatStyle();
        public InheritableBoolean AllowPanelDrag { get; set; }
        public InheritableBoolean AllowPanelDrop { get; set; }
        public InheritableBoolean AutoHideButtonVisible { get; set; }
        public TabDisplayMode AutoHideTabDisplay { get; set; }
        public UIPanelGroup SelectedPanel { get; set; }
        public bool StaticGroup { get; set; }

        public PanelGroupStyle GroupStyle
        {
            get { return mStyle; }
            set { mStyle = value; PerformLayout(); }
        }

        public bool AutoHide
        {
            get { return mAutoHide; }
            set
            {
                if (mAutoHide == value)
                {
                    return;
                }
                int size = Side ? Width : Height;
                mAutoHide = value;
                if (Side)
                {
                    Width = size;
                }
                else
                {
                    Height = size;
                }
                UpdateSplitter();
                PerformLayout();
                Invalidate();
            }
        }

        // While auto-hidden the docked size is kept, so Width reads and sets the restored width.
        public new int Width
        {
            get { return mAutoHide && Side ? mDockSize : base.Width; }
            set
            {
                mDockSize = value;
                base.Width = mAutoHide && Side ? Strip : value;
            }
        }

        public new int Height
        {
            get { return mAutoHide && !Side ? mDockSize : base.Height; }
            set
            {
                mDockSize = value;
                base.Height = mAutoHide && !Side ? Strip : value;
            }
        }

        public new void Hide()
        {
            if (!mAutoHide)
            {
                Closed = true;
            }
        }

        internal bool Rows
        {
            get { return mStyle != PanelGroupStyle.VerticalTiles; }
        }

        private bool Root
        {
            get { return mManager != null && Dock != DockStyle.Fill; }
        }

        private bool Side
        {
            get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
        }

        private bool GroupCaption
        {
            get { return Root && ShowCaption; }
        }

        private Rectangle PinRect
        {
            get { return new Rectangle(base.Width - 20, 2, 16, CaptionHeight - 4); }
        }

        internal static void Relayout(Control c)
        {
            if (c.Parent != null)
            {
                c.Parent.PerformLayout();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            UpdateSplitter();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            bool was = mLaying;
            mLaying = true;
            try
            {
                Rectangle r = new Rectangle(0, GroupCaption ? CaptionHeight : 0, base.Width, base.Height);
                r.Height -= r.Y;
                List<UIPanelBase> kids = new List<UIPanelBase>();
                foreach (UIPanelBase p in Panels.List)
                {
                    p.Visible = !p.Closed && !mAutoHide;
                    if (p.Visible)
                    {
                        kids.Add(p);
                    }
                }
                Tile(kids, r);
            }
            finally
            {
                mLaying = was;
            }
        }

        // Tiles with a maximum, or that may not be resized, keep their wanted size (within their
        // limits); the others share the rest in proportion to their wanted sizes.
        private void Tile(List<UIPanelBase> kids, Rectangle r)
        {
            bool rows = Rows;
            int total = rows ? r.Height : r.Width;
            int[] size = new int[kids.Count];
            bool[] fix = new bool[kids.Count];
            int rest = total, weights = 0, flex = 0;
            for (int i = 0; i < kids.Count; i++)
            {
                UIPanelBase p = kids[i];
                int min = rows ? p.MinimumSize.Height : p.MinimumSize.Width;
                int max = rows ? p.MaximumSize.Height : p.MaximumSize.Width;
                fix[i] = max > 0 || p.AllowResize == InheritableBoolean.False;
                size[i] = p.mWant > 0 ? p.mWant : 0;
                if (max > 0 && size[i] > max)
                {
                    size[i] = max;
                }
                if (min > 0 && size[i] < min)
                {
                    size[i] = min;
                }
                if (fix[i])
                {
                    rest -= size[i];
                }
                else
                {
                    weights += size[i];
                    flex++;
                }
            }
            int pos = rows ? r.Y : r.X, done = 0;
            for (int i = 0; i < kids.Count; i++)
            {
                int s = size[i];
                if (!fix[i])
                {
                    done++;
                    s = done == flex ? rest : weights > 0 ? (int)((long)Math.Max(rest, 0) * size[i] / weights) : Math.Max(rest, 0) / flex;
                    rest -= s;
                    weights -= size[i];
                }
                s = Math.Max(s, 0);
                if (rows)
                {
                    kids[i].SetBounds(r.X, pos, r.Width, s);
                }
                else
                {
                    kids[i].SetBounds(pos, r.Y, s, r.Height);
                }
                pos += s;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mAutoHide)
            {
                Rectangle r = ClientRectangle;
                using (Brush b = new SolidBrush(CaptionColor))
                {
                    e.Graphics.FillRectangle(b, r);
                }
                using (Brush t = new SolidBrush(CaptionTextColor))
                {
                    if (Side)
                    {
                        e.Graphics.TranslateTransform(r.Width - 4, 4);
                        e.Graphics.RotateTransform(90);
                    }
                    e.Graphics.DrawString(Text, Font, t, Side ? 0 : 4, Side ? 0 : 4);
                    e.Graphics.ResetTransform();
                }
            }
            else if (GroupCaption)
            {
                PaintCaption(e.Graphics, new Rectangle(0, 0, base.Width, CaptionHeight), Text);
                if (AutoHideButtonVisible == InheritableBoolean.True)
                {
                    Rectangle p = PinRect;
                    using (Pen pen = new Pen(CaptionTextColor))
                    {
                        e.Graphics.DrawRectangle(pen, p.X + 4, p.Y + 2, 7, p.Height - 8);
                        e.Graphics.DrawLine(pen, p.X + 2, p.Bottom - 6, p.X + 13, p.Bottom - 6);
                        e.Graphics.DrawLine(pen, p.X + 7, p.Bottom - 6, p.X + 7, p.Bottom - 1);
                    }
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (mAutoHide || (GroupCaption && AutoHideButtonVisible == InheritableBoolean.True && PinRect.Contains(e.Location)))
            {
                AutoHide = !mAutoHide;
                Manager.OnPanelAutoHideChanged(this);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            UpdateSplitter();
        }

        // A root group docked to a side gets a splitter between it and the filled area.
        internal void UpdateSplitter()
        {
            if (mSplitter == null && Root && Parent != null)
            {
                mSplitter = new Splitter();
                Parent.Controls.Add(mSplitter);
                Parent.Controls.SetChildIndex(mSplitter, Parent.Controls.GetChildIndex(this));
            }
            if (mSplitter != null)
            {
                mSplitter.Dock = Dock;
                mSplitter.Visible = Root && !Closed && !mAutoHide;
            }
        }
    }

    public class UIPanelCollection
    {
        internal readonly List<UIPanelBase> List = new List<UIPanelBase>();
        private readonly object mOwner;

        internal UIPanelCollection(object owner)
        {
            mOwner = owner;
        }

        public void Add(UIPanelBase panel)
        {
            if (List.Contains(panel))
            {
                return;
            }
            List.Add(panel);
            UIPanelGroup g = mOwner as UIPanelGroup;
            if (g != null)
            {
                g.Controls.Add(panel);
            }
            else
            {
                panel.mManager = (UIPanelManager)mOwner;
            }
        }
    }

    public class UIPanelInnerContainer : Panel
    {
    }

    // A control strip used as a panel's caption; it shows the panel's text.
    public class UIPanelCaptionContainer : Panel
    {
        public UIPanel Panel { get; set; }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Panel == null ? height : Panel.CaptionHeight, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Panel != null)
            {
                Panel.PaintCaption(e.Graphics, ClientRectangle, Panel.Text);
            }
        }
    }

    // Keeps the dock layout (BeginPanelInfo/AddDockPanelInfo/EndPanelInfo) and applies it to the
    // panels by Id: root groups are docked in the container, nested panels get their tile sizes.
    public class UIPanelManager : Component, ISupportInitialize
    {
        private class Info
        {
            public PanelGroupStyle? Style;
            public PanelDockStyle Dock;
            public Size Size;
            public int Length;
            public bool Root;
        }

        private readonly Dictionary<Guid, Info> mInfo = new Dictionary<Guid, Info>();

        public UIPanelManager(IContainer container)
        {
            container.Add(this);
            Panels = new UIPanelCollection(this);
        }

        public event PanelActionEventHandler PanelAutoHideChanged;

        public Control ContainerControl { get; set; }
        public UIPanelCollection Panels { get; }
        public PanelSettings DefaultPanelSettings { get; } = new PanelSettings();
        public TabbedMdiSettings TabbedMdiSettings { get; } = new TabbedMdiSettings();
        public ImageList ImageList { get; set; }
        public ImageList LargeImageList { get; set; }
        public Stream LayoutStream { get; set; }

        public void BeginPanelInfo()
        {
            mInfo.Clear();
        }

        /// <summary>
        /// The visible argument is ignored in this stub, so layout info never closes or hides a
        /// panel, unlike Janus, which applies it when the layout is loaded.
        /// </summary>
        public void AddDockPanelInfo(Guid id, PanelGroupStyle style, PanelDockStyle dock, bool visible, Size size, bool b)
        {
            mInfo[id] = new Info { Style = style, Dock = dock, Size = size, Root = true };
        }

        public void AddDockPanelInfo(Guid id, Guid parentId, PanelGroupStyle style, bool visible, int size, bool b)
        {
            mInfo[id] = new Info { Style = style, Length = size };
        }

        public void AddDockPanelInfo(Guid id, Guid parentId, int size, bool b)
        {
            mInfo[id] = new Info { Length = size };
        }

        /// <summary>
        /// Floating layout entries are dropped in this stub, so no panel is ever floated, whereas
        /// Janus shows such panels in floating windows.
        /// </summary>
        public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool b)
        {
        }

        public void AddFloatingPanelInfo(Guid id, PanelGroupStyle style, bool visible, Point location, Size size, bool b)
        {
        }

        public void EndPanelInfo()
        {
            Apply();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Apply();
        }

        internal void OnPanelAutoHideChanged(UIPanelGroup group)
        {
            PanelAutoHideChanged?.Invoke(this, new PanelActionEventArgs(group));
        }

        private void Apply()
        {
            foreach (UIPanelBase p in Panels.List)
            {
                Apply(p);
            }
        }

        private void Apply(UIPanelBase p)
        {
            Info i;
            UIPanelGroup g = p as UIPanelGroup;
            if (mInfo.TryGetValue(p.Id, out i))
            {
                if (g != null && i.Style.HasValue)
                {
                    g.mStyle = i.Style.Value == PanelGroupStyle.Default ? PanelGroupStyle.HorizontalTiles : i.Style.Value;
                }
                if (i.Root)
                {
                    p.Dock = i.Dock == PanelDockStyle.Right ? DockStyle.Right : i.Dock == PanelDockStyle.Bottom ? DockStyle.Bottom : DockStyle.Fill;
                    if (g != null && p.Dock == DockStyle.Right)
                    {
                        g.Width = i.Size.Width;
                    }
                    else if (g != null && p.Dock == DockStyle.Bottom)
                    {
                        g.Height = i.Size.Height;
                    }
                    if (g != null)
                    {
                        g.UpdateSplitter();
                    }
                }
                else
                {
                    p.mWant = i.Length;
                }
            }
            if (g != null)
            {
                foreach (UIPanelBase c in g.Panels.List)
                {
                    Apply(c);
                }
                g.PerformLayout();
            }
        }
    }
}
