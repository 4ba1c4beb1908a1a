using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Filters the properties to show all but the ones with the category Design
    /// </summary>
    public class PropertyTabDeveloper : System.Windows.Forms.Design.PropertyTab
    {
        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component)
        {
            // Passes null attributes, so no attribute pre-filter is applied before the developer
            // rules.
            return GetProperties(component, null);
        }

        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Only Developer is allowed. A property marked for Beginner, Intermediate or Expert is
            // therefore hidden here, which is the reverse of the other tabs.
            return PropertyTabFilter.LimitProperties(component, attributes, InvalidCategories(), HiddenProperties, ControlUserModes.Developer);
        }

        /// <inheritdoc />
        public override Bitmap Bitmap => global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Developer;

        /// <inheritdoc />
        public override string TabName => "Developer";

        /// <summary>
        /// Returns an array of categories that a user with the role developer will not see.
        /// </summary>
        private static string[] InvalidCategories()
        {
            // Only the Design category is removed, so this tab shows far more categories than the
            // other three.
            return new[]
            {
                CategoryAttribute.Design.Category
            };
        }

        /// <summary>
        /// Gets the list of properties that the developer will not see.
        /// </summary>
        private static readonly string[] HiddenProperties =
        {
            nameof(Control.CausesValidation), 
            nameof(Control.ContextMenuStrip), 
            "DataBinding",
            nameof(Control.AccessibleRole), 
            nameof(Control.AccessibleName), 
            nameof(Control.AccessibleDescription),
            nameof(Control.ImeMode), 
            nameof(Control.DataBindings), 
            nameof(AreaOverview.ForeColor), 
            nameof(Control.Margin),
            nameof(Control.AutoSize), 
            nameof(AreaOverview.DrawingFont),
        };
    }
}
