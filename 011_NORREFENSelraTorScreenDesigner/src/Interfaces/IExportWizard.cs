using System.Drawing;

using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Derived interfaces add Initialize overloads taking params arrays; a call with no arguments
    /// passes an empty array, so implementers must accept zero items.
    /// </summary>
    public interface IExportWizard
    {
        /// <summary>
        /// Gets the description.
        /// Is used by <see cref="NORREFENComboBox"/> for the description property.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the name of the wizard.
        /// The name is not displayed in the GUI.
        /// Instead, it is used by <see cref="NORREFENComboBox"/> as key.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the image for display.
        /// </summary>
        Image Image { get; }

    }

    /// <summary>
    /// Interface for the creation of a <see cref="NORREFENForm"/>.
    /// </summary>
    public interface IExportWizardNORREFENForm : IExportWizard
    {
        /// <summary>
        /// Initialize the specified wizard with the <see cref="NORREFENForm"/>.
        /// </summary>
        void Initialize(params NORREFENForm[] forms);

    }


    /// <summary>
    /// Interface for the creation of <see cref="NORREFENFormCtrls"/>.
    /// </summary>
    public interface IExportWizardNORREFENFormCtrls : IExportWizard
    {
        /// <summary>
        /// Initialize the specified wizard with an array of <see cref="NORREFENFormCtrls"/>.
        /// </summary>
        void Initialize(params NORREFENFormCtrls[] controls);

    }




    // Necessary for the FormatExport Control.
    // If this interface is not defined the combobox-items "Controls", "Empty" and "Layout"
    // must be filtered with string compare... This looks like spaghetti-code then,
    // so this interface is defined for this "filter".
    // The first implementation was IExportWizardEmpty and ... Layout,
    // but it seems that once the item is created, the method is not called anymore...
    // thus its not possible to customize the item.
    /// <summary>
    /// Interface for the creation of an empty property.
    /// </summary>
    public interface IExportWizardEmpty : IExportWizard
    {
        /// <summary>
        /// Takes no input at all, unlike the form and control variants.
        /// </summary>
        void Initialize();
    }

}
