// Stand-in for the DevExpress repository editors that grid columns and bar items use
// (DevExpress.XtraEditors.Repository, .Controls.LookUpColumnInfo, .Mask): they hold the
// editor settings; the grid stand-in reads them to show and parse cell values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public abstract partial class RepositoryItem : Component
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }

        /// <summary>The text the editor shows for a value.</summary>
        public virtual string GetDisplayText(object value)
        {
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>The value for a text the user entered, converted to the given type.</summary>
        public virtual object ParseEditValue(string text, Type targetType)
        {
            if (targetType == null || targetType == typeof(string) || targetType == typeof(object))
                return text;
            var type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (string.IsNullOrEmpty(text))
                return type == targetType && type.IsValueType ? Activator.CreateInstance(type) : null;
            return TypeDescriptor.GetConverter(type).ConvertFromString(text);
        }
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public partial class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public bool IsFloatValue { get; set; } = true;
    }

    /// <summary>A drop-down list: the values of <see cref="ValueMember"/> shown as <see cref="DisplayMember"/>.</summary>
    public partial class RepositoryItemLookUpEdit : RepositoryItem
    {
        public object DataSource { get; set; }
        public int DropDownRows { get; set; } = 7;
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        /// <summary>
        /// This stays empty by default here, so a null value shows as a blank cell, whereas
        /// DevExpress starts NullText as "[EditValue is null]".
        /// </summary>
        public string NullText { get; set; } = string.Empty;
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

        /// <summary>The (value, text) pairs of the data source.</summary>
        public IList<KeyValuePair<object, string>> GetItems()
        {
            var items = new List<KeyValuePair<object, string>>();
            var list = DataSource as IEnumerable;
            if (list == null)
                return items;
            foreach (var row in list)
                items.Add(new KeyValuePair<object, string>(Member(row, ValueMember), Convert.ToString(Member(row, DisplayMember))));
            return items;
        }

        public override string GetDisplayText(object value)
        {
            foreach (var item in GetItems())
                if (Equals(item.Key, value) || (item.Key != null && value != null && item.Key.ToString() == value.ToString()))
                    return item.Value;
            return value == null ? NullText : string.Empty;
        }

        public override object ParseEditValue(string text, Type targetType)
        {
            foreach (var item in GetItems())
                if (item.Value == text)
                    return item.Key;
            return null;
        }

        private static object Member(object row, string name)
        {
            if (string.IsNullOrEmpty(name))
                return row;
            var prop = TypeDescriptor.GetProperties(row)[name];
            return prop == null ? null : prop.GetValue(row);
        }
    }

    public partial class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items) { base.AddRange(items); }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public partial class LookUpColumnInfo
    {
        public LookUpColumnInfo() { }
        public LookUpColumnInfo(string fieldName, string caption) { FieldName = fieldName; Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
    }

    public partial class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
        public void AddRange(LookUpColumnInfo[] columns) { base.AddRange(columns); }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime, RegEx, Regular, Simple }

    public partial class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool UseMaskAsDisplayFormat { get; set; }

        /// <summary>Whether a text fits the mask (only regular-expression masks are checked).</summary>
        public bool IsMatch(string text)
        {
            if (MaskType != MaskType.RegEx || string.IsNullOrEmpty(EditMask))
                return true;
            return System.Text.RegularExpressions.Regex.IsMatch(text ?? string.Empty, "^(?:" + EditMask + ")$");
        }
    }
}
