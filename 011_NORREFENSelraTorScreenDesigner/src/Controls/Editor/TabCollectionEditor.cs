using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Editor
{
    /// <summary>
    /// Collection editor for the tab control collection items.
    /// </summary>
    public class TabCollectionEditor : DescriptiveCollectionEditor
    {
        /// <summary>
        /// Initializes a new instance of the TabCollectionEditor class using the specified collection type.
        /// </summary>
        /// <param name="type">The type of collection for this editor to edit.</param>
        public TabCollectionEditor(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// Hides the page selector, rather than alter the displayed text.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();
            Type formType = form.GetType();
            // Looks up the designer form's non-public pageSelector field by name; if no such field
            // exists, the form is returned unchanged with the selector still shown.
            FieldInfo pageSelectorField = formType.GetField("pageSelector", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pageSelectorField != null)
            {
                ((Control)pageSelectorField.GetValue(form)).Hide();
                return form;
            }
            return form;

        }
    }
}
