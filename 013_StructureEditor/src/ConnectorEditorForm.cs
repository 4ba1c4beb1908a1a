using System;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using System.Collections.Generic;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Data;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using NORREFEN.SelraTor.Data.Definitions;

internal partial class ConnectorEditorForm : Form
{
    /// <summary>
    /// Contains private fields.
    /// </summary>
    private readonly SelraTorElements elements = null;
    private readonly SelraTorFunctionBlockCatalogue originalCatalogue = null;
    private SelraTorFunctionBlockCatalogue selectedCatalogue = null;
    private ConnectorListBox LeftConnectorList = null;
    private ConnectorListBox originalInputs = null;
    private ConnectorListBox RightConnectorList = null;
    private ConnectorListBox lowerTargetBox = null;
    private System.Windows.Forms.Panel leftPanel;
    private System.Windows.Forms.Panel rightPanel;
    private System.Windows.Forms.Button commitButton;
    private System.Windows.Forms.Button cancelButton;
    private Infragistics.Win.Misc.UltraLabel leftLabel;
    private Infragistics.Win.Misc.UltraLabel rightLabel;
    private Infragistics.Win.Misc.UltraLabel selectedNameLabel;
    private Infragistics.Win.Misc.UltraLabel originalNameLabel;
    private Infragistics.Win.Misc.UltraLabel selectedDetailLabel;
    private Infragistics.Win.Misc.UltraLabel originalDetailLabel;
    private Infragistics.Win.Misc.UltraLabel selectedSourceLabel;
    private Infragistics.Win.Misc.UltraLabel selectedTargetLabel;
    private Infragistics.Win.Misc.UltraLabel originalSourceLabel;
    private Infragistics.Win.Misc.UltraLabel originalTargetLabel;
    private Infragistics.Win.Misc.UltraButton LeftMoveUpButton;
    private Infragistics.Win.Misc.UltraButton LeftMoveDownButton;
    private Infragistics.Win.Misc.UltraButton LeftMoveTopButton;
    private Infragistics.Win.Misc.UltraButton LeftMoveBottomButton;
    private Infragistics.Win.Misc.UltraButton LeftAddButton;
    private Infragistics.Win.Misc.UltraButton LeftRemoveButton;
    private Infragistics.Win.Misc.UltraButton RightRemoveButton;
    private Infragistics.Win.Misc.UltraButton RightAddButton;
    private System.Windows.Forms.Button importButton;
    private Infragistics.Win.Misc.UltraPanel listPanel;
    private Infragistics.Win.Misc.UltraPanel editPanel;
    private HeaderPanel headerPanel;
    private Infragistics.Win.Misc.UltraButton selectedExportButton;
    private Infragistics.Win.Misc.UltraButton originalExportButton;
    private Infragistics.Win.Misc.UltraLabel selectedHeaderLabel;
    private Infragistics.Win.Misc.UltraButton selectedApplyButton;
    private Infragistics.Win.Misc.UltraLabel originalHeaderLabel;
    private Infragistics.Win.Misc.UltraButton originalApplyButton;
    private UltraGrid leftGrid;
    private UltraGrid originalSettingsGrid;
    private System.Windows.Forms.Panel firstSplitPanel;
    private System.Windows.Forms.Panel originalGridPanel;
    private System.Windows.Forms.Panel selectedButtonPanel;
    private System.Windows.Forms.Panel fourthSplitPanel;
    private System.Windows.Forms.Panel selectedListPanel;
    private System.Windows.Forms.Panel originalListPanel;
    private System.Windows.Forms.Panel selectedSplitPanel;
    private System.Windows.Forms.Panel originalSplitPanel;
    private Infragistics.Win.Misc.UltraLabel selectedEmptyLabel;
    private System.Windows.Forms.Panel leftHalfPanel;
    private Infragistics.Win.Misc.UltraLabel originalEmptyLabel;
    private System.Windows.Forms.Panel originalFooterPanel;
    private Infragistics.Win.Misc.UltraLabel statusLabel;
    private UltraFormManager formManager;
    private System.Windows.Forms.Panel dockHostPanel;
    private UltraFormDockArea topDockArea;
    private UltraFormDockArea bottomDockArea;
    private UltraFormDockArea leftDockArea;
    private UltraFormDockArea rightDockArea;
    private Infragistics.Win.Misc.UltraButton RightMoveTopButton;
    private Infragistics.Win.Misc.UltraButton RightMoveUpButton;
    private Infragistics.Win.Misc.UltraButton RightMoveDownButton;
    private Infragistics.Win.Misc.UltraButton RightMoveBottomButton;
    private System.Windows.Forms.Panel contentPanel;
    private System.Windows.Forms.Panel statusPanel;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Becomes true only after the replacement definition has been written to a file and added to
    /// the configuration; a declined prompt, a cancelled file dialog or an exception leaves it
    /// false.
    /// </summary>
    public bool DefinitionAdded { get; private set; }

    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="original">The catalogue to work with.</param>
    /// <param name="elements">The library to work with.</param>
    public ConnectorEditorForm(SelraTorFunctionBlockCatalogue original, SelraTorElements elements)
    {
        // Test transmitted structure
        if (original == null)
            throw new ArgumentException(UiResources.ArgumentExceptionNoCatalogue, nameof(original));

        // Test transmitted library
        if (elements == null)
            throw new ArgumentException(UiResources.ArgumentExceptionNoElements, nameof(elements));

        // Save transmitted structure
        this.originalCatalogue = original;
        this.elements = elements;

        InitializeComponent();
    }

