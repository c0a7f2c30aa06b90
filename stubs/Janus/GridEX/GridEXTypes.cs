// Stand-in for the Janus GridEX grid (outside code that can't be had): enums, event arguments and delegates.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// Declares the grid's enums, row event-argument classes and their handler delegates. The
    /// argument classes only carry the row or mouse button passed to their constructors.
    /// InheritableBoolean here re-exposes the True and False constants of the UI namespace's enum
    /// of that name.
    /// </summary>
    public enum RowType { Record, GroupHeader, FilterRow }
    public enum ColumnType { Text, Image }
    public enum TextAlignment { Near, Center, Far, Empty }
    public enum FilterMode { None, Automatic, FilteredItemsOnly }
    public enum EditType { NoEdit, TextBox, Combo, DropDownList, MultiColumnDropDown }
    public enum FilterEditType { NoEdit, TextBox, Combo, DropDownList }
    public enum SortOrder { Ascending, Descending }
    public enum VisualStyle { Standard, Office2003, Office2007, Office2010 }
    public enum GroupMode { Expanded, Collapsed }
    public enum TabKeyBehavior { ColumnNavigation, ControlNavigation }
    public enum LogicalOperator { And, Or }
    public enum ConditionOperator
    {
        Equal, NotEqual, GreaterThan, GreaterThanOrEqualTo, LessThan, LessThanOrEqualTo,
        Contains, NotContains, IsEmpty, NotIsEmpty, BeginsWith, NotBeginsWith, EndsWith, NotEndsWith
    }

    // frmMain.Commands.cs names InheritableBoolean without importing Janus.Windows.UI: constants of that enum.
    public static class InheritableBoolean
    {
        public const Janus.Windows.UI.InheritableBoolean True = Janus.Windows.UI.InheritableBoolean.True;
        public const Janus.Windows.UI.InheritableBoolean False = Janus.Windows.UI.InheritableBoolean.False;
    }

    public class RowLoadEventArgs : EventArgs
    {
        public RowLoadEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class RowDragEventArgs : EventArgs
    {
        public RowDragEventArgs(MouseButtons button) { Button = button; }
        public MouseButtons Button { get; }
    }

    public class RowActionEventArgs : EventArgs
    {
        public RowActionEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class RowActionCancelEventArgs : CancelEventArgs
    {
        public RowActionCancelEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public delegate void RowLoadEventHandler(object sender, RowLoadEventArgs e);
    public delegate void RowDragEventHandler(object sender, RowDragEventArgs e);
    public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);
    public delegate void RowActionCancelEventHandler(object sender, RowActionCancelEventArgs e);
}
