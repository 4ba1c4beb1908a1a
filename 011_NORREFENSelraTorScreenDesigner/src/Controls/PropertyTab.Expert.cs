/*
 * Supplies the expert-level tab of the designer's property grid. Both GetProperties overloads are
 * routed through PropertyTabFilter.LimitProperties with Beginner, Intermediate and Expert as
 * allowed modes. The removed categories match the beginner and intermediate tabs. This tab differs
 * from them by its wider mode set and its shorter hidden-name list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Filters the properties to show for an expert
    /// </summary>
    public class PropertyTabExpert : PropertyTab
    {
        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component)
        {
            // Passes null attributes, so only the shared category, ignore-list, user-mode and
            // hidden-name rules narrow the result.
            return GetProperties(component, null);
        }

        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Any property whose ControlUserModeAttribute names one of these three modes is shown
            // whatever its name, so HiddenProperties affects only properties without that
            // attribute. Developer is not passed, so a property marked Developer is dropped here.
            // For example, a property marked Expert appears on this tab but not on the beginner or
            // intermediate tabs.
            return PropertyTabFilter.LimitProperties(component, attributes, InvalidCategories(), HiddenProperties, ControlUserModes.Beginner, ControlUserModes.Intermediate, ControlUserModes.Expert);
        }

        /// <inheritdoc />
        public override Bitmap Bitmap => global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Expert;

        /// <inheritdoc />
        public override string TabName => "Expert";

        /// <summary>
        /// Returns the list of categories that a user with the role expert will not see.
        /// </summary>
        private static string[] InvalidCategories()
        {
            // Rebuilt on every call and only tested for membership against descriptor categories.
            // It matters only for Control components, because LimitProperties skips the category
            // test for other types.
            return new[]
            {
                CategoryAttribute.Action.Category,
                CategoryAttribute.Asynchronous.Category,
                CategoryAttribute.Default.Category,
                CategoryAttribute.Design.Category,
                CategoryAttribute.DragDrop.Category,
                CategoryAttribute.Focus.Category,
                CategoryAttribute.Format.Category,
                CategoryAttribute.Key.Category,
                CategoryAttribute.Mouse.Category,
                CategoryAttribute.WindowStyle.Category,
                "DrawingSurface",
                "Artwork",
            };
        }

        /// <summary>
        /// Gets the list of properties that a user with the role expert will not see.
        /// </summary>
        private static readonly string[] HiddenProperties =
        {
            nameof(Control.CausesValidation),
            nameof(Control.ContextMenuStrip),
            "DataBinding",
            nameof(Control.ImeMode),
            nameof(Control.DataBindings),
            nameof(ControlWithEncosureAndPictureBox.ContentLocalizationText),
            nameof(ControlWithDdlb.DataObjectList),
            nameof(Control.Margin),
            nameof(ControlWithEncosureAndPictureBox.Image),
            nameof(ControlWithEncosureAndPictureBox.ImageAlign),
            nameof(ControlWithDdlb.DdlbLocalizeOptions),
            nameof(ControlWithEncosureAndPictureBox.UnresolvedImageLocalization),
            nameof(Control.AccessibleRole),
            nameof(ControlWithDdlb.Sorted),
            nameof(ControlWithEncosureAndPictureBox.Content),
            nameof(ControlWithEncosureAndPictureBox.Encosure),
            nameof(Control.DisplayRectangle),
            nameof(ControlWithEncosureAndPictureBox.SecondMouseEventLocation),
            nameof(Control.MaximumSize),
            nameof(Control.MinimumSize),
            nameof(UserControl.AutoSizeMode),
        };
    }
}
