// Stand-in for the Janus edit controls (outside code that can't be had): thin subclasses of the WinForms controls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.Dock;

namespace Janus.Windows.EditControls
{
    public enum ComboStyle
    {
        DropDown,
        DropDownList
    }

    public enum FrameStyle
    {
        Thin,
        Bottom
    }

    public class UIButton : Button
    {
        public bool HighlightActiveButton { get; set; }
        /// <summary>
        /// VisualStyle is only stored here and nothing draws with it, whereas in Janus it selects
        /// the control's look.
        /// </summary>
        public VisualStyle VisualStyle { get; set; }
    }

    public class UICheckBox : CheckBox
    {
        public Icon Icon { get; set; }
        public VisualStyle VisualStyle { get; set; }
    }

    public class UIRadioButton : RadioButton
    {
        public VisualStyle VisualStyle { get; set; }
    }

    public class UIGroupBox : GroupBox, ISupportInitialize
    {
        public FrameStyle FrameStyle { get; set; }
        public Icon Icon { get; set; }
        public Image Image { get; set; }
        public PanelVisualStyle VisualStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UIProgressBar : ProgressBar
    {
    }

    public class UIComboBoxItem
    {
        public UIComboBoxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; }
        public object Value { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    // The list items are text/value pairs, kept as UIComboBoxItem objects in the ComboBox.
    public class UIComboBoxItemCollection
    {
        private readonly ComboBox.ObjectCollection mItems;

        internal UIComboBoxItemCollection(ComboBox.ObjectCollection items)
        {
            mItems = items;
        }

        public int Count
        {
            get { return mItems.Count; }
        }

        public UIComboBoxItem this[string text]
        {
            get
            {
                foreach (UIComboBoxItem i in mItems)
                {
                    if (i.Text == text)
                    {
                        return i;
                    }
                }
                return null;
            }
        }

        public void Add(string text)
        {
            mItems.Add(new UIComboBoxItem(text, text));
        }

        public void Add(string text, object value)
        {
            mItems.Add(new UIComboBoxItem(text, value));
        }

        public void Clear()
        {
            mItems.Clear();
        }

        public bool Contains(string text)
        {
            return this[text] != null;
        }
    }

    public class UIComboBox : ComboBox
    {
        private bool mTyped;

        public UIComboBox()
        {
            Items = new UIComboBoxItemCollection(base.Items);
        }

        public new UIComboBoxItemCollection Items { get; }
        public ImageList ImageList { get; set; }
        public VisualStyle VisualStyle { get; set; }

        // The edit part: the ComboBox itself offers SelectAll and the selection members.
        public ComboBox TextBox
        {
            get { return this; }
        }

        public ComboStyle ComboStyle
        {
            get { return DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.DropDown; }
            set { DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        // Type-ahead: a typed prefix is completed with the first matching item, the rest selected.
        public bool AutoComplete { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            mTyped = AutoComplete && !char.IsControl(e.KeyChar);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            if (!mTyped)
            {
                return;
            }
            mTyped = false;
            string typed = Text;
            foreach (UIComboBoxItem i in base.Items)
            {
                if (typed.Length > 0 && i.Text.Length > typed.Length && i.Text.StartsWith(typed, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    Text = typed + i.Text.Substring(typed.Length);
                    Select(typed.Length, Text.Length - typed.Length);
                    return;
                }
            }
        }

        public new object SelectedValue
        {
            get
            {
                UIComboBoxItem i = SelectedItem as UIComboBoxItem;
                return i == null ? null : i.Value;
            }
            set
            {
                for (int n = 0; n < base.Items.Count; n++)
                {
                    if (Equals(((UIComboBoxItem)base.Items[n]).Value, value))
                    {
                        SelectedIndex = n;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }
    }
}
