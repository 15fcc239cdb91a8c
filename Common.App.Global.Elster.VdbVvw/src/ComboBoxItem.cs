/*
 * Pairs a displayed value with an optional tag; the list shows the value's text.
 */
namespace Common.App.Global.Elster.VdbVvw
{
    public sealed class ComboBoxItem
    {
        public object Value { get; private set; }
        public object Tag { get; set; }

        public ComboBoxItem(object value)
        {
            Value = value;
        }

        public override string ToString()
        {
            // Value must be non-null here.
            return Value.ToString();
        }
    }
}
