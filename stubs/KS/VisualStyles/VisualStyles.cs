// Stand-in for the KS visual styles library (outside code that can't be had): a style is a set of colours for the forms, menus, toolbars and Janus panel captions.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;

namespace KS.VisualStyles
{
    public enum JanusStyle
    {
        Studio2010,
        Office2010Blue,
        Office2010Silver,
        Office2010Black,
        VistaBlue
    }

    public interface IVisualStyleMenuHandler
    {
        object GetRegValue(string regkey, object defaultValue);
        void SaveRegValue(string regkey, object value);
        string GetCurrentGUIStyle();
        void SetCurrentGUIStyle(string style);
    }

    // Base form of the program's windows; its manager styles the dialogs the window registers.
    public class VistaWindow : Form
    {
        internal readonly List<VisualStyleManager> mAddedTo = new List<VisualStyleManager>();
        protected internal readonly VisualStyleManager VisualStyleManager1 = new VisualStyleManager();

        protected void RemoveStyles()
        {
            foreach (VisualStyleManager m in mAddedTo.ToArray())
            {
                m.RemoveControl(this);
            }
            VisualStyleManager1.Clear();
        }
    }

    // Applies the current style to the registered controls (forms with their children) and to all
    // menus, toolbars and status bars through the ToolStrip renderer.
    public class VisualStyleManager
    {
        private class Colors : ProfessionalColorTable
        {
            public readonly Color Back, Bar, Caption, Highlight;

            public Colors(Color back, Color bar, Color caption, Color highlight)
            {
                Back = back;
                Bar = bar;
                Caption = caption;
                Highlight = highlight;
            }

            public override Color MenuStripGradientBegin { get { return Bar; } }
            public override Color MenuStripGradientEnd { get { return Bar; } }
            public override Color ToolStripGradientBegin { get { return Bar; } }
            public override Color ToolStripGradientMiddle { get { return Bar; } }
            public override Color ToolStripGradientEnd { get { return Bar; } }
            public override Color ToolStripBorder { get { return Bar; } }
            public override Color StatusStripGradientBegin { get { return Bar; } }
            public override Color StatusStripGradientEnd { get { return Bar; } }
            public override Color ToolStripDropDownBackground { get { return Back; } }
            public override Color ImageMarginGradientBegin { get { return Bar; } }
            public override Color ImageMarginGradientMiddle { get { return Bar; } }
            public override Color ImageMarginGradientEnd { get { return Bar; } }
            public override Color MenuItemSelected { get { return Highlight; } }
            public override Color MenuItemSelectedGradientBegin { get { return Highlight; } }
            public override Color MenuItemSelectedGradientEnd { get { return Highlight; } }
            public override Color MenuItemPressedGradientBegin { get { return Back; } }
            public override Color MenuItemPressedGradientMiddle { get { return Back; } }
            public override Color MenuItemPressedGradientEnd { get { return Back; } }
            public override Color MenuItemBorder { get { return Caption; } }
            public override Color MenuBorder { get { return Caption; } }
            public override Color ButtonSelectedHighlight { get { return Highlight; } }
            public override Color ButtonSelectedGradientBegin { get { return Highlight; } }
            public override Color ButtonSelectedGradientMiddle { get { return Highlight; } }
            public override Color ButtonSelectedGradientEnd { get { return Highlight; } }
            public override Color ButtonSelectedBorder { get { return Caption; } }
            public override Color ButtonCheckedGradientBegin { get { return Highlight; } }
            public override Color ButtonCheckedGradientMiddle { get { return Highlight; } }
            public override Color ButtonCheckedGradientEnd { get { return Highlight; } }
            public override Color CheckBackground { get { return Highlight; } }
        }

        private static readonly Dictionary<JanusStyle, Colors> sStyles = new Dictionary<JanusStyle, Colors>
        {
            { JanusStyle.Studio2010, new Colors(Color.FromArgb(214, 219, 233), Color.FromArgb(188, 199, 216), Color.FromArgb(77, 96, 130), Color.FromArgb(255, 236, 181)) },
            { JanusStyle.Office2010Blue, new Colors(Color.FromArgb(223, 233, 245), Color.FromArgb(207, 221, 238), Color.FromArgb(160, 190, 226), Color.FromArgb(255, 231, 162)) },
            { JanusStyle.Office2010Silver, new Colors(Color.FromArgb(240, 241, 242), Color.FromArgb(227, 230, 233), Color.FromArgb(190, 196, 203), Color.FromArgb(255, 231, 162)) },
            { JanusStyle.Office2010Black, new Colors(Color.FromArgb(190, 190, 190), Color.FromArgb(160, 160, 160), Color.FromArgb(60, 60, 60), Color.FromArgb(255, 231, 162)) },
            { JanusStyle.VistaBlue, new Colors(Color.FromArgb(233, 240, 248), Color.FromArgb(216, 228, 242), Color.FromArgb(89, 135, 214), Color.FromArgb(193, 220, 252)) }
        };

