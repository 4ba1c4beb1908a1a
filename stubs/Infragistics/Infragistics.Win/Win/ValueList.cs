// Stand-in for the Infragistics WinForms controls: ValueList, a list of (data value, display text) items
// that grid columns, combo editors and combo tools drop down.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
    public class ValueList
    {
        public ValueList() { ValueListItems = new ValueListItemsCollection(this); }

        public ValueListItemsCollection ValueListItems { get; }

        public ValueListDisplayStyle DisplayStyle { get; set; }

        /// <summary>Index of the first item whose display text equals the text (ignoring case), or -1.</summary>
        public int FindStringExact(string text)
        {
            for (int i = 0; i < ValueListItems.Count; i++)
                if (string.Equals(ValueListItems[i].DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
                    return i;
            return -1;
        }

        /// <summary>The item holding the data value, or null.</summary>
        internal ValueListItem FindByDataValue(object value)
        {
            foreach (ValueListItem item in ValueListItems)
                if (Equals(item.DataValue, value) || (item.DataValue != null && value != null && item.DataValue.ToString() == value.ToString() && item.DataValue.GetType() == value.GetType()))
                    return item;
            return null;
        }

        /// <summary>The text shown for a data value: the item's display text, else the value itself.</summary>
        internal string GetText(object value)
        {
            var item = FindByDataValue(value);
            return item != null ? item.DisplayText : value?.ToString() ?? "";
        }

        internal event EventHandler ItemsChanged;

        internal void OnItemsChanged() => ItemsChanged?.Invoke(this, EventArgs.Empty);
    }

    public class ValueListItem
    {
        public ValueListItem() { }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }

        public string DisplayText { get; set; }

        public object Tag { get; set; }

        public override string ToString() => DisplayText ?? DataValue?.ToString() ?? "";
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>
    {
        readonly ValueList owner;
        readonly List<ValueListItem> items = new List<ValueListItem>();

        internal ValueListItemsCollection(ValueList owner) { this.owner = owner; }

        public int Count => items.Count;

        public ValueListItem this[int index] => items[index];

        public ValueListItem Add(object dataValue, string displayText) => Add(new ValueListItem(dataValue, displayText));

        public ValueListItem Add(object dataValue) => Add(new ValueListItem(dataValue, dataValue?.ToString()));

        public ValueListItem Add(ValueListItem item)
        {
            items.Add(item);
            owner?.OnItemsChanged();
            return item;
        }

        public void Clear()
        {
            items.Clear();
            owner?.OnItemsChanged();
        }

        public IEnumerator<ValueListItem> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
