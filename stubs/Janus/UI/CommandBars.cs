// Stand-in for the Janus command bars (outside code that can't be had): built on WinForms MenuStrip, ToolStrip and ContextMenuStrip.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.CommandBars
{
    /// <summary>
    /// Builds menus and toolbars out of WinForms strips from a tree of command objects. Setting a
    /// command's text, image, shortcut, kind, control, check, enabled or visible state, or adding
    /// to a collection, raises the static Changed event. Each UICommandBar listens for it and, once
    /// its handle exists, posts one Build per batch with BeginInvoke: it rebuilds its items after
    /// structural changes and otherwise only copies the current state onto them. CommandItems.Fill
    /// maps commands to ToolStrip items and Sync pushes state. Context menus refill themselves on
    /// every opening, and UIRebar resizes to fit its stacked bars.
    /// </summary>
    public enum CommandBarType
    {
        ToolBar,
        Menu
    }

    public enum CommandStyle
    {
        Default,
        Text
    }

    public enum CommandType
    {
        Command,
        Separator,
        ToggleButton,
        Control,
        ImageAndText
    }

    public enum ContentAlignment
    {
        MiddleRight
    }

    public enum DropDownButtonStyle
    {
        Default,
        ComboStyle
    }

    public enum TextImageRelation
    {
        ImageBeforeText
    }

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(UICommand command)
        {
            Command = command;
        }

        public UICommand Command { get; }
    }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    // A command is a model object: "instances" on bars and menus share the state and Click of the
    // "master" of the same key in the manager's Commands.
    public class UICommand
    {
        internal static event Action<bool> Changed;
        private InheritableBoolean mChecked = InheritableBoolean.False;
        private InheritableBoolean mEnabled = InheritableBoolean.True;
        private InheritableBoolean mVisible = InheritableBoolean.True;
        private string mText;
        private int mImageIndex = -1;
        private Shortcut mShortcut;
        private CommandType mCommandType;
        private Control mControl;
        internal UICommandCollection mIn;
        internal ToolStripControlHost mHost;

        public UICommand(string key)
        {
            Key = key;
            Commands = new UICommandCollection(this);
        }

        public UICommand(string key, string text) : this(key)
        {
            mText = text;
        }

        public UICommand(string key, string text, int imageIndex, Shortcut shortcut) : this(key, text)
        {
            mImageIndex = imageIndex;
            mShortcut = shortcut;
        }

        public event CommandEventHandler Click;

        public string Key { get; }
        public string Name { get; set; }
        public UICommandCollection Commands { get; }
        public string ToolTipText { get; set; }
        public int ControlWidth { get; set; }
        public DropDownButtonStyle DropDownButtonStyle { get; set; }
        public InheritableBoolean ShowTextInContainers { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public TextImageRelation TextImageRelation { get; set; }

        public string Text
        {
            get { return mText; }
            set { mText = value; OnChanged(false); }
        }

        public int ImageIndex
        {
            get { return mImageIndex; }
            set { mImageIndex = value; OnChanged(false); }
        }

        public Shortcut Shortcut
        {
            get { return mShortcut; }
            set { mShortcut = value; OnChanged(false); }
        }

        public CommandType CommandType
        {
            get { return mCommandType; }
            set { mCommandType = value; OnChanged(true); }
        }

        public Control Control
        {
            get { return mControl; }
            set { mControl = value; mHost = null; OnChanged(true); }
        }

        public InheritableBoolean Checked
        {
            get { return Master.mChecked; }
            set { Master.mChecked = value; OnChanged(false); }
        }

        public InheritableBoolean Enabled
        {
            get { return Master.mEnabled; }
            set { Master.mEnabled = value; OnChanged(false); }
        }

        public InheritableBoolean Visible
        {
            get { return Master.mVisible; }
            set { Master.mVisible = value; OnChanged(false); }
        }

        internal UICommandManager Manager
        {
            get { return mIn == null ? null : mIn.Manager; }
        }

        internal UICommand Master
        {
            get
            {
                UICommandManager mgr = Manager;
                UICommand m = mgr == null ? null : mgr.Commands[Key];
                return m ?? this;
            }
        }

        internal string DisplayText
        {
            get { return string.IsNullOrEmpty(mText) ? Master.mText : mText; }
        }

        internal Image DisplayImage
        {
            get
            {
                int i = mImageIndex >= 0 ? mImageIndex : Master.mImageIndex;
                UICommandManager mgr = Manager;
                ImageList list = mgr == null ? null : mgr.ImageList;
                return list != null && i >= 0 && i < list.Images.Count ? list.Images[i] : null;
            }
        }

        internal static void OnChanged(bool structure)
        {
            Changed?.Invoke(structure);
        }

        internal void PerformClick()
        {
            UICommand m = Master;
            m.Click?.Invoke(m, new CommandEventArgs(m));
        }
    }

    public class UICommandCollection : IEnumerable
    {
        internal readonly List<UICommand> List = new List<UICommand>();
        private readonly object mOwner;

        internal UICommandCollection(object owner)
        {
            mOwner = owner;
        }

        public UICommand this[string key]
        {
            get { return List.Find(c => c.Key == key); }
        }

        internal UICommandManager Manager
        {
            get
            {
                if (mOwner is UICommandManager)
                {
                    return (UICommandManager)mOwner;
                }
                if (mOwner is UICommandBar)
                {
                    return ((UICommandBar)mOwner).CommandManager;
                }
                if (mOwner is UIContextMenu)
                {
                    return ((UIContextMenu)mOwner).CommandManager;
                }
                return ((UICommand)mOwner).Manager;
            }
        }

        public void Add(UICommand command)
        {
            List.Add(command);
            if (command.mIn == null)
            {
                command.mIn = this;
            }
            UICommand.OnChanged(true);
        }

        public void AddRange(UICommand[] commands)
        {
            foreach (UICommand c in commands)
            {
                Add(c);
            }
        }

        public void AddSeparator()
        {
            UICommand c = new UICommand("Separator");
            c.CommandType = CommandType.Separator;
            Add(c);
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class UICommandManager : Component, ISupportInitialize
    {
        private UIRebar mTop, mBottom, mLeft, mRight;

        public UICommandManager(IContainer container)
        {
            container.Add(this);
            Commands = new UICommandCollection(this);
        }

        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean ShowAddRemoveButton { get; set; }
        public Guid Id { get; set; }
        public ImageList ImageList { get; set; }
        public Control ContainerControl { get; set; }
        public UICommandCollection Commands { get; }
        public UICommandBarCollection CommandBars { get; } = new UICommandBarCollection();
        public UIContextMenuCollection ContextMenus { get; } = new UIContextMenuCollection();
        public UIContextMenu EditContextMenu { get; } = new UIContextMenu();

        public UIRebar TopRebar
        {
            get { return mTop; }
            set { mTop = Dock(value, DockStyle.Top); }
        }

        public UIRebar BottomRebar
        {
            get { return mBottom; }
            set { mBottom = Dock(value, DockStyle.Bottom); }
        }

        public UIRebar LeftRebar
        {
            get { return mLeft; }
            set { mLeft = Dock(value, DockStyle.Left); }
        }

        public UIRebar RightRebar
        {
            get { return mRight; }
            set { mRight = Dock(value, DockStyle.Right); }
        }

        private static UIRebar Dock(UIRebar rebar, DockStyle dock)
        {
            rebar.Dock = dock;
            return rebar;
        }

        public void SetContextMenu(Control control, UIContextMenu menu)
        {
            if (menu.CommandManager == null)
            {
                menu.CommandManager = this;
            }
            control.ContextMenuStrip = menu.Strip;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UICommandBarCollection
    {
        internal readonly List<UICommandBar> List = new List<UICommandBar>();

        public void AddRange(UICommandBar[] bars)
        {
            List.AddRange(bars);
        }
    }

    public class UIContextMenuCollection
    {
        internal readonly List<UIContextMenu> List = new List<UIContextMenu>();

        public void AddRange(UIContextMenu[] menus)
        {
            List.AddRange(menus);
        }
    }

    // Turns commands into ToolStrip items; the pairs are kept so state changes can be shown.
    internal static class CommandItems
    {
        // A menu whose open drop-down still runs a shortcut pressed meanwhile (Mono gives an open menu every key).
        private class CommandMenuItem : ToolStripMenuItem
        {
            protected override ToolStripDropDown CreateDefaultDropDown()
            {
                return new ShortcutDropDown { OwnerItem = this };
            }
        }

        private class ShortcutDropDown : ToolStripDropDownMenu
        {
            protected override bool ProcessCmdKey(ref Message m, Keys keyData)
            {
                ToolStripItem root = OwnerItem;
                while (root.OwnerItem != null)
                {
                    root = root.OwnerItem;
                }
                ToolStripMenuItem item = Find(root.Owner.Items, keyData);
                if (item == null)
                {
                    return base.ProcessCmdKey(ref m, keyData);
                }
                ((ToolStripDropDownItem)root).HideDropDown();
                item.PerformClick();
                return true;
            }

            private static ToolStripMenuItem Find(ToolStripItemCollection items, Keys keys)
            {
                foreach (ToolStripItem i in items)
                {
                    ToolStripMenuItem mi = i as ToolStripMenuItem;
                    if (mi == null)
                    {
                        continue;
                    }
                    if (mi.ShortcutKeys == keys && mi.Enabled)
                    {
                        return mi;
                    }
                    ToolStripMenuItem found = mi.HasDropDownItems ? Find(mi.DropDownItems, keys) : null;
                    if (found != null)
                    {
                        return found;
                    }
                }
                return null;
            }
        }

        public static void Fill(ToolStripItemCollection items, UICommandCollection commands, bool toolbar, CommandStyle style, List<KeyValuePair<ToolStripItem, UICommand>> track)
        {
            foreach (UICommand c in commands.List)
            {
                if (c.CommandType == CommandType.Separator)
                {
                    items.Add(Track(new ToolStripSeparator(), c, track));
                    continue;
                }
                if (c.CommandType == CommandType.Control && c.Control != null)
                {
                    if (toolbar && c.ShowTextInContainers == InheritableBoolean.True)
                    {
                        items.Add(Track(new ToolStripLabel(), c, track));
                    }
                    if (c.mHost == null)
                    {
                        c.mHost = new ToolStripControlHost(c.Control);
                        c.mHost.AutoSize = false;
                        c.mHost.Width = c.ControlWidth > 0 ? c.ControlWidth : c.Control.Width;
                    }
                    items.Add(Track(c.mHost, c, track));
                    continue;
                }
                UICommandCollection sub = c.Commands.List.Count > 0 ? c.Commands : c.Master.Commands;
                ToolStripItem item;
                if (sub.List.Count > 0)
                {
                    ToolStripDropDownItem dd;
                    if (toolbar)
                    {
                        ToolStripSplitButton split = new ToolStripSplitButton();
                        split.ButtonClick += (s, e) => c.PerformClick();
                        dd = split;
                    }
                    else
                    {
                        dd = new CommandMenuItem();
                    }
                    Fill(dd.DropDownItems, sub, false, CommandStyle.Default, track);
                    item = dd;
                }
                else
                {
                    item = toolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
                    item.Click += (s, e) => c.PerformClick();
                }
                if (toolbar)
                {
                    item.DisplayStyle = style == CommandStyle.Text ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
                }
                items.Add(Track(item, c, track));
            }
        }

        private static ToolStripItem Track(ToolStripItem item, UICommand c, List<KeyValuePair<ToolStripItem, UICommand>> track)
        {
            track.Add(new KeyValuePair<ToolStripItem, UICommand>(item, c));
            Sync(item, c);
            return item;
        }

        public static void Sync(ToolStripItem item, UICommand c)
        {
            UICommand m = c.Master;
            bool vis = m.Visible != InheritableBoolean.False;
            if (item.Available != vis)
            {
                item.Available = vis;
            }
            bool en = m.Enabled != InheritableBoolean.False;
            if (item.Enabled != en)
            {
                item.Enabled = en;
            }
            if (item is ToolStripSeparator || item is ToolStripControlHost)
            {
                return;
            }
            string text = c.DisplayText;
            if (item.Text != text)
            {
                item.Text = text;
            }
            item.ToolTipText = c.ToolTipText ?? m.ToolTipText;
            Image img = c.DisplayImage;
            if (item.Image != img)
            {
                item.Image = img;
            }
            bool chk = m.Checked == InheritableBoolean.True;
            ToolStripMenuItem mi = item as ToolStripMenuItem;
            if (mi != null)
            {
                if (mi.Checked != chk)
                {
                    mi.Checked = chk;
                }
                Keys keys = (Keys)m.Shortcut;
                if (mi.ShortcutKeys != keys && mi.DropDownItems.Count == 0)
                {
                    try
                    {
                        mi.ShortcutKeys = keys;
                    }
                    catch (InvalidEnumArgumentException)
                    {
                        mi.ShortcutKeyDisplayString = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(keys);
                    }
                }
            }
            ToolStripButton b = item as ToolStripButton;
            if (b != null && b.Checked != chk)
            {
                b.Checked = chk;
            }
        }
    }

    // Menu bar (CommandBarType.Menu) or toolbar; rebuilt from its commands when they change.
    public class UICommandBar : MenuStrip, ISupportInitialize
    {
        private readonly List<KeyValuePair<ToolStripItem, UICommand>> mItems = new List<KeyValuePair<ToolStripItem, UICommand>>();
        private CommandBarType mType;
        private bool mDirty = true;
        private bool mPosted;

        public UICommandBar()
        {
            Commands = new UICommandCollection(this);
            UICommand.Changed += OnCommandsChanged;
        }

        public UICommandManager CommandManager { get; set; }
        public UICommandCollection Commands { get; }
        public CommandStyle CommandsStyle { get; set; }
        public InheritableBoolean AllowClose { get; set; }
        public InheritableBoolean AllowCustomize { get; set; }
        public InheritableBoolean AllowMerge { get; set; }
        public InheritableBoolean LockCommandBar { get; set; }
        public InheritableBoolean ShowAddRemoveButton { get; set; }
        public InheritableBoolean ShowCustomizeButton { get; set; }
        public bool FullRow { get; set; }
        public VisualStyle VisualStyle { get; set; }

        public CommandBarType CommandBarType
        {
            get { return mType; }
            set { mType = value; OnCommandsChanged(true); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Build();
        }

        protected override void Dispose(bool disposing)
        {
            UICommand.Changed -= OnCommandsChanged;
            base.Dispose(disposing);
        }

        private void OnCommandsChanged(bool structure)
        {
            if (structure)
            {
                mDirty = true;
            }
            if (!IsHandleCreated)
            {
                return;
            }
            if (!mPosted)
            {
                mPosted = true;
                BeginInvoke(new MethodInvoker(Build));
            }
        }

        // Runs once after a batch of changes: rebuilds the items if commands were added or changed
        // kind, else only shows the current state.
        private void Build()
        {
            mPosted = false;
            if (IsDisposed)
            {
                return;
            }
            if (!mDirty)
            {
                foreach (KeyValuePair<ToolStripItem, UICommand> p in mItems)
                {
                    CommandItems.Sync(p.Key, p.Value);
                }
                return;
            }
            mDirty = false;
            SuspendLayout();
            Items.Clear();
            mItems.Clear();
            CommandItems.Fill(Items, Commands, mType != CommandBarType.Menu, CommandsStyle, mItems);
            ResumeLayout();
        }
    }

    // Dock strip that stacks its command bars top to bottom in the order they were added.
    public class UIRebar : Panel, ISupportInitialize
    {
        public UIRebar()
        {
            Dock = DockStyle.Top;
        }

        public UICommandBarCollection CommandBars { get; } = new UICommandBarCollection();
        public UICommandManager CommandManager { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Dock = Dock == DockStyle.Left || Dock == DockStyle.Right ? DockStyle.Left : DockStyle.Top;
            Controls.SetChildIndex(e.Control, 0);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int size = 0;
            foreach (Control c in Controls)
            {
                if (c.Visible)
                {
                    size += c.Dock == DockStyle.Top ? c.Height : c.Width;
                }
            }
            if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
            {
                if (Height != size)
                {
                    Height = size;
                }
            }
            else if (Width != size)
            {
                Width = size;
            }
        }
    }

    public class UIContextMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip mStrip;

        public UIContextMenu()
        {
            Commands = new UICommandCollection(this);
        }

        public UICommandManager CommandManager { get; set; }
        public UICommandCollection Commands { get; }
        public string Key { get; set; }

        internal ContextMenuStrip Strip
        {
            get
            {
                if (mStrip == null)
                {
                    mStrip = new ContextMenuStrip();
                    mStrip.Opening += (s, e) =>
                    {
                        mStrip.Items.Clear();
                        CommandItems.Fill(mStrip.Items, Commands, false, CommandStyle.Default, new List<KeyValuePair<ToolStripItem, UICommand>>());
                        e.Cancel = mStrip.Items.Count == 0;
                    };
                }
                return mStrip;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
