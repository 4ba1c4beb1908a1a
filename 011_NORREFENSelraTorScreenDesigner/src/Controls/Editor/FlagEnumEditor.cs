/*
 * Edits an enum property in the property grid as a drop-down list of checkboxes. EditValue loads
 * the current value into a shared FlagsView, shows it through the grid's editor service, and
 * returns the value built from the checked boxes.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;


namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Editor
{
    /// <summary>
    /// A custom UITypeEditor that can edit values of a specified Enum type
    /// as a list of checkboxes.
    /// </summary>
    public class FlagEnumEditor : UITypeEditor
    {
        public FlagEnumEditor()
            : base()
        {
        }

        /// <summary>
        /// One view is reused for every edit by this editor; setting EnumValue clears and rebuilds
        /// its items each time.
        /// </summary>
        private readonly FlagsView flagsView = new FlagsView() { BorderStyle = BorderStyle.None };

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
                                IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                IWindowsFormsEditorService edSvc =
                    provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                if (edSvc != null)
                {
                    this.flagsView.EnumValue = (Enum)Convert.ChangeType(value, context.PropertyDescriptor.PropertyType);
                    // DropDownControl returns only when the drop-down closes, so the next line
                    // reads the user's final checks.
                    edSvc.DropDownControl(this.flagsView);

                    return this.flagsView.EnumValue;
                }
            }

            // Reached without a context, instance, provider or editor service.
            return null;
        }

        public override UITypeEditorEditStyle GetEditStyle(
                System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }
    }
}