    /// <summary>
    /// A method that runs when the form is displayed for the first time.
    /// </summary>
    /// <param name="e">Data when activating the form.</param>
    protected override void OnLoad(EventArgs e)
    {
        bool hasSeveralCatalogues; bool isConfigFile;
        base.OnLoad(e);


        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = UiResources.SelraTorCatalogueExportFilter;
            dialog.Multiselect = false;
            dialog.AddExtension = true;

            // Load the main definition file
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // This block covers loading the file, the empty check and the picker. A file that
                // cannot be read is reported the same way as an export with no function block.
                try
                {
                    // Create the structure library
                    SelraTorElements functionBlockExportIn = SelraTorElements.LoadFile(dialog.FileName);

                    // Determine, if the file has the config extension
                    isConfigFile = string.Compare(Path.GetExtension(dialog.FileName), UiResources.SelraTorConfigFileExtension_, StringComparison.OrdinalIgnoreCase) == 0;

                    // Test the structure library on empty collections
                    if (!functionBlockExportIn.ElementFunctionBlockCatalogues.Any())
                        throw new ArgumentException(UiResources.MessageCatalogueFileEmpty + Environment.NewLine + dialog.FileName);

                    // Verify count of FBs within the export
                    hasSeveralCatalogues = functionBlockExportIn.ElementFunctionBlockCatalogues.Count() > 1;

                    // Multiple functions blocks - We need to do the selection
                    if (hasSeveralCatalogues)
                        using (InstancePickerForm<SelraTorFunctionBlockCatalogue> selection = new InstancePickerForm<SelraTorFunctionBlockCatalogue>(UiResources.NameListSelectFunctionBlock, CreatePrimitives.FormattedName, functionBlockExportIn.ElementFunctionBlockCatalogues.ToArray()))
                        {
                            // Check the selection feedback
                            if (selection.ShowDialog() != DialogResult.OK)
                            {
                                // Dismissing the picker cancels the whole form, since there would
                                // be no catalogue to compare against.
                                DialogResult = DialogResult.Cancel;
                                return;
                            }

                            // Get the instance
                            selectedCatalogue = selection.SelectedInstance;
                        }

                    // Single function block - No selection, use default behaviour
                    else if (!hasSeveralCatalogues)
                        selectedCatalogue = functionBlockExportIn.ElementFunctionBlockCatalogues.First();
                }

                // ERROR: Throw a message as error
                catch (Exception x)
                {
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.MessageBoxError, x.Message, x.ToString(), false, true);
                    // Abort, rather than Cancel, lets the caller tell a failed load apart from the
                    // user backing out. Because the form is modal, setting DialogResult here
                    // closes it before any list or grid is filled.
                    DialogResult = DialogResult.Abort;
                    return;
                }
            }

            // No file chosen - Cancel the form
            else
            {
                // Without a chosen file, selectedCatalogue stays null and the code below cannot
                // run, so the form closes here.
                DialogResult = DialogResult.Cancel;
                return;
            }
        }

        // Transmit connector lists
        PopulateConnectorLists(selectedCatalogue, LeftConnectorList, RightConnectorList);
        // The original catalogue fills the second pair of lists in the same way as the selected
        // catalogue fills the first, so both sides are split by the same rule.
        PopulateConnectorLists(originalCatalogue, originalInputs, lowerTargetBox);

        // Transmit captions
        selectedHeaderLabel.Text = selectedDetailLabel.Text = selectedNameLabel.Text = selectedCatalogue.ToString();
        originalHeaderLabel.Text = originalDetailLabel.Text = originalNameLabel.Text = originalCatalogue.ToString();

        // Create datagrid source data
        leftGrid.DataSource = SelraTorFunctionBlockConfiguration.GetSettingDataTable(originalCatalogue.Configuration);
        originalSettingsGrid.DataSource = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedCatalogue.Configuration);
        // The form always opens in the list view, whatever state the designer left the panels in.
        ShowListView();
    }

    /// <summary>
    /// Adds a specified catalogue to the list boxes.
    /// </summary>
    /// <param name="functionBlock">The data to add.</param>
    /// <param name="connectorListbox">Connector catalogues to the listbox.</param>
    /// <param name="settingListbox">Setting catalogues to the listbox.</param>
    private static void PopulateConnectorLists(SelraTorFunctionBlockCatalogue functionBlock, ListBox connectorListbox, ListBox settingListbox)
    {
        // Loop through all the connectors related to the transmitted definition
        foreach (SelraTorConnectorCatalogue connector in functionBlock.ConnectorInputs.Concat(functionBlock.ConnectorOutputs))
        {
            // Test if the connector is an input
            if (connector.IsInput) connectorListbox.Items.Add(connector); else settingListbox.Items.Add(connector);
        }
    }

    /// <summary>
    /// The event which handles the save routine and prepares the replace/new definition.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void OnSaveClicked(object sender, EventArgs e)
    {
        System.Collections.Generic.IEnumerable<RelationItem<SelraTorConnectorCatalogue>> connectorRelations;
        System.Collections.Generic.IEnumerable<RelationItem<System.Data.DataRow>> settingRelations;

        // Test connectors made by user first
        connectorRelations = GetConnectorRelations();
        // A null result means at least one connector pairing has incompatible data types.
        // Switching back to the list view puts the connector lists in front of the user so the
        // pairing can be corrected.
        if (connectorRelations == null)
        {
            CustomMessageBox.Show(WindowType.Error, HeaderImage.MessageBoxError, UiResources.MessageConnectorDataTypesIncompatible, string.Empty, false, false);
            ShowListView();
            return;
        }

        // Test settings
        settingRelations = GetSettingRelations();
        if (settingRelations == null)
        {
            CustomMessageBox.Show(WindowType.Error, HeaderImage.MessageBoxError, UiResources.MessageSettingDataTypesIncompatible, string.Empty, false, false);
            // The form stays open so the user can adjust the setting pairings and save again.
            return;
        }

        try
        {
            // Create a new registration
            ReplaceDefinition replaceDefinition = ReplaceDefinition.Create("Definition", string.Empty, connectorRelations.ToArray(), settingRelations.ToArray());
            // The catalogue replacement in the library happens before the user is asked about
            // saving, so it stays in effect even if the user answers no or cancels the file
            // dialog.
            elements.ReplaceCatalogue(replaceDefinition);

            // Test, if the FB Catalogue is different and ask, if the user wants to replace the definition
            if (string.Compare(replaceDefinition.FunctionBlockCatalogue1.ToString(), replaceDefinition.FunctionBlockCatalogue2.ToString(), StringComparison.OrdinalIgnoreCase) != 0
                && CustomMessageBox.Show(WindowType.Question, HeaderImage.MessageBoxQuestion, UiResources.MessageSaveReplaceDefinition, string.Empty, false, false) == DialogResult.Yes)
            {
                // The file dialog starts from the current configuration path.
                using (LinkDefinitionForm definitionFilename = new LinkDefinitionForm(ConfigEditor.ConfigCurrentPath))
                {
                    // Transmit editing object
                    definitionFilename.LoadReplaceDefinition(replaceDefinition);

                    // Ask the file destination
                    if (definitionFilename.ShowDialog() == DialogResult.OK)
                    {
                        // Create a new instance
                        using (FileStream fileStream = new FileStream(definitionFilename.Filename, FileMode.Create, FileAccess.Write))
                        {
                            // Create the default formatter
                            BinaryFormatter binaryFormatter = new BinaryFormatter();

                            // Serialize objects into file
                            binaryFormatter.Serialize(fileStream, definitionFilename.Definition);

                            // Add the definition to the config
                            ConfigEditor.AddDefinition(definitionFilename.Filename, replaceDefinition);

                            // Set flag, that the definition was saved
                            DefinitionAdded = true;
                        }
                    }
                }
            }
        }

        catch (Exception ex)
        {
            CustomMessageBox.Show(WindowType.Error, HeaderImage.MessageBoxError, ex.Message, ex.ToString(), RegexOptions.Singleline.ToString(), false, true);
        }

        // Close the form
        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Switches between the list view and the edit view.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private void UpdateButtonState(object sender, EventArgs e)
    {
        // Show the edit view
        if (importButton.Text == UiResources.CaptionButtonShow)
            ShowEditView();

        // Show the list view
        else if (importButton.Text == UiResources.CaptionButtonHide)
            ShowListView();
    }
}
