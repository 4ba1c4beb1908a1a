using System;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;

/// <summary>
/// The handlers the designer wires to the connector lists and their buttons; each acts on the
/// list its name gives.
/// </summary>
internal partial class ConnectorEditorForm
{
    private void OnLeftMoveUpClick(object sender, EventArgs e) => MoveSelectedItems(LeftConnectorList, ElementMoveDirections.Up);

    private void OnLeftMoveDownClick(object sender, EventArgs e) => MoveSelectedItems(LeftConnectorList, ElementMoveDirections.Down);

    private void OnLeftMoveTopClick(object sender, EventArgs e) => ExtractSelectedItems(LeftConnectorList);

    private void OnLeftMoveBottomClick(object sender, EventArgs e) => RestoreSelectedItems(LeftConnectorList);

    private void OnLeftSelectFirstClick(object sender, EventArgs e) => AddPlaceholderItem(LeftConnectorList);

    private void OnLeftSelectLastClick(object sender, EventArgs e) => ValidateAndSelectItems(LeftConnectorList);

    private void OnRightMoveUpClick(object sender, EventArgs e) => MoveSelectedItems(RightConnectorList, ElementMoveDirections.Up);

    private void OnRightMoveDownClick(object sender, EventArgs e) => MoveSelectedItems(RightConnectorList, ElementMoveDirections.Down);

    private void OnRightMoveTopClick(object sender, EventArgs e) => ExtractSelectedItems(RightConnectorList);

    private void OnRightMoveBottomClick(object sender, EventArgs e) => RestoreSelectedItems(RightConnectorList);

    private void OnRightSelectFirstClick(object sender, EventArgs e) => AddPlaceholderItem(RightConnectorList);

    private void OnRightSelectLastClick(object sender, EventArgs e) => ValidateAndSelectItems(RightConnectorList);

    /// <summary>Clicking one list clears the selection of the other.</summary>
    private void ClearOtherListSelection(object sender, EventArgs e)
    {
        (sender == LeftConnectorList ? (ListBox)RightConnectorList : LeftConnectorList).ClearSelected();
    }

    private void HandleSelectionChanged(object sender, EventArgs e) => UpdateButtonStates();

    /// <summary>Insert adds a placeholder, Delete removes the selected placeholders.</summary>
    private void OnListKeyDown(object sender, KeyEventArgs e)
    {
        var list = sender as ListBox;
        if (list == null) return;
        if (e.KeyCode == Keys.Insert) AddPlaceholderItem(list);
        else if (e.KeyCode == Keys.Delete) ValidateAndSelectItems(list);
    }

    /// <summary>
    /// The move and remove buttons of a list are usable only while it has a selection. The
    /// buttons are grouped by the list they sit beside, which their names do not all follow.
    /// </summary>
    private void UpdateButtonStates()
    {
        var left = LeftConnectorList.SelectedIndices.Count > 0;
        var right = RightConnectorList.SelectedIndices.Count > 0;
        LeftMoveUpButton.Enabled = LeftMoveDownButton.Enabled = RightMoveDownButton.Enabled = RightMoveUpButton.Enabled = LeftRemoveButton.Enabled = left;
        LeftMoveBottomButton.Enabled = LeftMoveTopButton.Enabled = RightMoveTopButton.Enabled = RightMoveBottomButton.Enabled = RightRemoveButton.Enabled = right;
    }
}
