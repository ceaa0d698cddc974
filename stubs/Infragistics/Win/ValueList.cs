// Stand-in for Infragistics.Win ValueListItem and its collection: the items of an UltraComboEditor.
using System.Collections.ObjectModel;

namespace Infragistics.Win
{
    public class ValueListItem
    {
        internal ValueListItem(object dataValue) { DataValue = dataValue; }
        internal object DataValue { get; private set; }
        public string DisplayText { get { return DataValue == null ? "" : DataValue.ToString(); } }
        // ComboBox matching (FindString, FindStringExact) goes through ToString.
        public override string ToString() { return DisplayText; }
    }

    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        public ValueListItem Add(object dataValue)
        {
            ValueListItem item = new ValueListItem(dataValue);
            base.Add(item);
            return item;
        }
    }
}
