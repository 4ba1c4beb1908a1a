/*
 * Supplies the intermediate-level tab of the designer's property grid. Both GetProperties
 * overloads reach PropertyTabFilter.LimitProperties with Beginner and Intermediate as allowed
 * modes and the same removed categories as the beginner and expert tabs. Its hidden-name list also
 * holds names such as Location, SecondMouseEventLocation and AnyInvalidMessage that the beginner
 * list lacks. These names apply only to properties without a ControlUserModeAttribute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// Filters the properties to show for a intermediate or advanced only
    /// </summary>
    public class PropertyTabIntermediate : PropertyTab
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
            // A property whose first ControlUserModeAttribute names Beginner or Intermediate is
            // shown regardless of HiddenProperties. One naming Expert or Developer is dropped.
            // Properties without the attribute fall back to the hidden-name check. Before any of
            // this, names on the NORREFENFormCtrls ignore list are dropped unless the filter's
            // exemption list contains them.
            return PropertyTabFilter.LimitProperties(component, attributes, InvalidCategories(), HiddenProperties, ControlUserModes.Beginner, ControlUserModes.Intermediate);
        }

        /// <inheritdoc />
        public override Bitmap Bitmap => global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Intermediate;

        /// <inheritdoc />
        public override string TabName => "Intermediate";

        /// <summary>
        /// Returns the list of categories that a user with the role intermediate or advanced will not see.
        /// </summary>
        private static string[] InvalidCategories()
        {
            // Rebuilt on each call and compared by exact string against each descriptor's
            // Category, so order is irrelevant. The custom names must match the text the controls
            // declare. The filter applies this list only to Control components, so other component
            // types keep properties in these categories.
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
        /// Gets the list of properties that a user with the role intermediate will not see.
        /// </summary>
        private static readonly string[] HiddenProperties =
        {
            nameof(Control.CausesValidation),
            nameof(Control.ContextMenuStrip), 
            "DataBinding",
            nameof(Control.AccessibleRole),
            nameof(Control.Tag),
            nameof(ControlWithDdlb.DataObjectList),
            nameof(Control.ImeMode),
            nameof(Control.DataBindings),
            nameof(ControlWithEncosureAndPictureBox.ImageIndex),
            nameof(ControlWithEncosureAndPictureBox.SelectedImageIndex),
            nameof(Control.Text),
            nameof(Control.Margin),
            nameof(Control.AutoSize),
            nameof(Control.Dock),
            nameof(ControlWithDdlb.Sorted),
            nameof(Control.ContextMenu),
            nameof(Control.AccessibleName),
            nameof(Control.AccessibleDescription),
            nameof(Control.TabIndex),
            nameof(Control.AllowDrop),
            nameof(ControlWithEncosureAndPictureBox.Content),
            nameof(ControlWithEncosureAndPictureBox.ContentLocalizationText),
            nameof(ControlWithEncosureAndPictureBox.UnresolvedLocalizationText),
            nameof(ControlWithEncosureAndPictureBox.ResolvedLocalizationText),
            nameof(ControlWithEncosureAndPictureBox.LoadingImageLocalization),
            nameof(ControlWithEncosureAndPictureBox.UnresolvedImageLocalization),
            nameof(ControlWithEncosureAndPictureBox.Encosure),
            nameof(ControlWithEncosureAndPictureBox.Image),
            nameof(ControlWithEncosureAndPictureBox.ImageAlign),
            nameof(ControlWithDdlb.DdlbLocalizeOptions),
            nameof(Control.Location),
            nameof(Control.Cursor),
            nameof(ControlWithEncosureAndPictureBox.SecondMouseEventLocation),
            nameof(Control.MaximumSize),
            nameof(Control.MinimumSize),
            nameof(UserControl.AutoSizeMode),
            nameof(IDisable.Disable),
            nameof(UserControlInputArea.AnyInvalidMessage)
        };
    }
}
