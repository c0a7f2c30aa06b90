// Stand-in for the Janus GridEX grid (outside code that can't be had): filter conditions evaluated on data rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Janus.Windows.GridEX
{
    // A leaf (column, operator, value) and/or a list of child conditions, joined left to right.
    public class GridEXFilterCondition
    {
        public GridEXFilterCondition()
        {
            Conditions = new GridEXFilterConditionCollection();
        }

        public GridEXFilterCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1) : this()
        {
            Column = column;
            ConditionOperator = conditionOperator;
            Value1 = value1;
        }

        public GridEXColumn Column { get; set; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public LogicalOperator LogicalOperator { get; set; }
        public GridEXFilterConditionCollection Conditions { get; }

        public void AddCondition(LogicalOperator logicalOperator, GridEXFilterCondition condition)
        {
            condition.LogicalOperator = logicalOperator;
            Conditions.Add(condition);
        }

        public GridEXFilterCondition Clone()
        {
            GridEXFilterCondition c = new GridEXFilterCondition(Column, ConditionOperator, Value1);
            c.LogicalOperator = LogicalOperator;
            foreach (GridEXFilterCondition child in Conditions)
            {
                c.Conditions.Add(child.Clone());
            }
            return c;
        }

        // True when the row passes; an empty condition passes every row.
        public bool Evaluate(DataRow row)
        {
            bool result = true;
            bool first = true;
            if (Column != null)
            {
                result = Match(row[Column.Key]);
                first = false;
            }
            foreach (GridEXFilterCondition child in Conditions)
            {
                if (first)
                {
                    result = child.Evaluate(row);
                    first = false;
                }
                else if (child.LogicalOperator == LogicalOperator.And)
                {
                    result = result && child.Evaluate(row);
                }
                else
                {
                    result = result || child.Evaluate(row);
                }
            }
            return result;
        }

        private bool Match(object value)
        {
            string text = (value == null || value == DBNull.Value) ? "" : Convert.ToString(value);
            string cmp = Convert.ToString(Value1) ?? "";
            CompareInfo ci = CultureInfo.CurrentCulture.CompareInfo;
            switch (ConditionOperator)
            {
                case ConditionOperator.Contains:
                    return ci.IndexOf(text, cmp, CompareOptions.IgnoreCase) >= 0;
                case ConditionOperator.NotContains:
                    return ci.IndexOf(text, cmp, CompareOptions.IgnoreCase) < 0;
                case ConditionOperator.BeginsWith:
                    return ci.IsPrefix(text, cmp, CompareOptions.IgnoreCase);
                case ConditionOperator.NotBeginsWith:
                    return !ci.IsPrefix(text, cmp, CompareOptions.IgnoreCase);
                case ConditionOperator.EndsWith:
                    return ci.IsSuffix(text, cmp, CompareOptions.IgnoreCase);
                case ConditionOperator.NotEndsWith:
                    return !ci.IsSuffix(text, cmp, CompareOptions.IgnoreCase);
                case ConditionOperator.IsEmpty:
                    return text == "";
                case ConditionOperator.NotIsEmpty:
                    return text != "";
                case ConditionOperator.Equal:
                    return Compare(value, text, cmp) == 0;
                case ConditionOperator.NotEqual:
                    return Compare(value, text, cmp) != 0;
                case ConditionOperator.GreaterThan:
                    return Compare(value, text, cmp) > 0;
                case ConditionOperator.GreaterThanOrEqualTo:
                    return Compare(value, text, cmp) >= 0;
                case ConditionOperator.LessThan:
                    return Compare(value, text, cmp) < 0;
                default:
                    return Compare(value, text, cmp) <= 0;
            }
        }

        // Numbers and dates compare by value, everything else as text ignoring case.
        private static int Compare(object value, string text, string cmp)
        {
            double d1, d2;
            DateTime t2;
            if (value is DateTime && DateTime.TryParse(cmp, out t2))
            {
                return ((DateTime)value).CompareTo(t2);
            }
            if (!(value is string) && double.TryParse(text, out d1) && double.TryParse(cmp, out d2))
            {
                return d1.CompareTo(d2);
            }
            return string.Compare(text, cmp, StringComparison.CurrentCultureIgnoreCase);
        }
    }

    public class GridEXFilterConditionCollection : IEnumerable
    {
        private readonly List<GridEXFilterCondition> mList = new List<GridEXFilterCondition>();

        public int Count { get { return mList.Count; } }
        public GridEXFilterCondition this[int index] { get { return mList[index]; } }

        public void Add(GridEXFilterCondition condition)
        {
            mList.Add(condition);
        }

        public IEnumerator GetEnumerator()
        {
            return mList.GetEnumerator();
        }
    }
}
