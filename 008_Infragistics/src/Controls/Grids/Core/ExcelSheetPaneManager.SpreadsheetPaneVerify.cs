using System.Collections.Generic;
using SizeF = System.Drawing.SizeF;
using PointF = System.Drawing.PointF;
using Rect = Infragistics.Portable.Rect;
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using Infragistics.Controls.Primitives;
using Infragistics.Controls;
using Infragistics.Collections;
using System;
using System.Linq;




#region Infragistics Auto-Generated Code











#pragma warning disable 0168
#pragma warning disable 0219


namespace Infragistics.Controls.Grids.Core
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {



		/// <summary>
		/// Refreshes each pane's cached cell values, hyperlinks, invalid-value markers, fills,
		/// borders and shapes for the rows and columns now in view. Gridline pen and background
		/// brush are verified first so every pane gets the current ones at the end of its pass.
		/// </summary>
		private void VerifyPaneInfoImpl()
		{
			this.VerifyGridlinePen();
			this.VerifyBackgroundBrush();

			// Rebuilt on every pass, so a cell that scrolled out of view does not stay listed as
			// having calculations.
			this._cellsInViewWithCalculations.Clear();

            Workbook workbook = this._worksheet.Workbook;
			// When the workbook hides all objects, no shapes are collected for any pane.
			bool isRunningOnPhone = workbook != null && workbook.WindowOptions.ObjectDisplayStyle == ObjectDisplayStyle.HideAll;
            bool shouldDrawShapesForSheet = !isRunningOnPhone && this.GetFlag(InternalFlags.RedrawShapes);
            // The redraw request is consumed once for all panes, so each pane in this pass sees
            // the same value.
            this.SetFlag(InternalFlags.RedrawShapes, false);

			foreach (SpreadsheetPane pane in this.Panes)
			{
				ObservableCollectionExtended<SpreadsheetCellValueInfo> cellValues = pane.CellValuesInternal;
				// BeginUpdate here is paired with EndUpdate after the arrays are stored, so
				// listeners see one change per pane.
				cellValues.BeginUpdate();
				cellValues.Clear();

				ObservableCollectionExtended<WorksheetItemPosition> columns = pane.ColumnScrollRegion.ItemPositions;
				ObservableCollectionExtended<WorksheetItemPosition> rows = pane.RowScrollRegion.ItemPositions;

				int rowPositionCount = rows.Count;
				int columnPositionCount = columns.Count;

				// Two extra slots in each direction: index 0 holds the item just before the view
				// and the last index holds the item just after it. For 10 visible columns the
				// arrays are 12 wide and visible column i sits at slot i + 1.
				int cellArrayColumnCount = columnPositionCount + 2;
				int cellArrayRowCount = rowPositionCount + 2;

				// Get the cell info array, and initialize it to be the right size.
				MDList<SpreadsheetCellValueInfo> cellInfoArray = pane.CellValueArray;
				// The arrays are reused across passes when they exist and are only resized, which
				// keeps allocations down while scrolling.
				if (cellInfoArray == null)
					cellInfoArray = new MDList<SpreadsheetCellValueInfo>(cellArrayRowCount, cellArrayColumnCount);
				else
					cellInfoArray.Initialize(cellArrayRowCount, cellArrayColumnCount);

				// Get the hyperlink array, and initialize it to be the right size.
				MDList<WorksheetHyperlink> hyperlinkArray = pane.HyperlinkArray;
				if (hyperlinkArray == null)
					hyperlinkArray = new MDList<WorksheetHyperlink>(cellArrayRowCount, cellArrayColumnCount);
				else
					hyperlinkArray.Initialize(cellArrayRowCount, cellArrayColumnCount);

				// Get the invalid array, and initialize it to be the right size.
				MDBitArray invalidCellArray = pane.InvalidCellArray;
				if (invalidCellArray == null)
					invalidCellArray = new MDBitArray(cellArrayRowCount, cellArrayColumnCount);
				else
					invalidCellArray.Initialize(cellArrayRowCount, cellArrayColumnCount);

				// With no visible rows or columns the arrays stay empty and no values, borders or
				// shapes are gathered.
				if (columnPositionCount > 0 && rowPositionCount > 0)
				{
					// Keep track of the cell block for caching speed purposes.
					WorksheetCellBlock cellBlock = null;

					// Create the column offset array.
					WorksheetItemPosition startingColumn = columns[0];
					WorksheetItemPosition endingColumn = columns[columnPositionCount - 1];
					// The leading column lets text that overflows from just left of the view be
					// drawn. It stays null when the view starts at offset 0.
					WorksheetItemPosition? leadingColumn = startingColumn.Offset > 0
						? this.GetColumnPositionFromOffset(startingColumn.Offset - 1)
						: (WorksheetItemPosition?)null;
					// A trailing column exists only while the last visible column is below the
					// maximum column, so nothing is looked up past the sheet's limit.
					WorksheetItemPosition? trailingColumn = endingColumn.Index < this._maxRangeAddress.LastColumn
						? this.GetColumnPositionFromOffset(endingColumn.End)
						: (WorksheetItemPosition?)null;

					WorksheetItemPosition startingRow = rows[0];
					WorksheetItemPosition endingRow = rows[rowPositionCount - 1];
					// The same leading and trailing rule applies to rows: one row above and one
					// row below the view, or null at the edges.
					WorksheetItemPosition? topRow = startingRow.Offset > 0
						? this._worksheet.GetRowPositionFromOffset(startingRow.Offset - 1)
						: (WorksheetItemPosition?)null;
					WorksheetItemPosition? bottomRow = endingRow.Index < this._maxRangeAddress.LastRow
						? this._worksheet.GetRowPositionFromOffset(endingRow.End)
						: (WorksheetItemPosition?)null;

					// Set the column info array with the index of the column at each position.
					short[] columnPositionArray = new short[cellArrayColumnCount];
					// A value of -1 marks a slot with no column. Later loops test for index >= 0
					// to skip these slots. Column indexes are stored as short.
					columnPositionArray[0] = leadingColumn.HasValue
						? (short)leadingColumn.Value.Index
						: (short)-1;

					for (int i = 0; i < columnPositionCount; i++)
					{
						columnPositionArray[i + 1] = (short)columns[i].Index;
					}

					columnPositionArray[columnPositionCount + 1] = trailingColumn.HasValue
						? (short)trailingColumn.Value.Index
						: (short)-1;

					// Set the row info array with the index of the row at each position.
					int[] rowPositionArray = new int[cellArrayRowCount];
					rowPositionArray[0] = topRow.HasValue
						? topRow.Value.Index
						: -1;

					for (int i = 0; i < rowPositionCount; i++)
					{
						rowPositionArray[i + 1] = rows[i].Index;
					}

					rowPositionArray[rowPositionCount + 1] = bottomRow.HasValue
						? bottomRow.Value.Index
						: -1;

					// Go through all the hyperlinks.

					WorksheetHyperlinkCollection hyperlinks = this._worksheet.Hyperlinks;
					// Only the visible block is used for the intersection test. The leading and
					// trailing slots are not part of it.
					WorksheetRegionAddress visibleRange = SpreadsheetUtilities.ToWorksheetRegionAddress(new SpreadsheetCellRange(startingRow.Index, startingColumn.Index, endingRow.Index, endingColumn.Index));
					// The loop walks backwards and fills only empty slots, so where hyperlink
					// regions overlap, the one with the highest index in the collection wins.
					for (int i = hyperlinks.Count - 1; i >= 0; i--)
					{
						WorksheetHyperlink hyperlink = hyperlinks[i];

						WorksheetRegionAddress sourceRange = hyperlink.SourceRegion.Address;
						if (sourceRange.IntersectsWith(visibleRange))
						{
							int firstRowVisibleIndex = pane.RowScrollRegion.GetStartingItemPositionIndexFromActualIndex(sourceRange.FirstRowIndex, sourceRange.LastRowIndex);
							if (firstRowVisibleIndex >= 0)
							{
								int firstColumnVisibleIndex = pane.ColumnScrollRegion.GetStartingItemPositionIndexFromActualIndex(sourceRange.FirstColumnIndex, sourceRange.LastColumnIndex);
								if (firstColumnVisibleIndex >= 0)
								{
									// The position index found is zero-based within the view, so
									// one is added to match the padded array. The loop stops
									// before the trailing slot and at the first row past the
									// region's end.
									for (int iRow = firstRowVisibleIndex + 1; iRow < cellArrayRowCount - 1; iRow++)
									{
										int rowIndex = rowPositionArray[iRow];
										if (rowIndex > sourceRange.LastRowIndex)
											break;

										for (int iColumn = firstColumnVisibleIndex + 1; iColumn < cellArrayColumnCount - 1; iColumn++)
										{
											int columnIndex = columnPositionArray[iColumn];
											if (columnIndex > sourceRange.LastColumnIndex)
												break;

											if (hyperlinkArray[iRow, iColumn] == null)
												hyperlinkArray[iRow, iColumn] = hyperlink;
										}
									}
								}
							}
						}
					}

					// Go through cells in view that have invalid circles
					List<WorksheetCell> cellsWithInvalidValueCircles = this._worksheet.CellsWithInvalidValueCircles;
					int invalidCellCount = cellsWithInvalidValueCircles.Count;
					for (int i = 0; i < invalidCellCount; i++)
					{
						WorksheetCell invalidCell = cellsWithInvalidValueCircles[i];
						if (visibleRange.Contains(invalidCell.RowIndex, invalidCell.ColumnIndexInternal))
						{
							int rowIndex = pane.RowScrollRegion.GetItemPositionIndexFromActualIndex(invalidCell.RowIndex);
							int columnIndex = pane.ColumnScrollRegion.GetItemPositionIndexFromActualIndex(invalidCell.ColumnIndex);

							// Offset by one for the leading slot. The cell is inside visibleRange,
							// so both position indexes are expected to be found.
							invalidCellArray[rowIndex + 1, columnIndex + 1] = true;
						}
					}

					// Go through all the rows in the row array.
					for (int rowArrayIndex = 0; rowArrayIndex < cellArrayRowCount; rowArrayIndex++)
					{
						// Get the actual row index.
						int rowPositionIndex = rowPositionArray[rowArrayIndex];

						// If it's to be in view, figure out which ones have values.
						if (rowPositionIndex >= 0)
						{
							// Get the current row info (or null if the row hasn't been created yet).
							WorksheetRow row = this._worksheet.Rows.GetIfCreated(rowPositionIndex);

							// A row that was never created can still show a merged region owned by
							// cells in other rows, so it is scanned when such regions exist.
							if (row != null ||
								this._worksheet.HasCellOwnedAssociatedMergedCellsRegions)
							{


								// Go through all the columns in the column array that are in the repaint area.
								for (int columnArrayIndex = 0; columnArrayIndex < cellArrayColumnCount; columnArrayIndex++)
								{
									// Get the actual column index.
									short columnPositionIndex = columnPositionArray[columnArrayIndex];

									// If it's to be in view, figure out if there's a value in it.
									if (columnPositionIndex >= 0 && cellInfoArray[rowArrayIndex, columnArrayIndex] == null)
									{
										// Get the merged cell info.
										SpreadsheetCellValueInfo mergedCellInfo = this.GetMergedCellInfo(rowPositionIndex, columnPositionIndex);

										// If we're in a merged cell, fill the cell info array cells appropriately.
										if (mergedCellInfo != null)
										{
											// Get the hyperlink array info.
											WorksheetHyperlink hyperlink = hyperlinkArray[rowArrayIndex, columnArrayIndex];

											// Get the cell block and values for the merged cell.
											cellBlock = mergedCellInfo.RowWithValue.TryGetCellBlock(columnPositionIndex);

											// Save information that the cell has calculations within merged cells
											WorksheetCellBlock.DataType dataType;
											WorksheetCellBlock.CellValue cellValue;
											if (cellBlock != null && cellBlock.DoesCellHaveValue(columnPositionIndex, out dataType, out cellValue) && cellBlock.DoesCellUseCalculations(dataType, cellValue))
											{
												// Recorded at the merged region's start row, because
												// that is where the value lives.
												this._cellsInViewWithCalculations.Add(new SpreadsheetCell(mergedCellInfo.StartRowIndex, columnPositionIndex));

												// If the calculation formula also has a hyperlink, and we don't already have
												// a hyperlink from another source (like a manual hyperlink)...
												if (hyperlink == null)
												{
													// Use the cell hyperlink if we don't have one already.
													hyperlink = mergedCellInfo.RowWithValue.GetCellFormulaHyperlink(columnPositionIndex);
												}
											}

											// Flag the merged cell as needing a formatter based on its properties (like
											// rotation) and whether or not it has a hyperlink.
											this.VerifyFormatterInfo(mergedCellInfo, GetHasVisitedHyperlink(hyperlink));

											// Check for a left-right merged region.
											int mergedCellColumnSpan = (columnArrayIndex + 1);
											// Grows the span across consecutive visible slots that
											// the merged region covers, stopping at a -1 slot or
											// at the array's end. For example, a region ending at
											// column 5 with visible columns 3, 4, 5, 6 starting at
											// slot 1 gives span 4, covering slots 1 to 3.
											while (mergedCellColumnSpan < cellArrayColumnCount
													&& columnPositionArray[mergedCellColumnSpan] <= mergedCellInfo.EndColumnIndex
													&& columnPositionArray[mergedCellColumnSpan] >= 0)
											{
												mergedCellColumnSpan++;
											}

											// Check for an up-down merged region.
											int mergedCellRowSpan = (rowArrayIndex + 1);
											while (mergedCellRowSpan < cellArrayRowCount
													&& rowPositionArray[mergedCellRowSpan] <= mergedCellInfo.EndRowIndex
													&& rowPositionArray[mergedCellRowSpan] >= 0)
											{
												mergedCellRowSpan++;
											}

											// Fill the cell info array with references to the merged cell value.
											for (int relativeRow = rowArrayIndex; relativeRow < mergedCellRowSpan; relativeRow++)
											{
												for (int relativeColumn = columnArrayIndex; relativeColumn < mergedCellColumnSpan; relativeColumn++)
												{
													cellInfoArray[relativeRow, relativeColumn] = mergedCellInfo;
												}
											}

											// Fill the hyperlink array with the merged cell hyperlink.
											if (hyperlink != null)
											{
												// Like hyperlinks, existing entries are kept. A
												// hyperlink already set on a covered slot is not
												// replaced by the merged one.
												for (int relativeRow = rowArrayIndex; relativeRow < mergedCellRowSpan; relativeRow++)
												{
													for (int relativeColumn = columnArrayIndex; relativeColumn < mergedCellColumnSpan; relativeColumn++)
													{
														if (hyperlinkArray[relativeRow, relativeColumn] == null)
														{
															hyperlinkArray[relativeRow, relativeColumn] = hyperlink;
														}
													}
												}
											}

											// Skip the rest of the merged region.
											if (mergedCellColumnSpan < cellArrayColumnCount)
											{
												columnArrayIndex = mergedCellColumnSpan - 1;
											}
											else if (columnArrayIndex == 0)
											{
												rowArrayIndex = mergedCellRowSpan - 1;
												columnArrayIndex = cellArrayColumnCount;
											}
											else
											{
												columnArrayIndex = cellArrayColumnCount;
											}
										}
										else if (row != null &&
												 rowArrayIndex > 0 &&
												 rowArrayIndex <= rowPositionCount)
										{
											// Get the cell block and values for the cell.
											cellBlock = row.TryGetCellBlock(columnPositionIndex);

											// Check if cell has viability to have a CellValue
											WorksheetCellBlock.DataType dataType;
											WorksheetCellBlock.CellValue cellValue;
											if (cellBlock != null && cellBlock.DoesCellHaveValue(columnPositionIndex, out dataType, out cellValue))
											{
												WorksheetHyperlink calculationHyperlink = null;

												// Save information that the cell has calculations
												if (cellBlock.DoesCellUseCalculations(dataType, cellValue))
												{
													this._cellsInViewWithCalculations.Add(new SpreadsheetCell(rowPositionIndex, columnPositionIndex));

													// If cell containing calculation does not already have a hyperlink
													// set the return hyperlink from this method
													if (hyperlinkArray[rowArrayIndex, columnArrayIndex] == null)
													{
														calculationHyperlink = row.GetCellFormulaHyperlink(columnPositionIndex);
													}
												}

												// Fill cell info array with new CellInfo and set hyperlink, if available
												// from the formula. A manual hyperlink will take precedence since 
												// the Excel file format only supports one hyperlink per cell.
												cellInfoArray[rowArrayIndex, columnArrayIndex] = mergedCellInfo = this.GetCellInfo(row, columnPositionIndex, true, false);

												// A hyperlink already in the slot (manual or from a
												// merge) is used ahead of the formula hyperlink when
												// choosing the visited look.
												this.VerifyFormatterInfo(mergedCellInfo, GetHasVisitedHyperlink(hyperlinkArray[rowArrayIndex, columnArrayIndex] ?? calculationHyperlink));

												if (calculationHyperlink != null)
													hyperlinkArray[rowArrayIndex, columnArrayIndex] = calculationHyperlink;
											}
										}
									}
								}
							}
						}
					}

					// Go through all the rows in the row array.
					for (int rowArrayIndex = 1; rowArrayIndex <= rowPositionCount; rowArrayIndex++)
					{
						// Leading and trailing column slots are filled only for visible rows and
						// only where the first or last visible slot is still empty. The value that
						// may overflow into view comes from outside the visible range.
						WorksheetRow row = this._worksheet.Rows.GetIfCreated(rowPositionArray[rowArrayIndex]);
						if (row != null)
						{
							// If the leading position isn't occupied, get the row value of the leading column.
							if (cellInfoArray[rowArrayIndex, 1] == null)
							{
								cellInfoArray[rowArrayIndex, 0] = this.GetLeadingOrTrailingValueInfo(true, row, (short)startingColumn.Index);
							}

							// If the trailing position isn't occupied, get the row value of the trailing column.
							if (cellInfoArray[rowArrayIndex, columnPositionCount] == null && trailingColumn.HasValue)
							{
								cellInfoArray[rowArrayIndex, columnPositionCount + 1] = this.GetLeadingOrTrailingValueInfo(false, row, (short)endingColumn.Index);
							}
						}
					}

					//Go through all the cell info's and add their values to the pane's cell values.
					for (int i = 1; i <= rowPositionCount; i++)
					{
						for (int j = 0; j < cellArrayColumnCount; j++)
						{
							SpreadsheetCellValueInfo info = cellInfoArray[i, j];

							if (info != null &&
								(j <= 0 || cellInfoArray[i, j - 1] != info) &&
								(i <= 1 || cellInfoArray[i - 1, j] != info))
							{
								cellValues.Add(info);
							}
						}
					}

					//Extend values that overflow into the empty cells on either side of them.
					for (int i = 1; i < cellArrayRowCount; i++)
					{
						for (int j = 0; j < cellArrayColumnCount; j++)
						{
							SpreadsheetCellValueInfo info = cellInfoArray[i, j];

							if (info != null)
							{
								// Text from the leading column can only spill rightward into empty
								// visible slots, up to its clip or value end column.
								if (j == 0)
								{
									short clipEndColumnIndex = info.ClipEndColumnIndex ?? info.ValueEndColumnIndex;

									for (int k = 1; k <= columnPositionCount; k++)
									{
										if (columns[k - 1].Index > clipEndColumnIndex ||
											cellInfoArray[i, k] != null)
											break;

										cellInfoArray[i, k] = info;
									}
								}
								else if (j == columnPositionCount + 1)
								{
									short clipStartColumnIndex = info.ClipStartColumnIndex ?? info.ValueStartColumnIndex;

									for (int k = j - 1; k > 0; k--)
									{
										if (columns[k - 1].Index < clipStartColumnIndex ||
											cellInfoArray[i, k] != null)
											break;

										cellInfoArray[i, k] = info;
									}
								}
								else if (info.Value != null)
								{
									short clipStartColumnIndex = info.ClipStartColumnIndex ?? info.ValueStartColumnIndex;

									for (int k = j - 1; k > 0; k--)
									{
										if (columns[k - 1].Index < clipStartColumnIndex ||
											cellInfoArray[i, k] != null)
											break;

										cellInfoArray[i, k] = info;
									}

									short clipEndColumnIndex = info.ClipEndColumnIndex ?? info.ValueEndColumnIndex;

									for (int k = j + 1; k <= columnPositionCount; k++)
									{
										if (columns[k - 1].Index > clipEndColumnIndex ||
											cellInfoArray[i, k] != null)
											break;

										cellInfoArray[i, k] = info;
									}
								}
							}
						}
					}

					// Create a fill array appropriately sized.
					SpreadsheetCellRenderInfoArray cellFillArray = pane.CellFillArray;
					if (cellFillArray == null)
						cellFillArray = new SpreadsheetCellRenderInfoArray(cellArrayRowCount, cellArrayColumnCount);
					else
						cellFillArray.Initialize(cellArrayRowCount, cellArrayColumnCount);

					pane.CellFillArray = cellFillArray;

					WorksheetRow previousRow = null;

					// Resolved formats are cached per format data for this pane pass, so cells
					// that share a format resolve it once.
					Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat> resolvedCache = new Dictionary<WorksheetCellFormatData, SpreadsheetResolvedRenderFormat>();

					// Go through all the rows in the row array.
					for (int rowArrayIndex = 0; rowArrayIndex < cellArrayRowCount; rowArrayIndex++)
					{
						// Get the actual row index.
						int rowPositionIndex = rowPositionArray[rowArrayIndex];

						// If it's to be in view, figure out which ones have values.
						WorksheetRow row = rowPositionIndex >= 0
							? this._worksheet.Rows.GetIfCreated(rowPositionIndex)
							: null;

						// Go through all the columns in the column array that are in the repaint area.
						for (int columnArrayIndex = 0; columnArrayIndex < cellArrayColumnCount; columnArrayIndex++)
						{
							bool isFillCopied = false;
							SpreadsheetCellValueInfo cellInfo = cellInfoArray[rowArrayIndex, columnArrayIndex];

							// Is this is a merged cell?
							bool isMergedCell = cellInfo != null && cellInfo.IsMergedCell;

							short columnIndex = columnPositionArray[columnArrayIndex];

							SpreadsheetResolvedRenderFormat targetFormat = null;

							if (rowPositionIndex >= 0)
							{
								// If this is a merged cell, try to find an existing background for it.
								if (isMergedCell)
								{
									SpreadsheetCellValueInfo mergedInfo = cellInfoArray[rowArrayIndex, columnArrayIndex];
									// Every slot of a merged region copies the fill of the
									// neighbour above or to the left, so the whole region shows
									// the region's own format.
									if (rowArrayIndex > 0 &&
										mergedInfo == cellInfoArray[rowArrayIndex - 1, columnArrayIndex])
									{
										cellFillArray.CopyFill(rowArrayIndex - 1, columnArrayIndex, rowArrayIndex, columnArrayIndex);
										isFillCopied = true;
									}
									else if (columnArrayIndex > 0 &&
											 mergedInfo == cellInfoArray[rowArrayIndex, columnArrayIndex - 1])
									{
										cellFillArray.CopyFill(rowArrayIndex, columnArrayIndex - 1, rowArrayIndex, columnArrayIndex);
										isFillCopied = true;
									}
									else
									{
										// Get the merged cell value.
										int rowIndex = mergedInfo.StartRowIndex;
										short valueColumnIndex = mergedInfo.ColumnIndexForValue;

										// The format comes from the region's value cell, which may
										// be in a row other than the one being scanned.
										WorksheetRow valueRow = rowIndex == rowPositionIndex
											? row
										    : this._worksheet.Rows.GetIfCreated(rowIndex);
										// Get the background of the value.
										targetFormat = GetResolvedRenderFormat(GetCellFormatElementReadOnly(valueRow, rowIndex, valueColumnIndex), resolvedCache);
									}
								}

								// Slots without a column (-1) get no background. They may still
								// get a left border from the column to their left.
								if (!isFillCopied && columnIndex >= 0)
								{
									// If we haven't flagged a background yet, go get one from the current cell.
									if (targetFormat == null)
									{
										targetFormat = GetResolvedRenderFormat(GetCellFormatElementReadOnly(row, rowPositionIndex, columnIndex), resolvedCache);
									}

									// *** Cache the background in the background fill array. ***
									cellFillArray.SetBackground(rowArrayIndex, columnArrayIndex, targetFormat.Background);

									// *** Cache the diagonal border in the fill array. ***
									CellDiagonalBorder diagonalBorders = targetFormat.DiagonalBorders;
									if (diagonalBorders != default(CellDiagonalBorder))
									{
										cellFillArray.SetDiagonalBorders(rowArrayIndex, columnArrayIndex, diagonalBorders, targetFormat.DiagonalBorderStyle, targetFormat.DiagonalBorderColor);
									}
								}

								// *** Cache the left border in the fill array. ***
								if (columnArrayIndex > 0)
								{
									// With no column at this slot, the right border of the column
									// to its left is used as this slot's left border.
									if (columnIndex < 0)
									{
										// The column has no existing style, so we should use the
										// formatting of the column just off to the left.
										SpreadsheetResolvedRenderFormat outsideFormat = GetResolvedRenderFormat(GetCellFormatElementReadOnly(row, rowPositionIndex, columnPositionArray[columnArrayIndex - 1]), resolvedCache);
										cellFillArray.SetLeftBorder(rowArrayIndex, columnArrayIndex, outsideFormat.RightBorderStyle, outsideFormat.RightBorderColor);
									}
									else
									{
										// If this cell is part of a merged region...
										if (isMergedCell)
										{
											// If this is the first cell in the merged region...
											if (columnIndex == cellInfo.StartColumnIndex)
											{
												// If we're on the first row, or the previous cell in the merge
												// is different from this cell...
												if (cellInfo != cellInfoArray[rowArrayIndex, columnArrayIndex - 1])
												{
													// Add the border.
													this.UpdateLeftBorder(cellFillArray, rowArrayIndex, columnArrayIndex,
																		  row, rowPositionIndex,
																		  columnPositionArray[columnArrayIndex - 1],
																		  row, rowPositionIndex,
																		  columnIndex, resolvedCache);
												}
											}
										}
										else if (cellInfo == null || cellInfo != cellInfoArray[rowArrayIndex, columnArrayIndex - 1])
										{
											// Add the left border.
											this.UpdateLeftBorder(cellFillArray, rowArrayIndex, columnArrayIndex,
																  row, rowPositionIndex,
																  columnPositionArray[columnArrayIndex - 1],
																  row, rowPositionIndex,
																  columnIndex, resolvedCache);
										}
									}
								}

								// *** Cache the top border in the fill array. ***
								if (rowArrayIndex > 0)
								{
									// A merged region draws its top border only on its start row.
									// previousRow is the row of the slot above, kept from the last
									// loop pass.
									if ((!isMergedCell ||
										 rowPositionIndex == cellInfo.StartRowIndex)
										&& columnPositionArray[columnArrayIndex] >= 0)
									{
										// Add the top border.
										this.UpdateTopBorder(cellFillArray, rowArrayIndex, columnArrayIndex,
															 row, rowPositionIndex,
															 columnPositionArray[columnArrayIndex],
															 previousRow, rowPositionArray[rowArrayIndex - 1],
															 columnPositionArray[columnArrayIndex], resolvedCache);
									}
								}
							}
							else if (rowArrayIndex > 0 &&
									 columnIndex >= 0)
							{
								// The row has no existing style, so we should use the
								// formatting of the row just above it.
								SpreadsheetResolvedRenderFormat outsideFormat = GetResolvedRenderFormat(GetCellFormatElementReadOnly(previousRow, rowPositionArray[rowArrayIndex - 1], columnIndex), resolvedCache);
								cellFillArray.SetTopBorder(rowArrayIndex, columnArrayIndex, outsideFormat.BottomBorderStyle, outsideFormat.BottomBorderColor);
							}
						}

						// Convert the temp row in the row loop to the previous row
						// for the next loop around.
						previousRow = row;
					}

					// Decide which border takes precedence where the borders of
					// neighbouring cells meet.
					for (int rowArrayIndex = 1; rowArrayIndex < cellArrayRowCount; rowArrayIndex++)
					{
						// Each pass settles one corner, where this slot's left and top borders
						// meet the slot above and the slot to the left. Sheet row 0 and sheet
						// column 0 are skipped.
						if (rowPositionArray[rowArrayIndex] != 0)
						{
							for (int columnArrayIndex = 1; columnArrayIndex < cellArrayColumnCount; columnArrayIndex++)
							{
								if (columnPositionArray[columnArrayIndex] != 0)
								{
									CellBorderLineStyle thisLeftBorderStyle = cellFillArray[rowArrayIndex, columnArrayIndex].LeftBorderStyle;
									CellBorderLineStyle leftLeftBorderStyle = cellFillArray[rowArrayIndex - 1, columnArrayIndex].LeftBorderStyle;
									CellBorderLineStyle topTopBorderStyle = cellFillArray[rowArrayIndex, columnArrayIndex - 1].TopBorderStyle;
									CellBorderLineStyle thisTopBorderStyle = cellFillArray[rowArrayIndex, columnArrayIndex].TopBorderStyle;

									// Do we need to fix the border?
									bool adjustLeftRight;
									bool adjustLeft;
									// If all four meeting borders are the same style, the corner
									// either needs nothing (all None) or can go either way.
									if (thisLeftBorderStyle == leftLeftBorderStyle && topTopBorderStyle == thisTopBorderStyle && leftLeftBorderStyle == topTopBorderStyle)
									{
										if (thisLeftBorderStyle == CellBorderLineStyle.None)
											continue;

										// If they are all the same, we just need to pick a direction and go with it.
										adjustLeft = adjustLeftRight = true;
									}
									else
									{
										// Count how many double borders there are intersecting
										int borders = 0;

										if (thisLeftBorderStyle == CellBorderLineStyle.Double)
											borders++;
										if (topTopBorderStyle == CellBorderLineStyle.Double)
											borders++;
										if (thisTopBorderStyle == CellBorderLineStyle.Double)
											borders++;
										if (leftLeftBorderStyle == CellBorderLineStyle.Double)
											borders++;

										// Adjust for right direction and styles.
										if (borders > 1)
										{
											if (topTopBorderStyle == CellBorderLineStyle.Double)
												adjustLeft = adjustLeftRight = true;
											else if (leftLeftBorderStyle == CellBorderLineStyle.Double)
											{
												adjustLeft = true;
												adjustLeftRight = false;
											}
											else if (thisLeftBorderStyle == CellBorderLineStyle.Double)
												adjustLeft = adjustLeftRight = false;
											else
											{
												adjustLeft = false;
												adjustLeftRight = true;
											}
										}
										else if (borders == 1)
										{
											if (thisLeftBorderStyle == CellBorderLineStyle.Double ||
												leftLeftBorderStyle == CellBorderLineStyle.Double)
											{
												if (topTopBorderStyle == CellBorderLineStyle.None &&
													thisTopBorderStyle == CellBorderLineStyle.None)
												{
													adjustLeftRight = false;
													adjustLeft = thisLeftBorderStyle == CellBorderLineStyle.None ||
															leftLeftBorderStyle != CellBorderLineStyle.None;
												}
												else
												{
													int topWeight = SpreadsheetUtilities.GetBorderWeight(topTopBorderStyle);
													int bottomWeight = SpreadsheetUtilities.GetBorderWeight(thisTopBorderStyle);

													adjustLeftRight = true;
													adjustLeft = topWeight >= bottomWeight;
												}
											}
											else
											{
												if (thisLeftBorderStyle == CellBorderLineStyle.None &&
													leftLeftBorderStyle == CellBorderLineStyle.None)
												{
													adjustLeftRight = true;
													adjustLeft = thisTopBorderStyle == CellBorderLineStyle.None ||
														topTopBorderStyle != CellBorderLineStyle.None;
												}
												else
												{
													int leftWeight = SpreadsheetUtilities.GetBorderWeight(leftLeftBorderStyle);
													int rightWeight = SpreadsheetUtilities.GetBorderWeight(thisLeftBorderStyle);

													adjustLeftRight = false;
													adjustLeft = leftWeight >= rightWeight;
												}
											}
										}
										else
										{
											// With no doubles, the heaviest border wins. A tie
											// between axes goes to the horizontal one, and a tie
											// within an axis goes to the top or the left.
											int topWeight = SpreadsheetUtilities.GetBorderWeight(topTopBorderStyle);
											int bottomWeight = SpreadsheetUtilities.GetBorderWeight(thisTopBorderStyle);
											int leftWeight = SpreadsheetUtilities.GetBorderWeight(leftLeftBorderStyle);
											int rightWeight = SpreadsheetUtilities.GetBorderWeight(thisLeftBorderStyle);

											bool useTop = topWeight >= bottomWeight;
											bool useLeft = leftWeight >= rightWeight;

											adjustLeftRight = (useTop ? topWeight : bottomWeight) >= (useLeft ? leftWeight : rightWeight);
											adjustLeft = adjustLeftRight ? useTop : useLeft;
										}
									}

									if (adjustLeftRight)
									{
										AdjustBorderForLeftRight(adjustLeft, cellFillArray, rowArrayIndex, columnArrayIndex);
									}
									else
									{
										AdjustBorderForTopBottom(adjustLeft, cellFillArray, rowArrayIndex, columnArrayIndex);
									}
								}
							}
						}
					}

					// Fill shapes
					ObservableCollectionExtended<SpreadsheetShape> shapes = pane.ShapesInternal;
					// Existing wrappers are looked up by their worksheet shape, so a shape that
					// stays in view keeps its ExcelSpreadsheetShape instance instead of getting a
					// new one.
					Dictionary<WorksheetShape, ExcelSpreadsheetShape> existingShapes = new Dictionary<WorksheetShape, ExcelSpreadsheetShape>();

					shapes.BeginUpdate();
					foreach (ExcelSpreadsheetShape shapeItem in shapes)
					{
						existingShapes[shapeItem.Shape] = shapeItem;

						if (shouldDrawShapesForSheet)
						{
							// Raising DrawVersion on kept wrappers makes them redraw when a shape
							// redraw was requested.
							shapeItem.DrawVersion += 1;
						}
					}

					shapes.Clear();

					// Add the shapes that fall within view unless objects are hidden
					if (!isRunningOnPhone && this._worksheet.Shapes.Count > 0)
					{
						// A 30-unit margin on every side keeps shapes that sit just outside the
						// view. Row offsets are used as they are, while column offsets are
						// converted from 256ths of a character to pixels.
						double verticalViewTop = rows[0].Offset - 30;
						double verticalViewBottom = endingRow.End + 30;

						double horizontalViewLeft = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)columns[0].Offset, WorksheetColumnWidthUnit.HorizontalPixel, false) - 30;
						double horizontalViewRight = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)endingColumn.End, WorksheetColumnWidthUnit.HorizontalPixel, false) + 30;

						foreach (WorksheetShape shape in this._worksheet.Shapes)
						{
							if (SpreadsheetUtilities.CanRenderShape(shape))
							{
								WorksheetCellAddress topLeftCorner = shape.TopLeftCornerCellInternal;
								WorksheetCellAddress bottomRightCorner = shape.BottomRightCornerCellInternal;

								// Shapes at multiples of 90 degrees are tested by their anchor
								// cells only, against the visible block.
								if (shape.Rotation % 90 != 0)
								{
									//if rotated, calculate the actial upper left and lower right using the rotation
									double dShapeLeft = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)this._worksheet.GetColumnPosition(topLeftCorner.ColumnIndex).Offset, WorksheetColumnWidthUnit.HorizontalPixel, false);
									double dShapeRight = _worksheet.ConvertFromCharacter256thsIntHorizontal((int)this._worksheet.GetColumnPosition(bottomRightCorner.ColumnIndex).End, WorksheetColumnWidthUnit.HorizontalPixel, false);
									double dShapeTop = this._worksheet.GetRowPosition(topLeftCorner.RowIndex).Offset;
									double dShapeBottom = this._worksheet.GetRowPosition(bottomRightCorner.RowIndex).End;

									bool isRotatedShape = Infragistics.Documents.Excel.Utilities.IsRotatedShapeAngle(shape.Rotation);

									double shapeWidth = Math.Max(dShapeRight - dShapeLeft, 0);
									double shapeHeight = Math.Max(dShapeBottom - dShapeTop, 0);

									// For angles that IsRotatedShapeAngle accepts, width and
									// height are swapped about the center. For example, 100 x 40
									// at left 0, top 0 becomes 40 x 100 at left 30, top -30.
									Rect shapeBounds = isRotatedShape
										? new Rect(dShapeLeft + shapeWidth / 2 - shapeHeight / 2, dShapeTop + shapeHeight / 2 - shapeWidth / 2, shapeHeight, shapeWidth)
										: new Rect(dShapeLeft, dShapeTop, shapeWidth, shapeHeight);

									// Calculate the center of the shape
									PointF rotationOrigin = SpreadsheetUtilities.CreatePoint(shapeBounds.Left + shapeBounds.Width / 2, shapeBounds.Top + shapeBounds.Height / 2);

									// Get the shape edges
									double theta = SpreadsheetUtilities.ToRadians(shape.Rotation);
									double cosTheta = Math.Cos(theta);
									double sinTheta = Math.Sin(theta);

									// Calculate the upper left and lower right corners of the shape
									double outLeft = cosTheta * (shapeBounds.X - rotationOrigin.X) - sinTheta * (shapeBounds.Y - rotationOrigin.Y) + rotationOrigin.X;
									double outTop = sinTheta * (shapeBounds.X - rotationOrigin.X) + cosTheta * (shapeBounds.Y - rotationOrigin.Y) + rotationOrigin.Y;
									double outRight = cosTheta * (shapeBounds.Right - rotationOrigin.X) - sinTheta * (shapeBounds.Bottom - rotationOrigin.Y) + rotationOrigin.X;
									double outBottom = sinTheta * (shapeBounds.Right - rotationOrigin.X) + cosTheta * (shapeBounds.Bottom - rotationOrigin.Y) + rotationOrigin.Y;

									// if the rotated shape is still out of view, then don't add it
									if (outBottom < verticalViewTop || outRight < horizontalViewLeft || outLeft > horizontalViewRight || outTop > verticalViewBottom)
										continue;
								}
								else if ((topLeftCorner.ColumnIndex > endingColumn.Index || topLeftCorner.RowIndex > endingRow.Index || bottomRightCorner.ColumnIndex < startingColumn.Index || bottomRightCorner.RowIndex < startingRow.Index))
								{
									continue;
								}

								ExcelSpreadsheetShape targetShape;
								if (!existingShapes.TryGetValue(shape, out targetShape))
								{
									targetShape = new ExcelSpreadsheetShape(shape);
								}

								shapes.Add(targetShape);
							}
						}
					}

					shapes.EndUpdate();
				}

				pane.CellValueArray = cellInfoArray;
				pane.HyperlinkArray = hyperlinkArray;
				pane.InvalidCellArray = invalidCellArray;

				cellValues.EndUpdate();

				pane.GridlinePen = this._gridlinePen;
				pane.Background = this._backgroundBrush;
			}
		}

		private void VerifyRangeSizes()
		{
			this.VerifyUsedRange();

			if (this.GetFlag(InternalFlags.HasRangeSizesChanged))
			{
				this.SetFlag(InternalFlags.HasRangeSizesChanged, false);

				// Range sizes are recomputed only after VerifyUsedRange reports a change. The flag
				// is cleared first.
				this._usedRangeSize = GetRangeSize(this._usedRangeAddress);
				this._scrollRangeSize = GetRangeSize(this._scrollRangeAddress);
				this._maxRangeSize = GetRangeSize(this._maxRangeAddress);
			}
		}

		private void VerifyScrollExtents()
		{
			this.VerifyRangeSizes();

			// The previous flag value is restored in finally, so a nested call does not clear a
			// flag an outer call set.
			bool wasInitializingScrollInfo = this.GetFlag(InternalFlags.IsInitializingScrollInfo);

			this.SetFlag(InternalFlags.IsInitializingScrollInfo, true);
			try
			{
				// Update all the column positions used in the worksheet.
				InitializeScrollInfo(this.Columns, this._usedRangeSize.Width, this._worksheet.DefaultColumnWidth, this._worksheet.GetColumnPosition, this.GetColumnPositionFromOffset, this.GetItemPosUnitFromColumnPixels, this._worksheet.Workbook.MaxColumnCount, this._availableSize.Width + this.RowHeaderAreaExtent, out this._firstUnfrozenColumnIndex);

				// Update all the row positions used in the worksheet.
				InitializeScrollInfo(this.Rows, this._usedRangeSize.Height, this._worksheet.DefaultRowHeight, this._worksheet.GetRowPosition, this._worksheet.GetRowPositionFromOffset, this.GetItemPosUnitFromRowPixels, this._worksheet.Workbook.MaxRowCount, this._availableSize.Height + this.ColumnHeaderAreaExtent, out this._firstUnfrozenRowIndex);
			}
			finally
			{
				this.SetFlag(InternalFlags.IsInitializingScrollInfo, wasInitializingScrollInfo);
				// The skip-snapshot request is cleared after every extents pass, even when that
				// pass fails.
				this.SetFlag(InternalFlags.SkipNextScrollSnapshot, false);
			}
		}

		private void VerifyScrollBarVisibility()
		{
			Workbook book = this._worksheet.Workbook;

			// With no workbook there are no window options, so scroll bar state is left as it is.
			if (book == null)
				return;

			ScrollBars scrollBars = book.WindowOptions.ScrollBars;

			this.HasHorizontalScrollBar = IsScrollBarVisible(scrollBars, false);
			this.HasVerticalScrollBar = IsScrollBarVisible(scrollBars, true);

			// Visibility is pushed to the scroll regions only when the flag reports a change. The
			// Has properties are set on every call.
			if (this.GetFlag(InternalFlags.HasScrollBarChanged))
			{
				this.SetFlag(InternalFlags.HasScrollBarChanged, false);

				ScrollInfoBarVisibility hsb = this.HasHorizontalScrollBar ? ScrollInfoBarVisibility.Visible : ScrollInfoBarVisibility.Hidden;
				ScrollInfoBarVisibility vsb = this.HasVerticalScrollBar ? ScrollInfoBarVisibility.Visible : ScrollInfoBarVisibility.Hidden;

				foreach (SpreadsheetColumnScrollRegion column in this.Columns)
				{
					column.ScrollInfo.ScrollBarVisibility = hsb;
				}

				foreach (SpreadsheetRowScrollRegion row in this.Rows)
				{
					row.ScrollInfo.ScrollBarVisibility = vsb;
				}
			}
		}

		private double VerifyScrollRange(SpreadsheetScrollRegion item, double newOffset, int maxIndex, Func<long, WorksheetItemPosition> getPosition)
		{
            // The offset is rounded half away from zero to find the item under it. For example,
            // 12.5 looks up offset 13.
            WorksheetItemPosition position = getPosition((long)Math.Round(newOffset, MidpointRounding.AwayFromZero));

			int startIndex;
			double outOfViewExtent;

			// During touch scrolling the item under the offset stays first, and the part of it
			// scrolled past is kept in pixels, so scrolling is smooth.
			if (item.ScrollInfo.IsInTouchScroll)
			{
				startIndex = position.Index;
				outOfViewExtent = item.ConvertItemUnitsToPixels((long)newOffset - position.Offset);
			}
			else
			{
				// Otherwise the view snaps to the nearest item boundary. For an item at offset 100
				// with extent 20, offsets below 110 start at that item and 110 or more start at
				// the next one. The start is capped at maxIndex - 1.
				startIndex = Math.Min(newOffset < position.Offset + position.Extent / 2 ? position.Index : position.Index + 1, maxIndex - 1);
				outOfViewExtent = 0;
			}

			item.StartIndex = startIndex;
			item.StartIndexOutOfViewExtent = outOfViewExtent;

			// mark that we need to verify the layout
			this.IsLayoutDirty = true;

			// The offset is returned unchanged. Only the start index and out-of-view extent are
			// changed.
			return newOffset;
		}

		private double VerifyColumnScrollRange(SpreadsheetScrollRegion item, double newOffset)
		{
			return this.VerifyScrollRange(item, newOffset, this._worksheet.Workbook.MaxColumnCount, this.GetColumnPositionFromOffset);
		}

		private double VerifyRowScrollRange(SpreadsheetScrollRegion item, double newOffset)
		{
			return this.VerifyScrollRange(item, newOffset, this._worksheet.Workbook.MaxRowCount, this._worksheet.GetRowPositionFromOffset);
		}
        

    }
}


#pragma warning restore 0168
#pragma warning restore 0219


#endregion Infragistics Auto-Generated Code
