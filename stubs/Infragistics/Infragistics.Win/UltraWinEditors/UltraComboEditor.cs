// Stand-in for the Infragistics WinForms controls: UltraComboEditor (Infragistics.Win.UltraWinEditors), the
// framework's ComboBox holding value list items, filled from Items or from a bound DataSource with its
// DisplayMember and ValueMember; Value is the data value of the selected item.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        readonly ValueList list = new ValueList();
        object dataSource;
        string displayMember, valueMember;
        object unmatchedValue;
        bool filling;

        public UltraComboEditor()
        {
            base.DropDownStyle = ComboBoxStyle.DropDown;
            list.ItemsChanged += (s, e) => Fill();
        }

        /// <summary>The items (data value and display text).</summary>
        public new ValueListItemsCollection Items => list.ValueListItems;

        public new ValueListItem SelectedItem
        {
            get => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
            set => SelectedIndex = value == null ? -1 : IndexOf(value);
        }

        int IndexOf(ValueListItem item)
        {
            for (int i = 0; i < Items.Count; i++)
                if (ReferenceEquals(Items[i], item)) return i;
            return -1;
        }

        /// <summary>A list whose rows become the items: DisplayMember gives the text, ValueMember the data value.</summary>
        public new object DataSource { get => dataSource; set { dataSource = value; FillFromSource(); } }

        public new string DisplayMember { get => displayMember; set { displayMember = value; FillFromSource(); } }

        public new string ValueMember { get => valueMember; set { valueMember = value; FillFromSource(); } }

        /// <summary>The data value of the selected item; set, it selects the item with that value (or that row).</summary>
        public object Value
        {
            get
            {
                var item = SelectedItem;
                if (item != null) return item.DataValue;
                return unmatchedValue ?? (base.DropDownStyle == ComboBoxStyle.DropDownList || Text.Length == 0 ? null : Text);
            }
            set
            {
                int index = -1;
                for (int i = 0; i < Items.Count && index < 0; i++)
                    if (Equals(Items[i].DataValue, value) || (value != null && Equals(rows != null && i < rows.Count ? rows[i] : null, value)))
                        index = i;
                unmatchedValue = index < 0 ? value : null;
                SelectedIndex = index;
                if (index < 0 && value != null && base.DropDownStyle != ComboBoxStyle.DropDownList) Text = value.ToString();
            }
        }

        public new Infragistics.Win.DropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? Infragistics.Win.DropDownStyle.DropDownList : Infragistics.Win.DropDownStyle.DropDown;
            set => base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        /// <summary>Width of the drop-down list; 0 or less fits the control.</summary>
        public int DropDownListWidth
        {
            get => DropDownWidth;
            set { if (value > 0) DropDownWidth = value; }
        }

        IList rows;

        /// <summary>
        /// Rows are copied once, when DataSource, DisplayMember or ValueMember is set. Later
        /// changes to the bound list do not reach the items in this stub, unlike Infragistics,
        /// which follows the list's change notifications.
        /// </summary>
        void FillFromSource()
        {
            if (filling) return;
            filling = true;
            try
            {
                Items.Clear();
                rows = null;
                if (dataSource == null) return;
                IEnumerable source = dataSource is IListSource ls ? ls.GetList() : dataSource as IEnumerable;
                if (source == null) return;
                rows = new ArrayList();
                foreach (object row in source)
                {
                    rows.Add(row);
                    object value = Member(row, valueMember) ?? row;
                    object text = Member(row, displayMember) ?? row;
                    Items.Add(value, text?.ToString());
                }
            }
            finally
            {
                filling = false;
                Fill();
            }
        }

        static object Member(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return null;
            var prop = TypeDescriptor.GetProperties(row).Find(member, true);
            return prop?.GetValue(row);
        }

        void Fill()
        {
            if (filling) return;
            string text = Text;
            BeginUpdate();
            base.Items.Clear();
            foreach (ValueListItem item in Items)
                base.Items.Add(item);
            EndUpdate();
            if (base.DropDownStyle != ComboBoxStyle.DropDownList) Text = text;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndex >= 0) unmatchedValue = null;
            base.OnSelectedIndexChanged(e);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
