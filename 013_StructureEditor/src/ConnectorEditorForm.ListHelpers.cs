// Part of the global ConnectorEditorForm (src/ConnectorEditorForm.cs): its list helpers and
// GetConnectorRelations, which the form calls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.StructureEditor.Data;

    partial class ConnectorEditorForm
    {
        #region Window Helper Methods
        /// <summary>
        /// Move the selected items one position in the given direction.
        /// </summary>
        /// <param name="listBox"></param>
        /// <param name="direction"></param>
        private void MoveSelectedItems(ListBox listBox, ElementMoveDirections direction)
        {
            // A null list box or an empty selection shows the select-first-connector message and
            // leaves the list unchanged.
            if (listBox == null || listBox.SelectedIndices.Count == 0)
            {
                CustomMessageBox.Show(WindowType.ExclamationYesNo, HeaderImage.Alert, UiResources.MessageSelectFirstConnector, String.Empty, false, false);
                return;
            }

            // sort the selected indices
            var n = listBox.SelectedIndices.Count;
            // Copy the selected indices into a local array, because SelectedIndices is cleared
            // before the swap loop runs.
            var selectedIndices = new int[n];
            listBox.SelectedIndices.CopyTo(selectedIndices, 0);

            int boundaryIndex;
            // Items are swapped one at a time toward the target edge. Sorting so that the item
            // nearest that edge moves first means each swap goes into a slot that is no longer
            // selected. For example, moving selected rows 3 and 4 down puts 4 into 5 first, then 3
            // into the freed 4.
            if (direction == ElementMoveDirections.Up)
            {
                boundaryIndex = 0;
                Array.Sort<int>(selectedIndices);
            }
            else if (direction == ElementMoveDirections.Down)
            {
                boundaryIndex = n - 1;
                Array.Sort<int>(selectedIndices);
                Array.Reverse(selectedIndices);
            }
            else
            {
                return;
            }

            // check boundaries
            var boundaryTarget = listBox.SelectedIndices[boundaryIndex] - (int)direction;
            if (boundaryTarget < 0 || boundaryTarget >= listBox.Items.Count)
                return;

            listBox.BeginUpdate();
            // Clearing the selection lets each moved item be re-selected at its new index as the
            // loop runs.
            listBox.SelectedIndices.Clear();

            for (var i = 0; i < n; i++)
            {
                var from = selectedIndices[i];
                // The integer value of the direction is subtracted from each index, so every
                // selected item shifts by the same amount as the boundary item that was checked
                // above.
                var to = from - (int)direction;

                // swap items and update selectedIndices
                var tmp = listBox.Items[to];
                listBox.Items[to] = listBox.Items[from];
                listBox.Items[from] = tmp;
                listBox.SelectedIndices.Add(to);
            }

            listBox.EndUpdate();
        }

        /// <summary>
        /// Move the selected items to the top of the list.
        /// </summary>
        /// <param name="listBox"></param>
        private void ExtractSelectedItems(ListBox listBox)
        {
            if (listBox == null || listBox.SelectedIndices.Count == 0)
            {
                CustomMessageBox.Show(WindowType.ExclamationYesNo, HeaderImage.Alert, UiResources.MessageSelectFirstConnector, String.Empty, false, false);
                return;
            }

            try
            {
                // Capture the selected objects before any removal, because removing items changes
                // SelectedItems.
                var descriptions = new object[listBox.SelectedItems.Count];
                for (var i = 0; i < listBox.SelectedItems.Count; i++)
                {
                    descriptions[i] = listBox.SelectedItems[i];
                }

                listBox.SuspendLayout();

                for (var i = 0; i < descriptions.Length; i++)
                {
                    // Items are removed by value, so with equal duplicate items an unselected copy
                    // could be the one taken out.
                    listBox.Items.Remove(descriptions[i]);
                }

                for (var i = 0; i < descriptions.Length; i++)
                {
                    // Inserting at 0, 1, 2... keeps the original relative order. For example, A B
                    // C D with B and D selected becomes B D A C, with indices 0 and 1 selected.
                    listBox.Items.Insert(i, descriptions[i]);
                }

                for (var i = 0; i < descriptions.Length; i++)
                {
                    listBox.SelectedIndices.Add(i);
                }
            }
            finally
            {
                listBox.ResumeLayout();
            }
        }

        /// <summary>
        /// Move the selected items to the bottom of the list.
        /// </summary>
        /// <param name="listBox"></param>
        private void RestoreSelectedItems(ListBox listBox)
        {
            if (listBox == null || listBox.SelectedIndices.Count == 0)
            {
                CustomMessageBox.Show(WindowType.ExclamationYesNo, HeaderImage.Alert, UiResources.MessageSelectFirstConnector, String.Empty, false, false);
                return;
            }

            try
            {
                // Same capture as in ExtractSelectedItems; here the captured items are appended at
                // the end of the list instead of the front.
                var descriptions = new object[listBox.SelectedItems.Count];
                for (var i = 0; i < listBox.SelectedItems.Count; i++)
                {
                    descriptions[i] = listBox.SelectedItems[i];
                }

                listBox.SuspendLayout();

                for (var i = 0; i < descriptions.Length; i++)
                {
                    listBox.Items.Remove(descriptions[i]);
                }

                for (var i = 0; i < descriptions.Length; i++)
                {
                    listBox.Items.Add(descriptions[i]);
                }

                // Select the last descriptions.Length positions, counting down from the end. For
                // example, A B C D with A and C selected becomes B D A C, with indices 3 and 2
                // selected.
                for (var position = listBox.Items.Count - 1; position >= listBox.Items.Count - descriptions.Length; position--)
                {
                    listBox.SelectedIndices.Add(position);
                }
            }
            finally
            {
                listBox.ResumeLayout();
            }
        }

        /// <summary>
        /// Insert into list.
        /// </summary>
        /// <param name="listBox"></param>
        private void AddPlaceholderItem(ListBox listBox)
        {
            if (listBox == null)
                return;

            listBox.BeginUpdate();
            // The placeholder is appended after all other items and becomes the only selected
            // item.
            listBox.Items.Add(UiResources.Placeholder);
            listBox.ClearSelected();
            listBox.SelectedIndex = listBox.Items.Count - 1;
            listBox.EndUpdate();
        }

        /// <summary>
        /// Delete selected placeholders.
        /// </summary>
        /// <param name="listBox"></param>
        private void ValidateAndSelectItems(ListBox listBox)
        {
            // Unlike the move helpers, an empty selection returns silently, with no message.
            if (listBox == null || listBox.SelectedIndices.Count == 0)
            {
                return;
            }

            listBox.BeginUpdate();

            var count = listBox.SelectedIndices.Count;
            var indices = new int[count];
            listBox.SelectedIndices.CopyTo(indices, 0);

            // Removal runs from the highest index down, so each RemoveAt leaves the lower indices
            // still to be removed unchanged.
            Array.Sort<int>(indices);
            Array.Reverse(indices);

            for (var i = 0; i < indices.Length; i++)
            {
                // Only selected string items, such as the placeholder, are deleted; selected
                // connector objects stay in the list.
                if (listBox.Items[indices[i]] is string)
                    listBox.Items.RemoveAt(indices[i]);
            }

            // After the descending sort, indices[0] is the largest selected index, so this branch
            // is taken only when row 0 alone was selected. In that case the first remaining item
            // is selected, if there is one.
            if (indices[0] == 0)
            {
                listBox.ClearSelected();
                if (listBox.Items.Count > 0)
                    listBox.SelectedIndex = 0;
            }
            else
            {
                // Select the row above the smallest selected index. For example, with rows 2 and 5
                // selected, indices is [5, 2], so row 1 is selected. If the smallest index was 0,
                // the value is -1, which clears the selection.
                listBox.SelectedIndex = indices[(count - 1)] - 1;
            }

            listBox.Focus();
            listBox.EndUpdate();
        }
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// SelraTorCatalogueEvents
        /// </summary>
        private IEnumerable<RelationItem<SelraTorConnectorCatalogue>> GetConnectorRelations()
        {
            var result = new List<RelationItem<SelraTorConnectorCatalogue>>();

            // The loop pairs items by position: the original inputs against LeftConnectorList, and
            // then lowerTargetBox against RightConnectorList. It stops at the shorter list of each
            // pair, so extra items in the longer list get no relation.
            for (var i = 0; i < originalInputs.Items.Count && i < LeftConnectorList.Items.Count; i++)
            {
                // The as cast turns a non-connector item, such as a placeholder string, into null.
                // The relation then has a null side on that end.
                var newConnector = LeftConnectorList.Items[i] as SelraTorConnectorCatalogue;
                var originalConnector = originalInputs.Items[i] as SelraTorConnectorCatalogue;

                if (newConnector == null && originalConnector == null)
                {
                    continue;
                }

                // One incompatible pair makes the whole method return null instead of a partial
                // list, so callers must test for null. A pair with only one side present is still
                // added.
                if (originalConnector != null && newConnector != null && !SelraTorConnectorCatalogue.CompatibilityOfDataType(originalConnector, newConnector))
                {
                    return null;
                }

                result.Add(new RelationItem<SelraTorConnectorCatalogue>(originalConnector, newConnector));
            }

            // The second loop treats the right-hand lists the same way, and its relations are
            // appended after the left-hand ones.
            for (var i = 0; i < lowerTargetBox.Items.Count && i < RightConnectorList.Items.Count; i++)
            {
                var newConnector = RightConnectorList.Items[i] as SelraTorConnectorCatalogue;
                var originalConnector = lowerTargetBox.Items[i] as SelraTorConnectorCatalogue;

                if (newConnector == null && originalConnector == null)
                {
                    continue;
                }

                if (originalConnector != null && newConnector != null && !SelraTorConnectorCatalogue.CompatibilityOfDataType(originalConnector, newConnector))
                {
                    return null;
                }

                result.Add(new RelationItem<SelraTorConnectorCatalogue>(originalConnector, newConnector));
            }

            return result;
        }

        #endregion
    }
