/*
 * Supplies the beginner-level tab of the designer's property grid. Both GetProperties overloads
 * end in PropertyTabFilter.LimitProperties. That call takes the component's public properties and,
 * for Control components, drops those whose category is in InvalidCategories. It also drops names
 * on the shared ignore list. After that, a property with a ControlUserModeAttribute is kept only
 * if the attribute names Beginner. A property without one is kept only if its name is absent from
 * HiddenProperties. Bitmap and TabName give the icon and caption the grid shows for the tab.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Filters the properties to show for a beginner only
    /// </summary>
    public class PropertyTabBeginner : PropertyTab
    {
        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component)
        {
            // Passes null attributes, so the result is narrowed only by the category, ignore-list,
            // user-mode and hidden-name rules applied in the two-argument overload.
            return GetProperties(component, null);
        }

        /// <inheritdoc />
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Beginner is the only allowed mode. A property whose ControlUserModeAttribute names
            // Intermediate, Expert or Developer is dropped even when its name is not in
            // HiddenProperties. One marked Beginner is shown even when its name is listed, because
            // the attribute is checked first and the name list is then skipped.
            return PropertyTabFilter.LimitProperties(component, attributes, InvalidCategories(), HiddenProperties, ControlUserModes.Beginner);
        }

        /// <inheritdoc />
        public override Bitmap Bitmap => global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Beginner;

        /// <inheritdoc />
        public override string TabName => "Beginner";

        /// <summary>
        /// Returns the list of categories that a user with the role beginner will not see.
        /// </summary>
        private static string[] InvalidCategories()
        {
            // A new array is built on every call and used only for membership tests against each
            // descriptor's Category text, so order does not matter. The custom names must match
            // the controls' category text exactly. The intermediate and expert tabs remove this
            // same set of categories.
            return new[] { 
                CategoryAttribute.Action.Category, 
                CategoryAttribute.Asynchronous.Category,
                CategoryAttribute.Default.Category, 
                CategoryAttribute.Design.Category, 
                CategoryAttribute.DragDrop.Category,
                CategoryAttribute.Focus.Category, 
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
        /// Gets the list of properties that a user with the role beginner will not see.
        /// </summary>
        private static readonly string[] HiddenProperties =
        {
            nameof(Control.CausesValidation),
            nameof(Control.ImeMode),
            "DataBinding",
            nameof(ControlWithEncosureAndPictureBox.LoadingImageLocalization),
            nameof(ControlWithEncosureAndPictureBox.Image),
            nameof(Control.ContextMenuStrip),
            nameof(ControlWithEncosureAndPictureBox.SelectedImageIndex),
            nameof(Control.Tag),
            nameof(ControlWithEncosureAndPictureBox.ImageIndex),
            nameof(Control.DataBindings),
            nameof(ControlWithEncosureAndPictureBox.ContentLocalizationText),
            nameof(ControlWithEncosureAndPictureBox.ImageAlign),
            nameof(Control.Anchor),
            nameof(ControlWithDdlb.DdlbLocalizeOptions),
            nameof(ControlWithEncosureAndPictureBox.UnresolvedImageLocalization),
            nameof(Control.Text),
            nameof(Control.Margin),
            nameof(Control.Cursor),
            nameof(ControlWithEncosureAndPictureBox.UnresolvedLocalizationText),
            nameof(ControlWithEncosureAndPictureBox.ResolvedLocalizationText),
            nameof(Control.AutoSize),
            nameof(Control.AccessibleRole),
            nameof(ControlWithDdlb.Sorted),
            nameof(Control.Dock),
            nameof(Control.ContextMenu),
            nameof(ControlWithEncosureAndPictureBox.Content),
            nameof(IDisable.Disable),
            nameof(ControlWithEncosureAndPictureBox.Encosure),
            nameof(Control.AccessibleName),
            nameof(Control.AccessibleDescription),
            nameof(Control.DisplayRectangle),
            nameof(Control.TabIndex),
            nameof(Control.AllowDrop),
            nameof(Control.MaximumSize),
            nameof(ControlWithDdlb.DataObjectList),
            nameof(Control.MinimumSize),
            nameof(UserControl.AutoSizeMode),
        };
    }
}
