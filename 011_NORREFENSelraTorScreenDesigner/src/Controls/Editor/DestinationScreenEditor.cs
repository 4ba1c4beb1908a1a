using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Editor
{
    /// <summary>
    /// Dropdown editor that lists the names of SystemDestinationScreen and returns the chosen name
    /// as a string.
    /// </summary>
    public class DestinationScreenEditor : UITypeEditor
    {
        /// <summary>
        /// Held in a field so the selection handler can close the dropdown it opened.
        /// </summary>
        private IWindowsFormsEditorService _editorService;
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            UITypeEditorEditStyle result = UITypeEditorEditStyle.None;
            if (context != null && context.Instance != null)
            {
                // A dropdown is offered only when there is an instance being edited; otherwise the
                // base style applies.
                result = UITypeEditorEditStyle.DropDown;
            }
            else
            {
                result = base.GetEditStyle(context);
            }
            return result;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // get the editor service that provides the popup control
            if (context == null || provider == null)
            {
                // Without a context or provider the edit yields null rather than the incoming
                // value.
                return null;
            }
            _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (_editorService == null)
            {
                return null;
            }

            // create the list box that will be the dropdwn (popup) control
            using (global::System.Windows.Forms.ListBox c = new global::System.Windows.Forms.ListBox())
            {
                // handle all events from the list box
                c.SelectedValueChanged += new EventHandler(c_SelectedValueChanged);

                // add the enumeration names to it (textual representation of them)
                string[] enumNames = Enum.GetNames(typeof(SystemDestinationScreen));
                // Items are the enum names, so the returned value is a name string, not an enum
                // value.
                c.Items.AddRange(enumNames);

                // show the modal dropdown (popup) editor
                _editorService.DropDownControl(c);

                // user selected an entry from the list box, return selection or existing value for init
                bool noSelection = c.SelectedItem == null;
                // Closing the dropdown without choosing leaves the current value unchanged.
                if (noSelection)
                {
                    return value;
                }

                // valid selection, return the selected name
                return c.SelectedItem.ToString();
            }            
        }

        /// <summary>
        /// Any selection change closes the dropdown, so one click both chooses and commits.
        /// </summary>
        private void c_SelectedValueChanged(object sender, EventArgs e)
        {
            // hide the (popup) edit form
            if (_editorService != null)
            {
                _editorService.CloseDropDown();
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            // No preview glyph is drawn beside the value in the property grid.
            return false;
        }
    }
}