        private readonly Dictionary<Control, bool> mControls = new Dictionary<Control, bool>();
        private JanusStyle mStyle = JanusStyle.Studio2010;

        internal JanusStyle Style
        {
            get { return mStyle; }
            set
            {
                mStyle = value;
                ToolStripManager.Renderer = new ToolStripProfessionalRenderer(sStyles[value]);
                foreach (KeyValuePair<Control, bool> p in new List<KeyValuePair<Control, bool>>(mControls))
                {
                    Apply(p.Key, p.Value);
                }
            }
        }

        // A control takes the current style; adding it again only re-applies it.
        public void AddControl(Control control, bool addChildControls)
        {
            if (!mControls.ContainsKey(control))
            {
                control.Disposed += (s, e) => RemoveControl(control);
                Form f = control as Form;
                if (f != null)
                {
                    f.Load += (s, e) =>
                    {
                        if (mControls.ContainsKey(f))
                        {
                            Apply(f, mControls[f]);
                        }
                    };
                }
                VistaWindow w = control as VistaWindow;
                if (w != null)
                {
                    w.mAddedTo.Add(this);
                }
            }
            mControls[control] = addChildControls;
            Apply(control, addChildControls);
        }

        internal void RemoveControl(Control control)
        {
            mControls.Remove(control);
            VistaWindow w = control as VistaWindow;
            if (w != null)
            {
                w.mAddedTo.Remove(this);
            }
        }

        internal void Clear()
        {
            foreach (Control c in new List<Control>(mControls.Keys))
            {
                RemoveControl(c);
            }
        }

        private void Apply(Control control, bool children)
        {
            Colors c = sStyles[mStyle];
            if (control is Form)
            {
                control.BackColor = c.Back;
            }
            Walk(control, children, c);
        }

        private static void Walk(Control control, bool children, Colors c)
        {
            UIPanelGroup g = control as UIPanelGroup;
            if (g != null)
            {
                g.ActiveCaptionFormatStyle.BackColor = c.Caption;
            }
            // Mono draws a disabled button's text in a dark shade of its back colour, which on a tinted form looks
            // enabled; a grey face of the same brightness keeps disabled buttons grey.
            if (control is Button && control.BackColor == c.Back)
            {
                int l = (int)(c.Back.GetBrightness() * 255);
                control.BackColor = Color.FromArgb(l, l, l);
            }
            control.Invalidate();
            if (children)
            {
                foreach (Control child in control.Controls)
                {
                    Walk(child, true, c);
                }
            }
        }
    }

    // Fills the GUI styles menu with one checked command per style; choosing one applies it to the
    // window and its registered dialogs, and the handler keeps the choice.
    public class VisualStyleMenuHandler
    {
        private const string KeyPrefix = "GUIStyle";
        private readonly List<UICommand> mCommands = new List<UICommand>();
        private IVisualStyleMenuHandler mHandler;
        private VistaWindow mForm;

        public void Initialize(Form form, UICommandManager manager, UICommandBar menuBar, UICommand stylesMenu)
        {
            mHandler = (IVisualStyleMenuHandler)form;
            mForm = (VistaWindow)form;
            JanusStyle current = Parse(mHandler.GetCurrentGUIStyle());
            foreach (JanusStyle s in Enum.GetValues(typeof(JanusStyle)))
            {
                UICommand cmd = new UICommand(KeyPrefix + s, s.ToString());
                manager.Commands.Add(cmd);
                stylesMenu.Commands.Add(cmd);
                cmd.Click += Style_Click;
                mCommands.Add(cmd);
            }
            mForm.VisualStyleManager1.AddControl(form, true);
            SelectStyle(current);
        }

        private void Style_Click(object sender, CommandEventArgs e)
        {
            JanusStyle s = Parse(((UICommand)sender).Key.Substring(KeyPrefix.Length));
            SelectStyle(s);
            mHandler.SetCurrentGUIStyle(s.ToString());
        }

        private void SelectStyle(JanusStyle style)
        {
            mForm.VisualStyleManager1.Style = style;
            foreach (UICommand cmd in mCommands)
            {
                cmd.Checked = cmd.Key == KeyPrefix + style ? InheritableBoolean.True : InheritableBoolean.False;
            }
        }

        private static JanusStyle Parse(string name)
        {
            JanusStyle s;
            return Enum.TryParse(name, true, out s) && Enum.IsDefined(typeof(JanusStyle), s) ? s : JanusStyle.Studio2010;
        }
    }
}
