using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Editor
{
    /// <summary>
    /// A checked list box that shows the members of a flag enumeration as checkboxes.
    /// </summary>
    internal class FlagsView : CheckedListBox
    {
        /// <summary>
        /// Set while check states are applied in code, so OnItemCheck skips recalculating during
        /// those changes.
        /// </summary>
        private bool isUpdatingCheckStates;
        private Type enumType;
        private Enum enumValue;

        /// <summary>
        /// Gets or sets the enumeration value that is edited.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Enum EnumValue
        {
            get
            {
                // Rebuilds an enum of the last assigned type from the checked bits; EnumValue must
                // have been set first.
                object value = Enum.ToObject(enumType, GetCurrentValue());
                return (Enum)value;
            }
            set
            {
                // Items must be cleared and refilled before ApplyEnumValue, which sets checks by
                // index on the new items.
                Items.Clear();
                enumValue = value;
                enumType = value.GetType();
                FillEnumMembers();
                ApplyEnumValue();
            }
        }

        public FlagsView()
        {
            CheckOnClick = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            base.OnItemCheck(e);

            // ItemCheck also fires for SetItemChecked calls made below; without this guard every
            // change would recurse.
            if (isUpdatingCheckStates)
            {
                return;
            }

            // During ItemCheck the item still has its old state, so the pending NewValue is passed
            // on explicitly.
            UpdateCheckedItems(Items[e.Index] as FlagItem, e.NewValue);
        }

        /// <summary>
        /// Checks every item whose flags are contained in the specified value.
        /// </summary>
        protected void UpdateCheckedItems(int value)
        {
            isUpdatingCheckStates = true;

            for (int i = 0; i < Items.Count; i++)
            {
                FlagItem item = Items[i] as FlagItem;

                // A zero member such as None is checked only when the whole value is zero.
                if (item.Value == 0)
                {
                    SetItemChecked(i, value == 0);
                }
                else
                {
                    // A member is checked only when all of its bits are set: for value 3, members
                    // 1, 2 and 3 are checked; for value 1, member 3 is not.
                    if ((item.Value & value) == item.Value && item.Value != 0)
                    {
                        SetItemChecked(i, true);
                    }
                    else
                    {
                        SetItemChecked(i, false);
                    }
                }
            }

            isUpdatingCheckStates = false;
        }

        /// <summary>
        /// Updates the check states after the specified item has changed its state.
        /// </summary>
        protected void UpdateCheckedItems(FlagItem composite, CheckState cs)
        {
            if (composite.Value == 0)
            {
                UpdateCheckedItems(0);
            }

            int sum = 0;
            for (int i = 0; i < Items.Count; i++)
            {
                FlagItem item = Items[i] as FlagItem;

                if (GetItemChecked(i))
                {
                    sum |= item.Value;
                }
            }

            // The sum still reflects the old state of the changed item. For example, with 1 and 2
            // checked, unchecking 3 gives 3 & ~3 = 0, so only the zero member stays checked.
            if (cs == CheckState.Unchecked)
            {
                sum &= ~composite.Value;
            }
            else
            {
                sum |= composite.Value;
            }

            UpdateCheckedItems(sum);
        }

        /// <summary>
        /// Adds an item with the specified value and caption.
        /// </summary>
        public FlagItem AddItem(int value, string caption)
        {
            return AddItem(new FlagItem(value, caption));
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        public FlagItem AddItem(FlagItem item)
        {
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Gets the combined value of all checked items.
        /// </summary>
        public int GetCurrentValue()
        {
            int sum = 0;

            for (int i = 0; i < Items.Count; i++)
            {
                FlagItem item = Items[i] as FlagItem;

                if (GetItemChecked(i))
                {
                    sum |= item.Value;
                }
            }

            return sum;
        }

        private void FillEnumMembers()
        {
            // Each value is unboxed to int, so only enums with an int underlying type can be
            // listed here.
            foreach (int value in Enum.GetValues(enumType))
            {
                AddItem(value, Enum.GetName(enumType, value));
            }
        }

        private void ApplyEnumValue()
        {
            // Converting to int throws if the enum value does not fit in an int.
            UpdateCheckedItems((int)Convert.ChangeType(enumValue, typeof(int)));
        }
    }

    /// <summary>
    /// An item of the <see cref="FlagsView"/>.
    /// </summary>
    internal class FlagItem
    {
        public readonly int Value;
        public readonly string Caption;

        public FlagItem(int value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        public override string ToString()
        {
            return Caption;
        }
    }
}
