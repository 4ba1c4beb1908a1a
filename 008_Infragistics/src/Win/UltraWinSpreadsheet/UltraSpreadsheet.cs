using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Controls.Grids.Core;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSpreadsheet.UIElements;
using Infragistics.Win.UltraWinSpreadsheet.Editors;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Portable.Runtime;
using Infragistics.Undo;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;
using Infragistics.Documents.Excel;
using GridsCore = Infragistics.Controls.Grids.Core;

namespace Infragistics.Win.UltraWinSpreadsheet
{

    /// <summary>
	/// Control that implements the functionality of an excel 
	/// spreadsheet within a Windows Forms application.
	/// </summary>	
	[System.Drawing.ToolboxBitmapAttribute(typeof(UltraSpreadsheet), 
         "ToolboxBitmaps.CLR2.UltraSpreadsheet.png")]
    [LicenseProvider( typeof( Shared.UltraLicenseProvider ) )]
    [Infragistics.Shared.UltraLicense("UltraSpreadsheet")]
    [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_Description")]
    [Designer("Infragistics.Win.Design.Spreadsheet.UltraSpreadsheetDesigner, Infragistics.Win.v15.2.Design, Version=15.2.20152.1000, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb",
                typeof(IDesigner)
              )]
    public class UltraSpreadsheet : UltraControlBase, ISpreadsheetView, IWidgetExternalObject, ISupportInitialize, IUltraLicensedComponent, IGestureConsumer, IImageListProvider, IIMEHostControl
	{
		#region Private Members

		// cached context menus
		private IGControls.IGContextMenu columnContextMenu;
		/// <summary>
		/// Each menu field stays null until its private or internal property first reads it, and
		/// that property builds it through the matching `Create...ContextMenu` method.
		/// `DisposeContextMenus` disposes every one of them and sets it back to null, so the next
		/// access after that builds a fresh menu.
		/// </summary>
		private IGControls.IGContextMenu cellContextMenu;
		private IGControls.IGContextMenu rowContextMenu;
		private IGControls.IGContextMenu selectAllContextMenu;
		private IGControls.IGContextMenu tabContextMenu;
		private IGControls.IGContextMenu formulaTextBoxContextMenu;
		private IGControls.IGContextMenu inPlaceEditorContextMenu;

        /// <summary>
        /// The engine behind the control. It is set once in the constructor and never replaced, and
        /// nearly every public property, command and event on this class forwards to it.
        /// </summary>
        internal readonly Spreadsheet _implementation;
        /// <summary>
        /// Backing delegates for the public events. Each event accessor attaches this control's
        /// relay handler to the engine event when its delegate goes from null to non-null, and
        /// detaches it when the delegate returns to null. The engine therefore carries at most one
        /// handler from this control per event, however many listeners subscribe here.
        /// </summary>
        private EventHandler<SpreadsheetCommandExecutedEventArgs> _commandExecuted;
        private EventHandler<SpreadsheetCommandExecutingEventArgs> _commandExecuting;
        private EventHandler<SpreadsheetEditModeEnteredEventArgs> _editModeEntered;
        private EventHandler<SpreadsheetEditModeEnteringEventArgs> _editModeEntering;
        private EventHandler<SpreadsheetEditModeExitedEventArgs> _editModeExited;
        private EventHandler<SpreadsheetEditModeExitingEventArgs> _editModeExiting;
        private EventHandler<SpreadsheetEditModeValidationErrorEventArgs> _editModeValidationError;
        private EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> _editRangePasswordNeeded;
        private EventHandler<SpreadsheetHyperlinkExecutingEventArgs> _hyperlinkExecuting;
        private EventHandler<SpreadsheetSelectionChangedEventArgs> _selectionChanged;
        private EventHandler<SpreadsheetUserPromptDisplayingEventArgs> _userPromptDisplaying;
        private EventHandler<SpreadsheetWorkbookDirtiedEventArgs> _workbookDirtied;

        /// <summary>
        /// Created on first read of `EventManager`. The gesture overrides consult it to decide
        /// whether to raise each gesture event.
        /// </summary>
        private UltraSpreadsheetEventManager eventManager;
        /// <summary>
        /// The root UI element. `ControlUIElement` creates it on demand; `SpreadsheetAreaElement`
        /// reads the field directly, so it sees null until the root exists.
        /// </summary>
        private ControlUIElementBase controlElement;
        /// <summary>
        /// Result of license validation in `OnCreateImplementation`. It stays null when validation
        /// throws `FileNotFoundException` or returns something other than an `UltraLicense`.
        /// `Dispose` releases it.
        /// </summary>
        private UltraLicense license;
        /// <summary>
        /// Created on first read of `KeyActionMappings`. `IsInputKey` and `PerformAction` test it
        /// against the bits of `CurrentState`.
        /// </summary>
        private UltraSpreadsheetKeyActionMappings keyActionMappings;
        /// <summary>
        /// Each editor below is paired with an owner object. The editor field is filled by its lazy
        /// property, which also calls `HookIntoEditor` so the control sees the editor's key, value
        /// and edit-mode events. The owner field is filled by its own lazy property.
        /// </summary>
        private EditorWithText formulaTextBoxEditor;
        private Infragistics.Win.UltraWinSpreadsheet.Editors.FormulaTextBoxEditorOwner formulaTextBoxEditorOwner;
        private EditorWithCombo nameBoxEditor;
        private Infragistics.Win.UltraWinSpreadsheet.Editors.NameBoxEditorOwner nameBoxEditorOwner;
        private FormattedLinkEditor cellEditor;
        private Infragistics.Win.UltraWinSpreadsheet.Editors.CellEditorOwner cellEditorOwner;
        private EditorWithText tabItemEditor;
        private Infragistics.Win.UltraWinSpreadsheet.Editors.TabItemEditorOwner tabItemEditorOwner;
        /// <summary>
        /// Created the first time the formula text box enters edit mode, wrapping that editor's
        /// text box window. `Dispose` only drops the reference.
        /// </summary>
        private FormulaTextBoxNativeWindow formulaTextBoxNativeWindow;
        /// <summary>
        /// Snapshot of the formula text box's text and selection from before the latest change.
        /// `FormulaBarTextBox_TextChanged` compares it with the new state to work out what was
        /// typed or deleted, and `SynchCellToFormulaTextBoxSelection` maps its selection onto the
        /// cell editor. It remains null until `CacheFormulaTextBoxSelectionInfo` runs while the
        /// formula text box is in edit mode.
        /// </summary>
        private FormulaBarTextBoxStateInfo lastFormulaBarTextBoxStateInfo;
        private AppearancesCollection appearances;
        private AppearanceHolder appearanceHolder;
        private System.Windows.Forms.ImageList imageList;
        /// <summary>
        /// While true, `OnPropertyChanged` returns at once. No cached style values are cleared,
        /// nothing is dirtied and the base notification is not raised.
        /// </summary>
        internal bool preventPropChangeNotification;
        /// <summary>
        /// Compared with `UIElementBorderStyle.Default` by `ShouldSerializeBorderStyle`.
        /// `BorderStyleResolved` turns it into the style actually used.
        /// </summary>
        private UIElementBorderStyle borderStyle;
        private FormulaBar formulaBar;
        /// <summary>
        /// Created on first read of `SpreadsheetLook`. `OnCreateImplementation` reads that
        /// property, so it already exists once the constructor returns.
        /// </summary>
        private SpreadsheetLook spreadsheetLook;
        /// <summary>
        /// Live view over the engine's pane list. Items are read as the external pane through each
        /// internal pane's `ExternalObject`, and written back as the pane's `Implementation`, so no
        /// separate copy of the panes is kept here.
        /// </summary>
        private Infragistics.Collections.AdapterNotifyCollection<SpreadsheetPane, GridsCore.SpreadsheetPane> _panesInternal;
        /// <summary>
        /// Filled lazily by `ScrollBarLook` and replaced when found disposed. The resolved
        /// scrollbar size properties pass this field as it is, even while null.
        /// </summary>
        private SpreadsheetScrollBarLook scrollbarLook;
        /// <summary>
        /// Starts at the shared default constant. The getter reports `Color.Transparent` whenever
        /// the field holds `Color.Empty`, which is what `ResetImageTransparentColor` stores.
        /// </summary>
        private System.Drawing.Color imageTransparentColor = Internal.Constants.Default_ImageTransparentColor;

		/// <summary>
		/// Menu for column headers, built on the first read. Each later read returns the same
		/// instance until `DisposeContextMenus` clears it.
		/// </summary>
		private IGControls.IGContextMenu ColumnContextMenu
		{
			get
			{
				if (this.columnContextMenu == null)
				{
					this.CreateColumnContextMenu();
				}

				return this.columnContextMenu;
			}
		}

		/// <summary>
		/// Menu for ordinary cells, built on the first read. It is the only menu with Insert and
		/// Delete submenus offering shift-right, shift-down, entire-row and entire-column choices.
		/// </summary>
		private IGControls.IGContextMenu CellContextMenu
		{
			get
			{
				if (this.cellContextMenu == null)
				{
					this.CreateCellContextMenu();
				}

				return this.cellContextMenu;
			}
		}

		/// <summary>
		/// Menu for row headers, built on the first read.
		/// </summary>
		private IGControls.IGContextMenu RowContextMenu
		{
			get
			{
				if (this.rowContextMenu == null)
				{
					this.CreateRowContextMenu();
				}

				return this.rowContextMenu;
			}
		}

		/// <summary>
		/// Menu for the select-all button at the corner of the headers, built on the first read.
		/// </summary>
		private IGControls.IGContextMenu SelectAllContextMenu
		{
			get
			{
				if (this.selectAllContextMenu == null)
				{
					this.CreateSelectAllContextMenu();
				}

				return this.selectAllContextMenu;
			}
		}

		/// <summary>
		/// Menu for worksheet tabs, built on the first read.
		/// </summary>
		private IGControls.IGContextMenu TabContextMenu
		{
			get
			{
				if (this.tabContextMenu == null)
				{
					this.CreateTabContextMenu();
				}

				return this.tabContextMenu;
			}
		}

		/// <summary>
		/// Clipboard-only menu for the formula text box. It is internal so the formula text box
		/// editor code can show it.
		/// </summary>
		internal IGControls.IGContextMenu FormulaTextBoxContextMenu
		{
			get
			{
				if (this.formulaTextBoxContextMenu == null)
				{
					this.CreateFormulaTextBoxContextMenu();
				}

				return this.formulaTextBoxContextMenu;
			}
		}

        /// <summary>
        /// Clipboard-only menu for the in-place cell editor, built on the first read.
        /// </summary>
        internal IGControls.IGContextMenu InPlaceEditorContextMenu
		{
			get
			{
                if (this.inPlaceEditorContextMenu == null)
				{
                    this.CreateInPlaceEditorContextMenu();
				}

                return this.inPlaceEditorContextMenu;
			}
		}

        /// <summary>
        /// Every item's `Tag` carries what it does. `OnContextMenuItemClick` and
        /// `VerifyContextMenuEnabledAndVisible` act only on items whose tag is an
        /// `UltraSpreadsheetAction`. Submenu headers tagged with a plain string such as "Insert"
        /// are therefore never executed or disabled themselves, though their children are still
        /// checked. A null `menuImage` leaves the item without an image.
        /// </summary>
        private static IGControls.IGMenuItem AddContextMenuItem(Infragistics.Win.IGControls.IGContextMenu contextMenu, object tag, string caption, EventHandler clickHandler, CachedImages? menuImage = null)
		{
			IGControls.IGMenuItem retValue = new IGControls.IGMenuItem(caption, clickHandler);

			retValue.Tag = tag;

			// `GetCachedImage` supplies the icon; only clipboard, hyperlink and delete items pass
			// one.
			if (menuImage != null)
				retValue.Image = SpreadsheetUtilities.GetCachedImage(menuImage.Value);

			contextMenu.MenuItems.Add(retValue);

			return retValue;
		}

		/// <summary>
		/// Overload for children of a submenu header such as Insert or Delete. These items never
		/// carry an image.
		/// </summary>
		private static IGControls.IGMenuItem AddContextMenuItem(IGControls.IGMenuItem parentMenuItem, object tag, string caption, EventHandler clickHandler)
		{
			IGControls.IGMenuItem retValue = new IGControls.IGMenuItem(caption, clickHandler);

			retValue.Tag = tag;

			parentMenuItem.MenuItems.Add(retValue);

			return retValue;
		}

		/// <summary>
		/// A caption of "-" makes the item a separator. `contextMenu_Popup` later lets
		/// `VerifyMenuSeparatorVisibility` decide whether each separator is shown, after the
		/// neighbouring items have been hidden or shown.
		/// </summary>
		private static IGControls.IGMenuItem AddContextMenuSeparator(IGControls.IGContextMenu contextMenu)
		{
			IGControls.IGMenuItem separator = new IGControls.IGMenuItem("-");
			contextMenu.MenuItems.Add(separator);
			return separator;
		}

		/// <summary>
		/// Every menu made here hooks `Popup`, so enabled and visible states are recomputed each
		/// time it opens rather than once when it is built. `DisposeContextMenu` removes the same
		/// handler.
		/// </summary>
		private IGControls.IGContextMenu CreateContextMenu()
		{
			IGControls.IGContextMenu retValue = new IGControls.IGContextMenu();
			retValue.Popup += new EventHandler(this.contextMenu_Popup);

			retValue.Style = IGControls.MenuStyle.Default_DotNet_2001;
			return retValue;
		}

		/// <summary>
		/// Cell menu layout: clipboard, then Insert and Delete submenus plus Clear Contents, then
		/// the hyperlink commands. The two hyperlink items stay hidden whenever their command is
		/// disabled.
		/// </summary>
		private void CreateCellContextMenu()
		{
			this.cellContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.cellContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);

			AddContextMenuSeparator(contextMenu);

			// The header itself has a string tag, so clicking it runs no command and only opens
			// its submenu.
			IGControls.IGMenuItem insertMenu = AddContextMenuItem(contextMenu, "Insert", SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Insert"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuItem(insertMenu, UltraSpreadsheetAction.InsertCellsShiftRight, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ShiftCellsRight"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(insertMenu, UltraSpreadsheetAction.InsertCellsShiftDown, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ShiftCellsDown"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(insertMenu, UltraSpreadsheetAction.InsertRows, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_EntireRow"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(insertMenu, UltraSpreadsheetAction.InsertColumns, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_EntireColumn"), new EventHandler(this.OnContextMenuItemClick));

			IGControls.IGMenuItem deleteMenu = AddContextMenuItem(contextMenu, "Delete", SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Delete"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuItem(deleteMenu, UltraSpreadsheetAction.DeleteCellsShiftLeft, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ShiftCellsLeft"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(deleteMenu, UltraSpreadsheetAction.DeleteCellsShiftUp, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ShiftCellsUp"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(deleteMenu, UltraSpreadsheetAction.DeleteRows, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_EntireRow"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(deleteMenu, UltraSpreadsheetAction.DeleteColumns, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_EntireColumn"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.ClearContents, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ClearContents"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.OpenHyperlink, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_OpenHyperlink"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_OpenHyperlink);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.RemoveHyperlinks, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_RemoveHyperlinks"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_RemoveHyperlinks);
		}

		/// <summary>
		/// Column header menu. Unlike the cell menu, it uses the plain `InsertCells`/`DeleteCells`
		/// actions without shift choices, and it adds hide, unhide and auto-fit width.
		/// </summary>
		private void CreateColumnContextMenu()
		{
			this.columnContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.columnContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.InsertCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Insert"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.DeleteCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Delete"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.ClearContents, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ClearContents"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.HideColumns, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Hide"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.UnhideColumns, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Unhide"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.AutoFitColumnWidth, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_AutoFitColumnWidth"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.RemoveHyperlinks, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_RemoveHyperlinks"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_RemoveHyperlinks);
		}

		/// <summary>
		/// Formula text box menu: clipboard commands only. Selecting one while the formula text box
		/// has keyboard focus first copies that box's selection into the cell editor; see
		/// `OnContextMenuItemClick`.
		/// </summary>
		private void CreateFormulaTextBoxContextMenu()
		{
			this.formulaTextBoxContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.formulaTextBoxContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);
		}

        /// <summary>
        /// In-place editor menu, the same three clipboard items as the formula text box menu.
        /// </summary>
        private void CreateInPlaceEditorContextMenu()
        {
            this.inPlaceEditorContextMenu = this.CreateContextMenu();

            IGControls.IGContextMenu contextMenu = this.inPlaceEditorContextMenu;

            AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
            AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
            AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);
        }

		/// <summary>
		/// Row header menu, the row counterpart of the column menu, with hide, unhide and auto-fit
		/// height.
		/// </summary>
		private void CreateRowContextMenu()
		{
			this.rowContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.rowContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.InsertCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Insert"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.DeleteCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Delete"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.ClearContents, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ClearContents"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.HideRows, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Hide"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.UnhideRows, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Unhide"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.AutoFitRowHeight, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_AutoFitRowHeight"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.RemoveHyperlinks, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_RemoveHyperlinks"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_RemoveHyperlinks);
		}

		/// <summary>
		/// Select-all menu: clipboard, insert, delete, clear contents and remove hyperlinks.
		/// </summary>
		private void CreateSelectAllContextMenu()
		{
			this.selectAllContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.selectAllContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Cut, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Cut"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Cut);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Copy, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Copy"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Copy);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.Paste, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Paste"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Paste);

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.InsertCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Insert"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.DeleteCells, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Delete"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.ClearContents, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_ClearContents"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.RemoveHyperlinks, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_RemoveHyperlinks"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_RemoveHyperlinks);
		}

		/// <summary>
		/// Tab menu: worksheet insert, delete and rename, select all sheets, and ungroup. Ungroup
		/// is hidden while its command is disabled.
		/// </summary>
		private void CreateTabContextMenu()
		{
			this.tabContextMenu = this.CreateContextMenu();

			IGControls.IGContextMenu contextMenu = this.tabContextMenu;

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.InsertNewWorksheets, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Insert"), new EventHandler(this.OnContextMenuItemClick));
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.DeleteWorksheets, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Delete"), new EventHandler(this.OnContextMenuItemClick), CachedImages.ContextMenu_Delete);
			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.RenameWorksheet, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_Rename"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.SelectAllWorksheets, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_SelectAllSheets"), new EventHandler(this.OnContextMenuItemClick));

			AddContextMenuSeparator(contextMenu);

			AddContextMenuItem(contextMenu, UltraSpreadsheetAction.UnselectWorksheets, SpreadsheetUtilities.GetResourceString("UltraSpreadsheet_ContextMenuItem_UngroupSheets"), new EventHandler(this.OnContextMenuItemClick));
		}

		/// <summary>
		/// Shared click handler for every context menu item. Only items tagged with an
		/// `UltraSpreadsheetAction` do anything. When the formula text box has keyboard focus, its
		/// current selection is snapshotted and mapped onto the cell editor first, so Cut, Copy or
		/// Paste act on the same characters the user sees selected in the formula bar.
		/// </summary>
		private void OnContextMenuItemClick(object sender, EventArgs e)
		{
			IGControls.IGMenuItem menuItem = (IGControls.IGMenuItem)sender;

			if (menuItem.Tag is UltraSpreadsheetAction)
			{
				if (this.KeyboardFocusedObject == KeyboardFocusedObject.FormulaTextBox)
				{
					CacheFormulaTextBoxSelectionInfo();
					SynchCellToFormulaTextBoxSelection();
				}

				// `PerformAction` may still refuse the action when the key mappings disallow it in
				// the current state; the result is not checked here.
				this.PerformAction((UltraSpreadsheetAction)menuItem.Tag);
			}
		}

		/// <summary>
		/// Converts the engine's floating point offset by rounding each coordinate up, for example
		/// (10.2, 5.7) becomes (11, 6).
		/// </summary>
		private bool ShowContextMenu(IGControls.IGContextMenu contextMenu, UIElement element, System.Drawing.PointF relativePoint)
		{
			return ShowContextMenu(contextMenu, element, System.Drawing.Point.Ceiling(relativePoint));
		}

		/// <summary>
		/// Shows a menu at the element's top-left corner plus `relativePoint`, in this control's
		/// client coordinates. Any cell edit must end first: if `TryExitEditMode(true)` refuses,
		/// for instance because the edit cannot be committed, no menu appears and the method
		/// returns false.
		/// </summary>
		private bool ShowContextMenu(IGControls.IGContextMenu contextMenu, UIElement element, System.Drawing.Point relativePoint)
		{
			if (this.Implementation.TryExitEditMode(true) == false)
				return false;

			System.Drawing.Point menuLocation = element.Rect.Location;
			menuLocation.Offset(relativePoint);

			contextMenu.Show(this, menuLocation);
			return true;
		}

		/// <summary>
		/// Called from `Popup` for the top-level items and recursively for each submenu, so nested
		/// items such as Insert &gt; Entire Row are updated too. Each action item is enabled only
		/// if the engine can currently execute the matching command.
		/// </summary>
		private void VerifyContextMenuEnabledAndVisible(IGControls.IGMenuItem.MenuItemCollection menuItems)
		{
			foreach (IGControls.IGMenuItem menuItem in menuItems)
			{
				if (menuItem.Tag is UltraSpreadsheetAction)
				{
					UltraSpreadsheetAction action = ((UltraSpreadsheetAction)menuItem.Tag);

					// The cast between the two enums converts by underlying numeric value, so each
					// `UltraSpreadsheetAction` value must equal the corresponding
					// `SpreadsheetCommandType` value.
					menuItem.Enabled = this.Implementation.CanExecuteCommand((SpreadsheetCommandType)action, null, true);

					switch(action)
					{
						case UltraSpreadsheetAction.OpenHyperlink:
						case UltraSpreadsheetAction.RemoveHyperlinks:
						case UltraSpreadsheetAction.UnselectWorksheets:
							// These three items vanish rather than grey out when unavailable; all
							// other items stay visible and only toggle `Enabled`.
							menuItem.Visible = menuItem.Enabled;
							break;
					}
				}
				// Items without children return at once, so the recursion ends at leaf items.
				this.VerifyContextMenuEnabledAndVisible(menuItem.MenuItems);
			}
		}

		/// <summary>
		/// Runs just before any of the menus opens.
		/// </summary>
		private void contextMenu_Popup(object sender, EventArgs e)
		{
			IGControls.IGContextMenu contextMenu = (IGControls.IGContextMenu)sender;
			this.VerifyContextMenuEnabledAndVisible(contextMenu.MenuItems);

			// Must follow the enable/visible pass, because separator visibility depends on which
			// neighbouring items are still visible.
			SpreadsheetUtilities.VerifyMenuSeparatorVisibility(contextMenu.MenuItems);
		}
		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraSpreadsheet"/> control.
		/// </summary>
		public UltraSpreadsheet() : this(new Spreadsheet())
		{
		}

		/// <summary>
		/// Stores the engine and points its `ExternalObject` back at this control before
		/// `OnCreateImplementation` runs. That method depends on `Implementation` already being set
		/// when it builds the pane adapter and sets `View`.
		/// </summary>
		internal UltraSpreadsheet(Spreadsheet impl)
		{
			this._implementation = impl;
			impl.ExternalObject = this;
			this.OnCreateImplementation();
		}

		#endregion // Constructor

		#region ISpreadsheetView Members

		/// <summary>
		/// Gives the engine a cache tied to this control for its rendering work.
		/// </summary>
		SpreadsheetRenderCache ISpreadsheetView.CreateRenderCache()
		{
			return new WfSpreadsheetRenderCache(this);
		}

		/// <summary>
		/// Reading `NameBoxEditor` creates and hooks that editor if it does not exist yet.
		/// </summary>
		bool ISpreadsheetView.IsInNameBox
		{
			get { return this.NameBoxEditor.IsInEditMode; }
		}

		/// <summary>
		/// `ContainsFocus` is also true when a child window, such as an editor's text box, holds
		/// focus.
		/// </summary>
		bool ISpreadsheetView.HasKeyboardFocusWithin
		{
			get { return this.ContainsFocus; }
		}

		/// <summary>
		/// Reports the live Scroll Lock key state.
		/// </summary>
		bool ISpreadsheetView.IsScrollLockToggled
		{
			get { return System.Windows.Forms.Control.IsKeyLocked( System.Windows.Forms.Keys.Scroll ); }
        }

        /// <summary>
        /// The engine is told to update the active cell's editor value asynchronously on this
        /// platform.
        /// </summary>
        SpreadsheetActiveCellUpdateMode ISpreadsheetView.UpdateEditorValueMode
        {
            get { return SpreadsheetActiveCellUpdateMode.Asynchronous; }
        }

        void ISpreadsheetView.AddCellTextLocations(Dictionary<GridsCore.SpreadsheetCell, Portable.Rect> cellTextLocations, GridsCore.SpreadsheetPane pane)
		{
        }
        
        void ISpreadsheetView.CloseMenu()
		{
        }
        
        /// <summary>
        /// The engine keeps what this returns as its `CellEditManager`.
        /// `SpreadsheetEditModeManager` casts it back to this concrete type.
        /// </summary>
        SpreadsheetCellEditManager ISpreadsheetView.CreateCellEditManager()
		{
			return new WfSpreadsheetCellEditManager(this);
		}

		/// <summary>
		/// Creates the manager the engine uses while a worksheet tab is being renamed.
		/// </summary>
		SpreadsheetTabEditManager ISpreadsheetView.CreateTabEditManager()
		{
            return new WfSpreadsheetTabEditManager(this);
		}

		/// <summary>
		/// Commits the editor that currently has keyboard focus, applying changes except for the
		/// formula text box, before taking focus. Whether that exit succeeds is not checked.
		/// </summary>
		bool ISpreadsheetView.Focus()
		{
            this.ExitEditModeOnCurrentEditorIfNeeded(forceEdit: true, applyChanges: true);
			return this.Focus();
		}

		/// <summary>
		/// Returns null until the spreadsheet area element has been created.
		/// </summary>
		SpreadsheetAreaLayoutManager ISpreadsheetView.GetLayoutManager()
		{
			SpreadsheetAreaUIElement ssAreaElement = this.SpreadsheetAreaElement;
			return ssAreaElement != null ? ssAreaElement.LayoutManager : null;
		}
		
		void ISpreadsheetView.NotifyCanExecuteChanged()
		{
        }

		void ISpreadsheetView.OnDataObjectPasting(WorkbookDataObjectPastingEventArgs args)
		{
		}

		/// <summary>
		/// Dirties child elements without invalidating, so layout is rebuilt on the next paint
		/// without forcing a repaint now.
		/// </summary>
		void ISpreadsheetView.OnHasPendingChangeNotification()
		{
			this.SafeDirtyChildElements(false);
		}

		/// <summary>
		/// While the user is typing in the name box, the engine's new value is written straight
		/// into the name box text box. Otherwise only the name box element is dirtied so it
		/// repaints with the new value.
		/// </summary>
		void ISpreadsheetView.OnNameBoxValueChanged()
		{
			if (this.NameBoxEditor.IsInEditMode)
			{
                this.NameBoxEditor.TextBox.Text = this.Implementation.NameBoxValue;
                return;
			}

			this.FormulaBar.SafeDirtyNameBoxUIElement(true);
		}

		void ISpreadsheetView.OnNameBoxWidthChanged()
		{
            // The engine's width is fractional; rounding up keeps the full width, for example 80.3
            // becomes 81 pixels.
            this.FormulaBar.NameBoxWidth = (int)Math.Ceiling(this.Implementation.NameBoxWidth);
		}

		/// <summary>
		/// When the sheet manager changes, both the spreadsheet area and the whole element tree are
		/// dirtied so everything is laid out again against the new manager.
		/// </summary>
		void ISpreadsheetView.OnSheetManagerChanged(ExcelSheetPaneManager oldValue, ExcelSheetPaneManager newValue)
		{
            SpreadsheetAreaUIElement ssAreaElement = this.SpreadsheetAreaElement;
            if (ssAreaElement != null)
            {
                ssAreaElement.DirtyChildElements();
            }

            SafeDirtyChildElements();
		}

		void ISpreadsheetView.OnStateVerified()
		{
        }

		void ISpreadsheetView.RemeasureRootPanel()
		{
			// The argument forces the child elements to be verified again even if they are not
			// marked dirty.
			this.UIElement.VerifyChildElements(true);
		}

		bool ISpreadsheetView.ShouldIncludeClipboardFormat(IDataObject dataObject, string dataFormat)
		{
			return true;
		}

		bool ISpreadsheetView.ShouldCopyToClipboard(IDataObject dataObject, bool isDragDrop)
		{
			return true;
		}

		/// <summary>
		/// Anchors the menu to the select-all button inside the spreadsheet area. If either the
		/// area or the button element does not exist, nothing is shown.
		/// </summary>
		void ISpreadsheetView.ShowSelectAllContextMenu(object context, System.Drawing.PointF relativePoint)
		{
			UIElement hostElement = this.SpreadsheetAreaElement;

			if (hostElement == null)
				return;

			hostElement = hostElement.GetDescendant(typeof(UIElements.SelectAllButtonUIElement));

			if (hostElement == null)
				return;

			this.ShowContextMenu(this.SelectAllContextMenu, hostElement, relativePoint);		
		}

		/// <summary>
		/// Chooses the cell, row or column menu from the area reported by the engine and anchors it
		/// to the pane's panel. Any other area, or a pane without a panel, shows nothing.
		/// </summary>
		void ISpreadsheetView.ShowContextMenu(GridsCore.SpreadsheetPane pane, SpreadsheetSelectionContextMenuArea area, System.Drawing.PointF relativePoint)
		{
            UIElement panel = pane.Panel;
		    if (panel == null)
		        return;

			IGControls.IGContextMenu contextMenu;

			switch (area)
			{
				case SpreadsheetSelectionContextMenuArea.Cell:
					contextMenu = this.CellContextMenu;
					break;
				case SpreadsheetSelectionContextMenuArea.Row:
					contextMenu = this.RowContextMenu;
					break;
				case SpreadsheetSelectionContextMenuArea.Column:
					contextMenu = this.ColumnContextMenu;
					break;
				default:
					return;
			}

            this.ShowContextMenu(contextMenu, panel, relativePoint);
		}

		/// <summary>
		/// A right-click on a header scroll region: column regions get the column menu and row
		/// regions the row menu. Any other region type shows nothing.
		/// </summary>
		void ISpreadsheetView.ShowContextMenu(SpreadsheetScrollRegion scrollRegion, System.Drawing.PointF relativePoint)
		{
			IGControls.IGContextMenu contextMenu;

			if (scrollRegion is SpreadsheetColumnScrollRegion)
			{
				contextMenu = this.ColumnContextMenu;
			}
			else if (scrollRegion is SpreadsheetRowScrollRegion)
			{
				contextMenu = this.RowContextMenu;
			}
			else
			{
				return;
			}

			UIElement host = this.SpreadsheetAreaElement;

			if (host == null)
				return;

			// Finds the element drawn for this specific region by matching the region's external
			// object as the element's context.
			host = host.GetDescendant(typeof(SpreadsheetScrollRegionUIElement), scrollRegion.ExternalObject);

			if (host == null)
				return;

			this.ShowContextMenu(contextMenu, host, relativePoint);		
		}

		void ISpreadsheetView.ShowContextMenu(SpreadsheetTabInfo tab, System.Drawing.PointF relativePoint)
		{
            // The tab's element is the UI element that draws it, so the menu opens relative to
            // that tab.
            UIElement element = (UIElement)tab.Element;
			this.ShowContextMenu(this.TabContextMenu, element, relativePoint);
		}

		/// <summary>
		/// Translates the engine's preferred default result into the button position the message
		/// box expects. For example, `YesNoCancel` with `Cancel` becomes `Button3`, and
		/// `AbortRetryIgnore` with `Retry` becomes `Button2`. A default result that does not match
		/// any button of the set falls back to `Button1`.
		/// </summary>
		DialogResult ISpreadsheetView.ShowMessageBox(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultResult)
		{
			MessageBoxDefaultButton defaultBtn;

			switch (buttons)
			{
				case MessageBoxButtons.YesNo: 
					switch (defaultResult)
					{
						case DialogResult.Yes: defaultBtn = MessageBoxDefaultButton.Button1; break;
						case DialogResult.No: defaultBtn = MessageBoxDefaultButton.Button2; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;
					}
					break;
				default:
				// Because `default:` shares this block with `OK`, any button set without its own
				// case also gets `Button1`.
				case MessageBoxButtons.OK:
					switch (defaultResult)
					{
						case DialogResult.OK: defaultBtn = MessageBoxDefaultButton.Button1; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;

					}
					break;

				case MessageBoxButtons.OKCancel:
					switch (defaultResult)
					{
						case DialogResult.OK: defaultBtn = MessageBoxDefaultButton.Button1; break;
						case DialogResult.Cancel: defaultBtn = MessageBoxDefaultButton.Button2; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;

					}
					break;
				case MessageBoxButtons.YesNoCancel:
					switch (defaultResult)
					{
						case DialogResult.Yes: defaultBtn = MessageBoxDefaultButton.Button1; break;
						case DialogResult.No: defaultBtn = MessageBoxDefaultButton.Button2; break;
						case DialogResult.Cancel: defaultBtn = MessageBoxDefaultButton.Button3; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;

					}
					break;
				case MessageBoxButtons.RetryCancel:
					switch (defaultResult)
					{
						case DialogResult.Retry: defaultBtn = MessageBoxDefaultButton.Button1; break;
						case DialogResult.Cancel: defaultBtn = MessageBoxDefaultButton.Button2; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;
					}
					break;
				case MessageBoxButtons.AbortRetryIgnore:
					switch (defaultResult)
					{
						case DialogResult.Abort: defaultBtn = MessageBoxDefaultButton.Button1; break;
						case DialogResult.Retry: defaultBtn = MessageBoxDefaultButton.Button2; break;
						case DialogResult.Ignore: defaultBtn = MessageBoxDefaultButton.Button3; break;
						default: defaultBtn = MessageBoxDefaultButton.Button1; break;
					}
					break;

			}

			// The message box is shown with the form that contains this control as its owner.
			System.Windows.Forms.Form owner = Utilities.FindForm( this );

			return Infragistics.Win.UltraMessageBox.UltraMessageBoxManager.Show(owner, message, caption, buttons, icon, defaultBtn);
        }

        #endregion

        #region Properties

        #region Public Properties

        #region ActiveCell

        /// <summary>
        /// Gets/sets the active cell. 
        /// </summary>
        /// <value>The active cell.</value>
        /// <seealso cref="UltraSpreadsheet.ResetActiveCell" />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpreadsheetCell ActiveCell
        {
            // Each read wraps the engine's current active cell in a new `SpreadsheetCell`. The
            // setter hands the engine the wrapper's `Implementation`.
            get { return new SpreadsheetCell(this.Implementation.ActiveCell); }
            set { this.Implementation.ActiveCell = value.Implementation; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ActiveCell" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ActiveCell" />
        /// <seealso cref="UltraSpreadsheet.ResetActiveCell" />
        protected bool ShouldSerializeActiveCell()
        {
            // Serialized only when the active cell differs from a default-constructed
            // `SpreadsheetCell`, which is also what `ResetActiveCell` assigns.
            return this.ActiveCell != new SpreadsheetCell();
        }

        /// <summary>
        /// Resets the active cell to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ActiveCell" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeActiveCell"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveCell()
        {
            this.ActiveCell = new SpreadsheetCell();
        }

        #endregion // ActiveCell

        #region ActivePane

        /// <summary>
        /// Gets the active pane.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpreadsheetPane ActivePane
        {
            // Converts the engine's pane to the external pane object that represents it.
            get { return (SpreadsheetPane)WidgetUtilities.ToExternalObject(this.Implementation.ActivePane); }
        }

        #endregion // ActivePane

        #region ActiveSelection

        /// <summary>
        /// Gets the selection of the active pane.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpreadsheetSelection ActiveSelection
        {
            // Same conversion for the active pane's selection.
            get { return (SpreadsheetSelection)WidgetUtilities.ToExternalObject(this.Implementation.ActiveSelection); }
        }

        #endregion // ActiveSelection

        #region ActiveSelectionCellRangeFormat
        /// <summary>
        /// Gets the format data for the active selection in the active worksheet.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SpreadsheetCellRangeFormat ActiveSelectionCellRangeFormat
        {
            // Same conversion for the format of the active selection.
            get { return (SpreadsheetCellRangeFormat)WidgetUtilities.ToExternalObject(this.Implementation.ActiveSelectionCellRangeFormat); }
        }
        #endregion //ActiveSelectionCellRangeFormat

        #region ActiveWorksheet

        /// <summary>
        /// Gets/sets the currently active worksheet.
        /// </summary>
        /// <value>The worksheet.</value>
        /// <seealso cref="UltraSpreadsheet.ResetActiveWorksheet" />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Documents.Excel.Worksheet ActiveWorksheet
        {
            get
            {
                // Returns the worksheet object held by the engine directly, with no wrapper.
                return this.Implementation.ActiveWorksheet;
            }
            set
            {
                this.Implementation.ActiveWorksheet = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ActiveWorksheet" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ActiveWorksheet" />
        /// <seealso cref="UltraSpreadsheet.ResetActiveWorksheet" />
        protected bool ShouldSerializeActiveWorksheet()
        {
            // Null is the default here, so any active worksheet counts as a value to serialize.
            return this.ActiveWorksheet != null;
        }

        /// <summary>
        /// Resets the active worksheet to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ActiveWorksheet" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeActiveWorksheet" />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetActiveWorksheet()
        {
            this.ActiveWorksheet = null;
        }

        #endregion // ActiveWorksheet

        #region AreGridlinesVisible

        /// <summary>
        /// Gets/sets a value indicating whether gridlines are visible in at least one pane in the workbook.
        /// </summary>
        /// <value>If true, gridlines are shown within the workbook.</value>
        /// <seealso cref="UltraSpreadsheet.ResetAreGridlinesVisible" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AreGridlinesVisible
        {
            // Reads and writes go straight to the engine. The default is true, as
            // `ResetAreGridlinesVisible` shows.
            get { return this.Implementation.AreGridlinesVisible; }
            set { this.Implementation.AreGridlinesVisible = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.AreGridlinesVisible" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.AreGridlinesVisible" />
        /// <seealso cref="UltraSpreadsheet.ResetAreGridlinesVisible" />
        protected bool ShouldSerializeAreGridlinesVisible()
        {
            // Serialized only when gridlines have been turned off.
            return this.AreGridlinesVisible != true;
        }

        /// <summary>
        /// Resets the are gridlines visible to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.AreGridlinesVisible" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeAreGridlinesVisible"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAreGridlinesVisible()
        {
            this.AreGridlinesVisible = true;
        }

        #endregion // AreGridlinesVisible

        #region AreHeadersVisible

        /// <summary>
        /// Gets/sets a value indicating whether headers are visible.
        /// </summary>
        /// <value>If true, headers are visible.</value>
        /// <seealso cref="UltraSpreadsheet.ResetAreHeadersVisible" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AreHeadersVisible
        {
            // Engine-backed, with a default of true.
            get { return this.Implementation.AreHeadersVisible; }
            set { this.Implementation.AreHeadersVisible = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.AreHeadersVisible" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.AreHeadersVisible" />
        /// <seealso cref="UltraSpreadsheet.ResetAreHeadersVisible" />
        protected bool ShouldSerializeAreHeadersVisible()
        {
            // Serialized only when headers have been hidden.
            return this.AreHeadersVisible != true;
        }

        /// <summary>
        /// Resets the are headers visible to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.AreHeadersVisible" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeAreHeadersVisible"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAreHeadersVisible()
        {
            this.AreHeadersVisible = true;
        }

        #endregion // AreHeadersVisible

        #region CellEditMode

        /// <summary>
        /// Gets the current edit mode being used while editing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SpreadsheetCellEditMode CellEditMode
        {
            // Converts the engine enum to the public enum by numeric value.
            get { return (SpreadsheetCellEditMode)this.Implementation.CellEditMode; }
        }

        #endregion // CellEditMode

        #region EnterKeyNavigationDirection

        /// <summary>
        /// Gets/sets the direction to navigate the selection after pressing enter.
        /// </summary>
        /// <value>The navigation direction.</value>
        /// <seealso cref="UltraSpreadsheet.ResetEnterKeyNavigationDirection" />
        public SpreadsheetEnterKeyNavigationDirection EnterKeyNavigationDirection
        {
            // The getter and setter both convert between the public and engine enums by numeric
            // value.
            get { return (SpreadsheetEnterKeyNavigationDirection)this.Implementation.EnterKeyNavigationDirection; }
            set { this.Implementation.EnterKeyNavigationDirection = (GridsCore.SpreadsheetEnterKeyNavigationDirection)value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.EnterKeyNavigationDirection" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.EnterKeyNavigationDirection" />
        /// <seealso cref="UltraSpreadsheet.ResetEnterKeyNavigationDirection" />
        protected bool ShouldSerializeEnterKeyNavigationDirection()
        {
            // `Down` is the default, so only other directions are serialized.
            return this.EnterKeyNavigationDirection != SpreadsheetEnterKeyNavigationDirection.Down;
        }

        /// <summary>
        /// Resets the enter key navigation direction to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.EnterKeyNavigationDirection" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeEnterKeyNavigationDirection"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetEnterKeyNavigationDirection()
        {
            this.EnterKeyNavigationDirection = SpreadsheetEnterKeyNavigationDirection.Down;
        }

        #endregion // EnterKeyNavigationDirection

        #region FixedDecimalPlaceCount

        /// <summary>
        /// Gets/sets the number of decimal places to use when fixed decimal is enabled.
        /// </summary>
        /// <value>The decimal place count.</value>
        /// <seealso cref="UltraSpreadsheet.ResetFixedDecimalPlaceCount" />
        public int FixedDecimalPlaceCount
        {
            // Engine-backed. The default is 2, per `ResetFixedDecimalPlaceCount`.
            get { return this.Implementation.FixedDecimalPlaceCount; }
            set { this.Implementation.FixedDecimalPlaceCount = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.FixedDecimalPlaceCount" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.FixedDecimalPlaceCount" />
        /// <seealso cref="UltraSpreadsheet.ResetFixedDecimalPlaceCount" />
        protected bool ShouldSerializeFixedDecimalPlaceCount()
        {
            // Serialized whenever it is not the default of 2.
            return this.FixedDecimalPlaceCount != 2;
        }

        /// <summary>
        /// Resets the fixed decimal place count to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.FixedDecimalPlaceCount" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeFixedDecimalPlaceCount"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetFixedDecimalPlaceCount()
        {
            this.FixedDecimalPlaceCount = 2;
        }

        #endregion // FixedDecimalPlaceCount

        #region Implementation

        /// <summary>
        /// Gets the underlying spreadsheet implementation.
        /// </summary>
        internal Spreadsheet Implementation
        {
            // The same object as `_implementation`; internal code uses this property.
            get { return this._implementation; }
        }

        #endregion // Implementation

        #region IsEnterKeyNavigationEnabled

        /// <summary>
        /// Gets/sets a value indicating whether pressing the ENTER key navigates the selection.
        /// </summary>
        /// <value>
        /// <para>If true, pressing the ENTER key will update the <see cref="P:UltraSpreadsheet.ActiveCell" /> in the appropriate direction as defined by 
        /// the value of the <see cref="P:UltraSpreadsheet.EnterKeyNavigationDirection" /> property.</para>
        /// </value>
        /// <seealso cref="UltraSpreadsheet.ResetIsEnterKeyNavigationEnabled" />
        public bool IsEnterKeyNavigationEnabled
        {
            // Engine-backed, with a default of true.
            get { return this.Implementation.IsEnterKeyNavigationEnabled; }
            set { this.Implementation.IsEnterKeyNavigationEnabled = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.IsEnterKeyNavigationEnabled" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsEnterKeyNavigationEnabled" />
        /// <seealso cref="UltraSpreadsheet.ResetIsEnterKeyNavigationEnabled" />
        protected bool ShouldSerializeIsEnterKeyNavigationEnabled()
        {
            // Serialized only when Enter-key navigation is turned off.
            return this.IsEnterKeyNavigationEnabled != true;
        }

        /// <summary>
        /// Resets the is enter key navigation enabled to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsEnterKeyNavigationEnabled" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeIsEnterKeyNavigationEnabled"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsEnterKeyNavigationEnabled()
        {
            this.IsEnterKeyNavigationEnabled = true;
        }

        #endregion // IsEnterKeyNavigationEnabled

        #region IsFixedDecimalEnabled

        /// <summary>
        /// Gets/sets a value indicating whether fixed decimal mode is enabled.
        /// </summary>
        /// <value>If true, fixed decimal mode is enabled.</value>
        /// <seealso cref="UltraSpreadsheet.ResetIsFixedDecimalEnabled" />
        public bool IsFixedDecimalEnabled
        {
            // Engine-backed, with a default of false.
            get { return this.Implementation.IsFixedDecimalEnabled; }
            set { this.Implementation.IsFixedDecimalEnabled = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.IsFixedDecimalEnabled" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsFixedDecimalEnabled" />
        /// <seealso cref="UltraSpreadsheet.ResetIsFixedDecimalEnabled" />
        protected bool ShouldSerializeIsFixedDecimalEnabled()
        {
            // Serialized only when fixed decimal mode is on.
            return this.IsFixedDecimalEnabled != false;
        }

        /// <summary>
        /// Resets the is fixed decimal enabled to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsFixedDecimalEnabled" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeIsFixedDecimalEnabled"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsFixedDecimalEnabled()
        {
            this.IsFixedDecimalEnabled = false;
        }

        #endregion // IsFixedDecimalEnabled

        #region IsInEditMode

        /// <summary>
        /// Gets a value indicating whether the current active cell is in edit mode.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsInEditMode
        {
            // Asks the engine, not the cell editor, whether a cell edit is active.
            get { return this.Implementation.IsInEditMode; }
        }

        #endregion // IsInEditMode

        #region IsInEndMode

        /// <summary>
        /// Gets/sets a value indicating whether we're in "End Mode", which occurs when the user pressed the End key.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInEndMode
        {
            // Engine-backed, with a default of false.
            get { return this.Implementation.IsInEndMode; }
            set { this.Implementation.IsInEndMode = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.IsInEndMode" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsInEndMode" />
        /// <seealso cref="UltraSpreadsheet.ResetIsInEndMode" />
        protected bool ShouldSerializeIsInEndMode()
        {
            // Serialized only while End mode is on.
            return this.IsInEndMode != false;
        }

        /// <summary>
        /// Resets the is in end mode to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsInEndMode" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeIsInEndMode"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsInEndMode()
        {
            this.IsInEndMode = false;
        }

        #endregion // IsInEndMode

        #region IsRenamingWorksheet

        /// <summary>
        /// Gets a bool indicating if a worksheet rename operation is in progress.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsRenamingWorksheet
        {
            // Read-only state reported by the engine.
            get { return this.Implementation.IsRenamingWorksheet; }
        }

        #endregion // IsRenamingWorksheet

        #region IsUndoEnabled

        /// <summary>
        /// Gets/sets if undo and redo operations should be saved for the spreadsheet.
        /// </summary>
        /// <value>Denotes if undo and redo operations should be saved for the spreadsheet.</value>
        /// <seealso cref="UltraSpreadsheet.ResetIsUndoEnabled" />
        public bool IsUndoEnabled
        {
            // Engine-backed, with a default of true.
            get { return this.Implementation.IsUndoEnabled; }
            set { this.Implementation.IsUndoEnabled = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.IsUndoEnabled" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsUndoEnabled" />
        /// <seealso cref="UltraSpreadsheet.ResetIsUndoEnabled" />
        protected bool ShouldSerializeIsUndoEnabled()
        {
            // Serialized only when undo recording is turned off.
            return this.IsUndoEnabled != true;
        }

        /// <summary>
        /// Resets the is undo enabled to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.IsUndoEnabled" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeIsUndoEnabled"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetIsUndoEnabled()
        {
            this.IsUndoEnabled = true;
        }

        #endregion // IsUndoEnabled

        #region SelectedWorksheets

        /// <summary>
        /// Gets/sets the worksheets being selected.
        /// </summary>
        /// <value>The worksheet.</value>
        /// <seealso cref="UltraSpreadsheet.ResetSelectedWorksheets" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Infragistics.Documents.Excel.Worksheet[] SelectedWorksheets
        {
            get
            {   
                // Passes through whatever array the engine returns.
                return this.Implementation.SelectedWorksheets;
            }
            set
            {
                this.Implementation.SelectedWorksheets = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.SelectedWorksheets" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.SelectedWorksheets" />
        /// <seealso cref="UltraSpreadsheet.ResetSelectedWorksheets" />
        protected bool ShouldSerializeSelectedWorksheets()
        {
            // Any non-null array counts as non-default.
            return this.SelectedWorksheets != null;
        }

        /// <summary>
        /// Resets the selected worksheets to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.SelectedWorksheets" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeSelectedWorksheets"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedWorksheets()
        {
            this.SelectedWorksheets = null;
        }

        #endregion // SelectedWorksheets

        #region SelectionMode
        /// <summary>
        /// Gets/sets the selection mode
        /// </summary>
        public SpreadsheetCellSelectionMode SelectionMode
        {
            get
            {
                // Converts between the public and engine enums by numeric value.
                return (SpreadsheetCellSelectionMode)this.Implementation.SelectionMode;
            }
            set
            {
                this.Implementation.SelectionMode = (GridsCore.SpreadsheetCellSelectionMode)value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.SelectionMode" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.SelectionMode" />
        /// <seealso cref="UltraSpreadsheet.ResetSelectionMode" />
        protected bool ShouldSerializeSelectionMode()
        {
            // `Normal` is the default.
            return this.SelectionMode != SpreadsheetCellSelectionMode.Normal;
        }

        /// <summary>
        /// Resets the selection mode to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.SelectionMode" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeSelectionMode"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectionMode()
        {
            this.SelectionMode = SpreadsheetCellSelectionMode.Normal;
        }
        #endregion //SelectionMode

        #region UndoManager

        /// <summary>
        /// Gets/sets the undo manager.
        /// </summary>
        /// <value>The undo manager.</value>
        /// <seealso cref="UltraSpreadsheet.ResetUndoManager" />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UndoManager UndoManager
        {
            // Engine-backed. Null is the default, per `ResetUndoManager`.
            get { return this.Implementation.UndoManager; }
            set { this.Implementation.UndoManager = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.UndoManager" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.UndoManager" />
        /// <seealso cref="UltraSpreadsheet.ResetUndoManager" />
        protected bool ShouldSerializeUndoManager()
        {
            // Serialized whenever a manager is assigned.
            return this.UndoManager != null;
        }

        /// <summary>
        /// Resets the undo manager to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.UndoManager" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeUndoManager"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetUndoManager()
        {
            this.UndoManager = null;
        }

        #endregion // UndoManager

        #region ValidationInputMessagePosition

        /// <summary>
        /// Gets/sets the location of the validation input message.
        /// </summary>
        /// <value>The location where the validation input message should be displayed.</value>
        /// <remarks>
        /// <p class="note">The <see cref="T:System.Nullable`1.HasValue">nullable</see> value converted to PointF represents the
        /// X-Y coordinate where the spreadsheet should position the validation input message.  If HasValue returns False, then
        /// the spreadsheet will position the message relative to the active cell location.</p>
        /// </remarks>
        /// <seealso cref="UltraSpreadsheet.ResetValidationInputMessagePosition" />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public System.Drawing.PointF? ValidationInputMessagePosition
        {
            get
            {
                // Engine-backed. Null means no fixed position was set.
                return this.Implementation.ValidationInputMessagePosition;
            }
            set
            {
                this.Implementation.ValidationInputMessagePosition = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ValidationInputMessagePosition" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ValidationInputMessagePosition" />
        /// <seealso cref="UltraSpreadsheet.ResetValidationInputMessagePosition" />
        protected bool ShouldSerializeValidationInputMessagePosition()
        {
            // Serialized only when a fixed position is set.
            return this.ValidationInputMessagePosition != null;
        }

        /// <summary>
        /// Resets the validation input message position to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ValidationInputMessagePosition" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeValidationInputMessagePosition"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetValidationInputMessagePosition()
        {
            this.ValidationInputMessagePosition = null;
        }

        #endregion // ValidationInputMessagePosition

        #region Workbook

        /// <summary>
        /// Represents the workbook. 
        /// </summary>
        /// <value>The workbook.</value>
        /// <seealso cref="UltraSpreadsheet.ResetWorkbook" />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Infragistics.Documents.Excel.Workbook Workbook
        {
            get
            {
                // The workbook is held by the engine; this control keeps no copy.
                return this.Implementation.Workbook;
            }
            set
            {
                this.Implementation.Workbook = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.Workbook" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.Workbook" />
        /// <seealso cref="UltraSpreadsheet.ResetWorkbook" />
        protected bool ShouldSerializeWorkbook()
        {
            // Serialized whenever a workbook is assigned.
            return this.Workbook != null;
        }

        /// <summary>
        /// Resets the workbook to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.Workbook" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeWorkbook" />
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetWorkbook()
        {
            this.Workbook = null;
        }

        #endregion // Workbook

        #region ZoomLevel

        /// <summary>
        /// Gets/sets the percent of zoom to apply to the spreadsheet.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ZoomLevel
        {
            // Engine-backed percentage. 100 is the default.
            get { return this.Implementation.ZoomLevel; }
            set { this.Implementation.ZoomLevel = value; }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ZoomLevel" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ZoomLevel" />
        /// <seealso cref="UltraSpreadsheet.ResetZoomLevel" />
        protected bool ShouldSerializeZoomLevel()
        {
            // Serialized when the zoom differs from 100 percent.
            return this.ZoomLevel != 100;
        }

        /// <summary>
        /// Resets the zoom level to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.ZoomLevel" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeZoomLevel"/>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetZoomLevel()
        {
            this.ZoomLevel = 100;
        }

        #endregion // ZoomLevel

        #region Appearance

        /// <summary>
        /// Gets/sets the appearance of the control.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_Appearance")]
        public AppearanceBase Appearance
        {
            // The holder is created and subscribed on first use, in either accessor, and is then
            // linked to the `Appearances` collection. That link lets the appearance be an entry of
            // the shared collection rather than only a private object.
            get
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if (this.appearanceHolder.Collection == null)
                    this.appearanceHolder.Collection = this.Appearances;

                return this.appearanceHolder.Appearance;
            }
            set
            {
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
                    this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if (this.appearanceHolder.Collection == null)
                    this.appearanceHolder.Collection = this.Appearances;

                // Compares references, so assigning the instance already held does not raise a
                // property change notification.
                if ((object)value != (object)this.appearanceHolder.Appearance)
                {
                    this.appearanceHolder.Appearance = value;
                    this.NotifyPropChange(PropertyIds.Appearance);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.Appearance" /> property should be serialized at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeAppearance()
        {
            // The holder must exist, hold an appearance, and report that appearance as worth
            // serializing.
            return this.appearanceHolder != null && this.appearanceHolder.HasAppearance && this.appearanceHolder.ShouldSerialize();
        }

        /// <summary>
        /// Resets the appearance to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAppearance()
        {
            // Does nothing when there is no serializable appearance, so no change notification is
            // raised in that case.
            if (this.ShouldSerializeAppearance())
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.Appearance);
            }
        }

        /// <summary>
        /// Same test as `ShouldSerializeAppearance`. `ResolveAppearance` uses it to decide whether
        /// the control's own appearance takes part.
        /// </summary>
        internal bool HasAppearance
        {
            get { return this.ShouldSerializeAppearance(); }
        }

        #endregion // Appearance

        #region Appearances

        /// <summary>
        /// Gets the collection of appearances used by the control.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_Appearances")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearancesCollection Appearances
        {
            // Created on first read and given this control as its image list provider. Property
            // changes inside the collection reach `OnSubObjectPropChanged` through the shared
            // handler.
            get
            {
                if (this.appearances == null)
                {
                    this.appearances = new AppearancesCollection((IImageListProvider)this);
                    this.appearances.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.appearances;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.Appearances" /> collection should be serialized at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected bool ShouldSerializeAppearances()
        {
            // An empty collection is not serialized.
            return this.appearances != null && this.appearances.Count > 0;
        }

        /// <summary>
        /// Resets the appearances collection.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ResetAppearances()
        {
            // Unsubscribes and drops the collection without disposing it and without raising a
            // change notification. The next read of `Appearances` builds a new, empty one. The
            // holder's link to the old collection is not touched here.
            if (this.appearances != null)
            {
                this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                this.appearances = null;
            }
        }

        #endregion // Appearances

        #region BorderStyle

        /// <summary>
        /// Gets/sets the border style of the control.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadSheet_P_BorderStyle")]
        public UIElementBorderStyle BorderStyle
        {
            // The raw setting. `BorderStyleResolved` gives the style after application styling and
            // defaults.
            get { return this.borderStyle; }
            set
            {
                // Validation runs only for a new value, so assigning the current value never
                // throws.
                if (value != this.borderStyle)
                {
                    SpreadsheetUtilities.ValidateEnum("BorderStyle", typeof(UIElementBorderStyle), value);

                    this.borderStyle = value;

                    this.NotifyPropChange(PropertyIds.BorderStyle);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.BorderStyle" /> property should be serialized at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected bool ShouldSerializeBorderStyle()
        {
            return this.borderStyle != UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Resets the border style to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetBorderStyle()
        {
            this.BorderStyle = UIElementBorderStyle.Default;
        }

        #endregion // BorderStyle

        #region CurrentState

        /// <summary>
        /// Gets the current state of the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraSpreadsheetState CurrentState
        {
            // Asks the engine for all state flags at once. `IsInputKey` and `PerformAction` pass
            // the result as a `long` bitmask to the key action mappings.
            get { return (UltraSpreadsheetState)this.Implementation.GetCurrentState(SpreadsheetStates.All, null); }
        }

        #endregion // CurrentState

        #region EventManager

        /// <summary>
        /// Gets the object used to enable and disable the control's events.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraSpreadsheetEventManager EventManager
        {
            get
            {
                // Created on first read and bound to this control.
                if (this.eventManager == null)
                    this.eventManager = new UltraSpreadsheetEventManager(this);

                return this.eventManager;
            }
        }

        #endregion // EventManager

        #region FormulaBar

        /// <summary>
        /// Gets the object that defines the settings of the formula bar.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadSheet_P_FormulaBar")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public FormulaBar FormulaBar
        {
            // Created on first read. Unlike the appearance objects, it subscribes
            // `OnSubObjectPropChanged` directly, and `Dispose` removes that same handler.
            get
            {
                if (this.formulaBar == null)
                {
                    this.formulaBar = new FormulaBar(this);
                    this.formulaBar.SubObjectPropChanged += this.OnSubObjectPropChanged;
                }

                return this.formulaBar;
            }
        }

        #endregion // FormulaBar

        #region ImageList

        /// <summary>
        /// Gets/sets the image list used by the control's appearances.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_ImageList")]
        public System.Windows.Forms.ImageList ImageList
        {
            // The setter compares references. Only a different list notifies, and that
            // notification dirties the elements through `OnPropertyChanged`.
            get { return this.imageList; }
            set
            {
                if (this.imageList != value)
                {
                    this.imageList = value;
                    this.NotifyPropChange(PropertyIds.ImageList);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ImageList" /> property should be serialized at design time.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool ShouldSerializeImageList()
        {
            return this.imageList != null;
        }

        /// <summary>
        /// Resets the image list to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetImageList()
        {
            this.ImageList = null;
        }

        #endregion // ImageList

        #region ImageTransparentColor

        /// <summary>
        /// Gets/sets the color that is treated as transparent in images.
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_ImageTransparentColor")]
        public System.Drawing.Color ImageTransparentColor
        {
            // `Color.Empty` means not set and is reported as `Color.Transparent`.
            get
            {
                if (this.imageTransparentColor.IsEmpty)
                    return System.Drawing.Color.Transparent;

                return this.imageTransparentColor;
            }
            set
            {
                // Compares against the raw field, so setting `Transparent` while the field is
                // `Empty` still counts as a change and notifies.
                if (value != this.imageTransparentColor)
                {
                    this.imageTransparentColor = value;
                    this.NotifyPropChange(PropertyIds.ImageTransparentColor);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.ImageTransparentColor" /> property should be serialized at design time.
        /// </summary>
        protected bool ShouldSerializeImageTransparentColor()
        {
            // Neither the unset value nor `Transparent` is serialized.
            return !this.imageTransparentColor.IsEmpty && this.imageTransparentColor != System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Resets the image transparent color to its default value.
        /// </summary>
        public void ResetImageTransparentColor()
        {
            // Stores `Empty`, which the getter then reports as `Transparent`.
            this.ImageTransparentColor = System.Drawing.Color.Empty;
        }

        /// <summary>
        /// The color actually used for images, combining the control setting, application styling
        /// and defaults. The value is cached through `StyleUtils`. `OnPropertyChanged` clears that
        /// cache when `ImageTransparentColor` or `BorderStyle` changes.
        /// </summary>
        internal System.Drawing.Color ImageTransparentColorResolved
        {
            get
            {
                object value;
                if (!StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ImageTransparentColor, out value))
                {
                    System.Drawing.Color defaultColor = Internal.Constants.Default_ImageTransparentColor;
                    System.Drawing.Color primaryColor = this.ImageTransparentColor;
                    ComponentRole role = this.ComponentRole;
                    role.GetProperty("ImageTransparentColor");
                    value = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.ImageTransparentColor, primaryColor, defaultColor, System.Drawing.Color.Transparent);
                }

                return (System.Drawing.Color)value;
            }
        }

        #endregion // ImageTransparentColor

        #region KeyActionMappings

        /// <summary>
        /// Gets the mappings between keys and the actions they perform.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UltraSpreadsheetKeyActionMappings KeyActionMappings
        {
            // Created on first read with the default mappings.
            get
            {
                if (this.keyActionMappings == null)
                    this.keyActionMappings = new UltraSpreadsheetKeyActionMappings();

                return this.keyActionMappings;
            }
        }

        #endregion // KeyActionMappings

        #region Panes

        /// <summary>
        /// Gets the panes of the active worksheet.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<SpreadsheetPane> Panes
        {
            // Built in `OnCreateImplementation`, so it is non-null once the constructor returns.
            get { return this._panesInternal; }
        }

        #endregion // Panes

        #endregion // Public Properties

        #region Internal Properties

        #region CellEditor

        /// <summary>
        /// Created on first read. Before its events are hooked, the editor's own key mappings for
        /// print, cancel, clipboard, undo/redo and bold/italic/underline/strikeout are removed. The
        /// editor therefore no longer performs those actions on its own when the bound keys are
        /// pressed.
        /// </summary>
        internal FormattedLinkEditor CellEditor
        {
            get 
            {
                if (this.cellEditor == null)
                {
                    this.cellEditor = new FormattedLinkEditor(true);

                    Infragistics.Win.FormattedLinkLabel.KeyActionMappings sharedKeyMappings = this.cellEditor.KeyActionMappings;
                    // Walks the list backwards so that removing an entry does not shift any entry
                    // still to be visited. Going forwards, removing index 3 would move index 4
                    // down to 3, and the loop would skip it.
                    for (int i = sharedKeyMappings.Count - 1; i >= 0; i--)
                    {
                        Infragistics.Win.FormattedLinkLabel.KeyActionMapping mapping = sharedKeyMappings[i];
                        switch (mapping.ActionCode)
                        {
                            case FormattedLinkEditorAction.Print:
                            case FormattedLinkEditorAction.CancelCellEditing:            
                            case FormattedLinkEditorAction.PrintPreview:            
                            case FormattedLinkEditorAction.Copy:        
                            case FormattedLinkEditorAction.Cut:        
                            case FormattedLinkEditorAction.Paste:        
                            case FormattedLinkEditorAction.Undo:        
                            case FormattedLinkEditorAction.Redo:        
                            case FormattedLinkEditorAction.SetTextBold:        
                            case FormattedLinkEditorAction.ClearTextBold:        
                            case FormattedLinkEditorAction.SetTextItalic:        
                            case FormattedLinkEditorAction.ClearTextItalic:        
                            case FormattedLinkEditorAction.SetTextUnderline:        
                            case FormattedLinkEditorAction.ClearTextUnderline:        
                            case FormattedLinkEditorAction.SetTextStrikeout:        
                            case FormattedLinkEditorAction.ClearTextStrikeout:    
                                sharedKeyMappings.Remove(mapping);
                                continue;
                            default: 
                                continue;
                        }
                    }

                    // Hooked only after pruning, so the control's handlers see the editor with its
                    // reduced mappings.
                    this.HookIntoEditor(cellEditor, true);  
                }
                return this.cellEditor; 
            }
        }
        #endregion

        #region CellEditorOwner

        internal object cellEditorOwnerContext = new object();

        /// <summary>
        /// Created on first read and bound to this control.
        /// </summary>
        internal Infragistics.Win.UltraWinSpreadsheet.Editors.CellEditorOwner CellEditorOwner
        {
            get 
            {
                if (this.cellEditorOwner == null)
                {
                    this.cellEditorOwner = new Infragistics.Win.UltraWinSpreadsheet.Editors.CellEditorOwner(this);
                }
                return this.cellEditorOwner; 
            }
        }
        #endregion

        #region CellValue
        
        /// <summary>
        /// Cached cell text shown when the cell editor is not editing.
        /// </summary>
        private object cellValue;

        [Bindable( true )]
        [Localizable(true)]
        [TypeConverter( typeof( System.ComponentModel.StringConverter ) )]
        internal object CellValue
        {
            // While the cell editor is editing and has edit info, the editor's live value is
            // returned. Otherwise the cached value is returned.
            get
            {
                if (this.CellEditor.IsInEditMode )
                {
                    if(this.CellEditor.EditInfo != null)
                        return this.CellEditor.Value;
                }

                return this.cellValue;
            }
            // While the cell editor is editing, the value is also pushed into it. The cached copy
            // changes only when the new value differs by reference, because `!=` on `object`
            // compares references. A non-null value is treated as a string and each
            // `Environment.NewLine` becomes the markup `<br/>`; for example "a\r\nb" on Windows is
            // stored as "a<br/>b". Each display is dirtied only when its own editor is not
            // editing.
            set
            {
                // Set the value to the editor if it is in edit mode
                if (this.CellEditor.IsInEditMode)
                    this.CellEditor.Value = value;
                
                // Only call the dirty handler if the value of cell is different
                if( this.cellValue != value )
                {
                    this.cellValue = value;
                    if (cellValue != null)
                    {
                        this.cellValue = ((string)this.cellValue).Replace(Environment.NewLine, "<br/>");
                    }

                    if( this.CellEditor.IsInEditMode == false )
                        this.DirtyCellUIElement( );

                    if (this.FormulaTextBoxEditor.IsInEditMode == false)
                        DirtyFormulaTextBoxUIElement();
                }
            }
        }

        /// <summary>
        /// Finds the formula text box element under the root element and dirties it with
        /// invalidation so it repaints. It does nothing when that element is absent.
        /// </summary>
        private void DirtyFormulaTextBoxUIElement()
        {
            UltraSpreadsheetUIElement controlElement = this.ControlUIElement as UltraSpreadsheetUIElement;

            UIElement element = controlElement.GetDescendant(typeof(FormulaTextBoxUIElement));

            if( element != null )
                element.DirtyChildElements(true);
        }

        /// <summary>
        /// Dirties the UI Element for the in cell edit mode cell
        /// </summary>
        /// <remarks>This will dirty the InPlaceEditorBackgroundUIElement</remarks>
        private void DirtyCellUIElement( )
        {
            // Finds the in-place editor background element and dirties it with invalidation. It
            // does nothing when that element is absent.
            UltraSpreadsheetUIElement controlElement = this.ControlUIElement as UltraSpreadsheetUIElement;

            UIElement element = controlElement.GetDescendant(typeof(UIElements.InPlaceEditorBackgroundUIElement));

            if( element != null )
                element.DirtyChildElements(true);
        }

        /// <summary>
        /// Mark the formula buttons for redrawing and to have their child 
        /// elements recalculated.
        /// </summary>
        private void DirtyFormulaButtonUIElements()
        {
            // Dirties each child of the formula buttons area. `Implementation_PropertyChanged`
            // calls this when the engine's edit state changes so the buttons repaint for the new
            // state.
            UltraSpreadsheetUIElement controlElement = this.ControlUIElement as UltraSpreadsheetUIElement;

            UIElement buttonAreaElement = controlElement.GetDescendant(typeof(FormulaButtonsAreaUIElement));

            if (buttonAreaElement == null)
                return;

            foreach (UIElement child in buttonAreaElement.ChildElements)
                child.DirtyChildElements(true);
        }
        #endregion // CellValue

        #region FormulaTextBoxEditor

        /// <summary>
        /// Created on first read with one state button on the right. That button is found again by
        /// the key "FormulaTextBoxExpansionButton" in `OnSubObjectPropChanged` to mirror
        /// `FormulaBar.Expanded`. `FormulaTextBoxEditor_AfterEditorButtonCheckStateChanged` pushes
        /// its checked state the other way and swaps its image.
        /// </summary>
        internal EditorWithText FormulaTextBoxEditor
        {
            get 
            {
                if (this.formulaTextBoxEditor == null) 
                {
                    this.formulaTextBoxEditor = new EditorWithText();

                    StateEditorButton expandButton = new StateEditorButton();
                    expandButton.Key = "FormulaTextBoxExpansionButton";
                    expandButton.DisplayStyle = Infragistics.Win.UltraWinEditors.StateButtonDisplayStyle.Image;
                    expandButton.ButtonStyle = Win.UIElementButtonStyle.PopupSoftBorderless;
                    expandButton.Appearance.BackColor = System.Drawing.Color.Transparent;
                    expandButton.Appearance.Image = SpreadsheetUtilities.GetCachedImage(CachedImages.FormulaBar_Expand);

                    this.formulaTextBoxEditor.ButtonsRight.Add(expandButton);

                    this.HookIntoEditor(this.formulaTextBoxEditor, true);                    
                }
                return this.formulaTextBoxEditor; 
            }
        }

        #endregion // FormulaTextBoxEditor

        #region FormulaTextBoxEditorOwner

        internal object formulaTextBoxEditorOwnerContext = new object();

        /// <summary>
        /// Created on first read and bound to this control.
        /// </summary>
        internal Infragistics.Win.UltraWinSpreadsheet.Editors.FormulaTextBoxEditorOwner FormulaTextBoxEditorOwner
        {
            get 
            {
                if (this.formulaTextBoxEditorOwner == null)
                {
                    this.formulaTextBoxEditorOwner = new Infragistics.Win.UltraWinSpreadsheet.Editors.FormulaTextBoxEditorOwner(this);
                }
                return this.formulaTextBoxEditorOwner; 
            }
        }
        #endregion

        #region FormulaTextBoxValue
        
        private string formulaTextBoxValue;

        /// <summary>
        /// Every assignment dirties the formula text box element, even when the value is unchanged.
        /// </summary>
        internal string FormulaTextBoxValue
        {
            get
            {
                return this.formulaTextBoxValue;
            }
            set
            {
                this.formulaTextBoxValue = value;

                this.DirtyFormulaTextBoxUIElement();
            }
        }

        #endregion // FormulaTextBoxValue
    
        #region InternalDesignerChangeNotificationsDisabled

        /// <summary>
        /// Nesting depth of internal requests to suppress designer change notifications.
        /// </summary>
        private int internalDesignerChangeNotificationsDisabled;

        //This is to keep track of nested calls from within the library.
        //It leaves the underlying UltraControlBase class unchanged.
        internal bool InternalDesignerChangeNotificationsDisabled
        {
            // Reports the base flag, which this property keeps true while the depth is above zero.
            get
            {
                return this.DesignerChangeNotificationsDisabled;
            }
            // Each `true` adds one level and each `false` removes one. Calls must be paired: after
            // two `true` calls and one `false`, the depth is 1 and notifications stay disabled.
            set
            {
                if (value)
                    this.internalDesignerChangeNotificationsDisabled++;
                else
                    this.internalDesignerChangeNotificationsDisabled--;

                this.DesignerChangeNotificationsDisabled = this.internalDesignerChangeNotificationsDisabled != 0;
            }
        }

        #endregion // InternalDesignerChangeNotificationsDisabled

        #region IsDesignMode

        /// <summary>
        /// Exposes the protected `DesignMode` flag to internal code.
        /// </summary>
        internal bool IsDesignMode
        {
            get { return this.DesignMode; }
        }
        #endregion // IsDesignMode
                
        #region KeyboardFocusedObject

        /// <summary>
        /// Which embedded editor currently receives keyboard input. Only `SetKeyboardFocusedObject`
        /// changes it, and `ExitEditModeOnCurrentEditorIfNeeded` resets it to `None` after a
        /// successful exit.
        /// </summary>
        Infragistics.Win.UltraWinSpreadsheet.KeyboardFocusedObject keyboardFocusedObject;

        /// <summary>
        /// Gets the object that should receive keyboard input.
        /// </summary>
        internal KeyboardFocusedObject KeyboardFocusedObject
        {
            get { return this.keyboardFocusedObject; }
        }
        #endregion // KeyboardFocusedObject

        #region NameBoxEditor

        /// <summary>
        /// Created on first read. `HookIntoEditor` also subscribes its `SelectionChangeCommitted`
        /// so a choice picked from the drop-down reaches the engine.
        /// </summary>
        internal EditorWithCombo NameBoxEditor
        {
            get 
            {
                if (this.nameBoxEditor == null)
                {
                    this.nameBoxEditor = new EditorWithCombo();

                    this.HookIntoEditor(this.nameBoxEditor, true);
                }
                return this.nameBoxEditor; 
            }
        }
        #endregion // NameBoxEditor

        #region NameBoxEditorOwner

        internal object nameBoxEditorOwnerContext = new object();

        /// <summary>
        /// Created on first read and bound to this control.
        /// </summary>
        internal Infragistics.Win.UltraWinSpreadsheet.Editors.NameBoxEditorOwner NameBoxEditorOwner
        {
            get 
            {
                if (this.nameBoxEditorOwner == null)
                {
                    this.nameBoxEditorOwner = new Infragistics.Win.UltraWinSpreadsheet.Editors.NameBoxEditorOwner(this);
                }
                return this.nameBoxEditorOwner; 
            }
        }
        #endregion

        #region ShouldCellProcessKeyStroke
        /// <summary>
        /// Decides whether a key event should be passed on to the cell editor. This requires that
        /// the editor exists and is editing, that keyboard focus is set to the cell, and that focus
        /// is inside this control. With no key (the `KeyPress` path) the answer is yes. Alt+Enter
        /// is always accepted so it can insert a line break. Any other key is accepted only if the
        /// editor reports it as an input key.
        /// </summary>
        private bool ShouldCellProcessKeyStroke(Keys? keys = null)
        {
            // Reads the field, not the property, so this check never creates the cell editor.
            if (this.cellEditor == null)
                return false;

            if (!this.cellEditor.IsInEditMode)
                return false;

            switch (keyboardFocusedObject)
            {
                case KeyboardFocusedObject.Cell:

                    if (this.ContainsFocus)
                    {
                        if (keys == null)
                            return true;

                        if (keys == (Keys.Alt | Keys.Enter))
                            return true;

                        return this.CellEditor.IsInputKey(keys.Value);
                    }
                    return false;

                case KeyboardFocusedObject.None:
                case KeyboardFocusedObject.NameBox:
                case KeyboardFocusedObject.FormulaTextBox:
                case KeyboardFocusedObject.TabItem:
                default:
                    return false;
            }
        }

        #endregion // ShouldCellProcessKeyStroke

        #region SpreadsheetAreaElement

        /// <summary>
        /// Returns null until the root element exists. Reading the field avoids creating the root
        /// just to search it.
        /// </summary>
        internal SpreadsheetAreaUIElement SpreadsheetAreaElement
        {
            get
            {
                if (null == this.controlElement)
                    return null;

                return this.controlElement.GetDescendant(typeof(SpreadsheetAreaUIElement)) as SpreadsheetAreaUIElement;
            }
        }

        #endregion // SpreadsheetAreaElement

        #region SpreadsheetEditModeManager

        internal WfSpreadsheetCellEditManager SpreadsheetEditModeManager
        {
            // Valid because `CreateCellEditManager` always gives the engine a
            // `WfSpreadsheetCellEditManager`.
            get { return (WfSpreadsheetCellEditManager)this.Implementation.CellEditManager; }
        }

        #endregion SpreadsheetEditModeManager

        #region SubObjectPropChangeHandler

        /// <summary>
        /// One delegate instance is reused for every subscribe and unsubscribe against the
        /// appearances collection, the appearance holder and the scrollbar look.
        /// </summary>
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

        private SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                if (this.subObjectPropChangeHandler == null)
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

                return this.subObjectPropChangeHandler;
            }
        }

        #endregion // SubObjectPropChangeHandler

        #region TabItemEditor

        /// <summary>
        /// Created on first read and used while a worksheet tab is being renamed.
        /// </summary>
        internal EditorWithText TabItemEditor
        {
            get 
            {
                if (this.tabItemEditor == null)
                {
                    this.tabItemEditor = new EditorWithText();

                    this.HookIntoEditor(this.tabItemEditor, true);                    
                }
                return this.tabItemEditor; 
            }
        }

        #endregion // TabItemEditor

        #region TabItemEditorOwner

        /// <summary>
        /// Created on first read and bound to this control.
        /// </summary>
        internal Infragistics.Win.UltraWinSpreadsheet.Editors.TabItemEditorOwner TabItemEditorOwner
        {
            get 
            {
                if (this.tabItemEditorOwner == null)
                {
                    this.tabItemEditorOwner = new Infragistics.Win.UltraWinSpreadsheet.Editors.TabItemEditorOwner(this);
                }
                return this.tabItemEditorOwner; 
            }
        }
        #endregion

        #endregion // Internal Properties
        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Returns information about the spreadsheet at the specified point.
        /// </summary>
        /// <param name="point">The point to test.</param>
        /// <returns>The result of the hit test.</returns>
        public SpreadsheetHitTestResult HitTest(System.Drawing.PointF point)
        {
            // The point is passed unchanged to the engine, and its result is converted to the
            // external hit test object.
            return (SpreadsheetHitTestResult)WidgetUtilities.ToExternalObject(this.Implementation.HitTest(point));
        }

        #endregion // Public Methods

        #region Events

        #region CommandExecuted

        /// <summary>
        /// Relays the engine event. The internal args are converted to their external wrapper and
        /// the public event is raised.
        /// </summary>
        private void OnCommandExecuted(object sender, GridsCore.SpreadsheetCommandExecutedEventArgs e)
        {
            this.OnCommandExecuted((Win.UltraWinSpreadsheet.SpreadsheetCommandExecutedEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called after a command has been executed.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCommandExecutedEventArgs"/> for the event.</param>
        protected virtual void OnCommandExecuted(SpreadsheetCommandExecutedEventArgs e)
        {
            // Reads the delegate once so a concurrent remove cannot make it null between the check
            // and the call.
            EventHandler<SpreadsheetCommandExecutedEventArgs> handler = this._commandExecuted;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs after a command has been executed.
        /// </summary>
        public event EventHandler<SpreadsheetCommandExecutedEventArgs> CommandExecuted
        {
            // The previous delegate is snapshotted so the engine handler is attached only on the
            // transition from no listeners to some. For example, the first add attaches it, a
            // second add does not, and removing both detaches it again.
            add
            {
                EventHandler<SpreadsheetCommandExecutedEventArgs> handler = this._commandExecuted;
                this._commandExecuted += value;
                if (this._commandExecuted != null && handler == null)
                    this.Implementation.CommandExecuted += OnCommandExecuted;
            }
            remove
            {
                EventHandler<SpreadsheetCommandExecutedEventArgs> handler = this._commandExecuted;
                this._commandExecuted -= value;
                if (this._commandExecuted == null && handler != null)
                    this.Implementation.CommandExecuted -= OnCommandExecuted;
            }
        }

        #endregion // CommandExecuted

        #region CommandExecuting

        /// <summary>
        /// For a cancelable "before" event, the internal state such as a cancel request is copied
        /// into the wrapper before handlers run and copied back afterwards. Changes a handler makes
        /// therefore reach the engine.
        /// </summary>
        private void OnCommandExecuting( object sender, GridsCore.SpreadsheetCommandExecutingEventArgs e )
        {
            SpreadsheetCommandExecutingEventArgs args = (SpreadsheetCommandExecutingEventArgs)WidgetUtilities.ToExternalObject(e);
            args.CopyFromInternalBaseClassInfo(e);
            this.OnCommandExecuting(args);
            args.CopyToInternalBaseClassInfo(e);
        }

        /// <summary>
        /// Called when a command is about to be executed.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCommandExecutingEventArgs"/> for the event.</param>
        protected virtual void OnCommandExecuting(SpreadsheetCommandExecutingEventArgs e)
        {
            EventHandler<SpreadsheetCommandExecutingEventArgs> handler = this._commandExecuting;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs before a command is executed.
        /// </summary>
        public event EventHandler<SpreadsheetCommandExecutingEventArgs> CommandExecuting
        {
            // Attaches or detaches the engine handler only on the transitions to and from zero
            // listeners, as `CommandExecuted` does.
            add
            {
                EventHandler<SpreadsheetCommandExecutingEventArgs> handler = this._commandExecuting;
                this._commandExecuting += value;
                if (this._commandExecuting != null && handler == null)
                    this.Implementation.CommandExecuting += OnCommandExecuting;
            }
            remove
            {
                EventHandler<SpreadsheetCommandExecutingEventArgs> handler = this._commandExecuting;
                this._commandExecuting -= value;
                if (this._commandExecuting == null && handler != null)
                    this.Implementation.CommandExecuting -= OnCommandExecuting;
            }
        }

        #endregion // CommandExecuting

        #region EditModeEntered

        /// <summary>
        /// Relays the engine's edit-started notification as the public event.
        /// </summary>
        private void OnEditModeEntered(object sender, GridsCore.SpreadsheetEditModeEnteredEventArgs e)
        {
            this.OnEditModeEntered((Win.UltraWinSpreadsheet.SpreadsheetEditModeEnteredEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when the control has entered edit mode for editing the value of a cell.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditModeEnteredEventArgs"/> for the event.</param>
        protected virtual void OnEditModeEntered(SpreadsheetEditModeEnteredEventArgs e)
        {
            EventHandler<SpreadsheetEditModeEnteredEventArgs> handler = this._editModeEntered;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs after the control enters edit mode for editing the value of a cell.
        /// </summary>
        public event EventHandler<SpreadsheetEditModeEnteredEventArgs> EditModeEntered
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditModeEnteredEventArgs> handler = this._editModeEntered;
                this._editModeEntered += value;
                if (this._editModeEntered != null && handler == null)
                    this.Implementation.EditModeEntered += OnEditModeEntered;
            }
            remove
            {
                EventHandler<SpreadsheetEditModeEnteredEventArgs> handler = this._editModeEntered;
                this._editModeEntered -= value;
                if (this._editModeEntered == null && handler != null)
                    this.Implementation.EditModeEntered -= OnEditModeEntered;
            }
        }

        #endregion // EditModeEntered

        #region EditModeEntering

        /// <summary>
        /// Round-trips the args through the wrapper, so a handler can change what the engine does
        /// when entering edit mode.
        /// </summary>
        private void OnEditModeEntering(object sender, GridsCore.SpreadsheetEditModeEnteringEventArgs e)
        {
            SpreadsheetEditModeEnteringEventArgs args = (SpreadsheetEditModeEnteringEventArgs)WidgetUtilities.ToExternalObject(e);
            args.CopyFromInternalBaseClassInfo(e);
            this.OnEditModeEntering(args);
            args.CopyToInternalBaseClassInfo(e);
        }

        /// <summary>
        /// Called when the control is about to enter edit mode for editing the value of a cell.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditModeEnteringEventArgs"/> for the event.</param>
        protected virtual void OnEditModeEntering(SpreadsheetEditModeEnteringEventArgs e)
        {
            EventHandler<SpreadsheetEditModeEnteringEventArgs> handler = this._editModeEntering;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs before the control enters edit mode for editing the value of a cell.
        /// </summary>
        public event EventHandler<SpreadsheetEditModeEnteringEventArgs> EditModeEntering
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditModeEnteringEventArgs> handler = this._editModeEntering;
                this._editModeEntering += value;
                if (this._editModeEntering != null && handler == null)
                    this.Implementation.EditModeEntering += OnEditModeEntering;
            }
            remove
            {
                EventHandler<SpreadsheetEditModeEnteringEventArgs> handler = this._editModeEntering;
                this._editModeEntering -= value;
                if (this._editModeEntering == null && handler != null)
                    this.Implementation.EditModeEntering -= OnEditModeEntering;
            }
        }

        #endregion // EditModeEntering

        #region EditModeExited

        /// <summary>
        /// Relays the engine's edit-ended notification.
        /// </summary>
        private void OnEditModeExited(object sender, GridsCore.SpreadsheetEditModeExitedEventArgs e)
        {
            this.OnEditModeExited((Win.UltraWinSpreadsheet.SpreadsheetEditModeExitedEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when the control has exited edit mode for editing the value of a cell.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditModeExitedEventArgs"/> for the event.</param>
        protected virtual void OnEditModeExited(SpreadsheetEditModeExitedEventArgs e)
        {
            EventHandler<SpreadsheetEditModeExitedEventArgs> handler = this._editModeExited;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs after the control exits edit mode for editing the value of a cell.
        /// </summary>
        public event EventHandler<SpreadsheetEditModeExitedEventArgs> EditModeExited
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditModeExitedEventArgs> handler = this._editModeExited;
                this._editModeExited += value;
                if (this._editModeExited != null && handler == null)
                    this.Implementation.EditModeExited += OnEditModeExited;
            }
            remove
            {
                EventHandler<SpreadsheetEditModeExitedEventArgs> handler = this._editModeExited;
                this._editModeExited -= value;
                if (this._editModeExited == null && handler != null)
                    this.Implementation.EditModeExited -= OnEditModeExited;
            }
        }

        #endregion // EditModeExited

        #region EditModeExiting

        /// <summary>
        /// Round-trips the args, so a handler's changes to the exit request reach the engine.
        /// </summary>
        private void OnEditModeExiting(object sender, GridsCore.SpreadsheetEditModeExitingEventArgs e)
        {
            SpreadsheetEditModeExitingEventArgs args = (SpreadsheetEditModeExitingEventArgs)WidgetUtilities.ToExternalObject(e);
            args.CopyFromInternalBaseClassInfo(e);
            this.OnEditModeExiting(args);
            args.CopyToInternalBaseClassInfo(e);
        }

        /// <summary>
        /// Called when the control is about to exit edit mode for editing the value of a cell.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditModeExitingEventArgs"/> for the event.</param>
        protected virtual void OnEditModeExiting(SpreadsheetEditModeExitingEventArgs e)
        {
            EventHandler<SpreadsheetEditModeExitingEventArgs> handler = this._editModeExiting;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs before the control exits edit mode for editing the value of a cell.
        /// </summary>
        public event EventHandler<SpreadsheetEditModeExitingEventArgs> EditModeExiting
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditModeExitingEventArgs> handler = this._editModeExiting;
                this._editModeExiting += value;
                if (this._editModeExiting != null && handler == null)
                    this.Implementation.EditModeExiting += OnEditModeExiting;
            }
            remove
            {
                EventHandler<SpreadsheetEditModeExitingEventArgs> handler = this._editModeExiting;
                this._editModeExiting -= value;
                if (this._editModeExiting == null && handler != null)
                    this.Implementation.EditModeExiting -= OnEditModeExiting;
            }
        }

        #endregion // EditModeExiting

        #region EditModeValidationError

        /// <summary>
        /// Relays the engine's validation error notification as the public event.
        /// </summary>
        private void OnEditModeValidationError(object sender, GridsCore.SpreadsheetEditModeValidationErrorEventArgs e)
        {
            this.OnEditModeValidationError((Win.UltraWinSpreadsheet.SpreadsheetEditModeValidationErrorEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when a validation error occurs while trying to commit edits.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditModeValidationErrorEventArgs"/> for the event.</param>
        protected virtual void OnEditModeValidationError(SpreadsheetEditModeValidationErrorEventArgs e)
        {
            EventHandler<SpreadsheetEditModeValidationErrorEventArgs> handler = this._editModeValidationError;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when a validation error warning occurs while trying to commit edits to the workbook.
        /// </summary>
        public event EventHandler<SpreadsheetEditModeValidationErrorEventArgs> EditModeValidationError
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditModeValidationErrorEventArgs> handler = this._editModeValidationError;
                this._editModeValidationError += value;
                if (this._editModeValidationError != null && handler == null)
                    this.Implementation.EditModeValidationError += OnEditModeValidationError;
            }
            remove
            {
                EventHandler<SpreadsheetEditModeValidationErrorEventArgs> handler = this._editModeValidationError;
                this._editModeValidationError -= value;
                if (this._editModeValidationError == null && handler != null)
                    this.Implementation.EditModeValidationError -= OnEditModeValidationError;
            }
        }

        #endregion // EditModeValidationError
        
        #region EditRangePasswordNeeded

        /// <summary>
        /// Round-trips the args, so values a handler supplies, such as a password, reach the
        /// engine.
        /// </summary>
        private void OnEditRangePasswordNeeded(object sender, GridsCore.SpreadsheetEditRangePasswordNeededEventArgs e)
        {
            SpreadsheetEditRangePasswordNeededEventArgs args = (SpreadsheetEditRangePasswordNeededEventArgs)WidgetUtilities.ToExternalObject(e);
            args.CopyFromInternalBaseClassInfo(e);
            this.OnEditRangePasswordNeeded(args);
            args.CopyToInternalBaseClassInfo(e);
        }

        /// <summary>
        /// Called when a range within a protected worksheet requires a password.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetEditRangePasswordNeededEventArgs"/> for the event.</param>
        protected virtual void OnEditRangePasswordNeeded(SpreadsheetEditRangePasswordNeededEventArgs e)
        {
            EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> handler = this._editRangePasswordNeeded;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when a protected range within a worksheet requires a password.
        /// </summary>
        public event EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> EditRangePasswordNeeded
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> handler = this._editRangePasswordNeeded;
                this._editRangePasswordNeeded += value;
                if (this._editRangePasswordNeeded != null && handler == null)
                    this.Implementation.EditRangePasswordNeeded += OnEditRangePasswordNeeded;
            }
            remove
            {
                EventHandler<SpreadsheetEditRangePasswordNeededEventArgs> handler = this._editRangePasswordNeeded;
                this._editRangePasswordNeeded -= value;
                if (this._editRangePasswordNeeded == null && handler != null)
                    this.Implementation.EditRangePasswordNeeded -= OnEditRangePasswordNeeded;
            }
        }

        #endregion // EditRangePasswordNeeded

        #region HyperlinkExecuting

        /// <summary>
        /// Round-trips the args, so a handler's response to the hyperlink is copied back to the
        /// engine before it continues.
        /// </summary>
        private void OnHyperlinkExecuting(object sender, GridsCore.SpreadsheetHyperlinkExecutingEventArgs e)
        {
            SpreadsheetHyperlinkExecutingEventArgs args = (SpreadsheetHyperlinkExecutingEventArgs)WidgetUtilities.ToExternalObject(e);
            args.CopyFromInternalBaseClassInfo(e);
            this.OnHyperlinkExecuting(args);
            args.CopyToInternalBaseClassInfo(e);
        }

        /// <summary>
        /// Called when a hyperlink is executed.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetHyperlinkExecutingEventArgs"/> for the event.</param>
        protected virtual void OnHyperlinkExecuting(SpreadsheetHyperlinkExecutingEventArgs e)
        {
            EventHandler<SpreadsheetHyperlinkExecutingEventArgs> handler = this._hyperlinkExecuting;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs before a hyperlink is executed.
        /// </summary>
        public event EventHandler<SpreadsheetHyperlinkExecutingEventArgs> HyperlinkExecuting
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetHyperlinkExecutingEventArgs> handler = this._hyperlinkExecuting;
                this._hyperlinkExecuting += value;
                if (this._hyperlinkExecuting != null && handler == null)
                    this.Implementation.HyperlinkExecuting += OnHyperlinkExecuting;
            }
            remove
            {
                EventHandler<SpreadsheetHyperlinkExecutingEventArgs> handler = this._hyperlinkExecuting;
                this._hyperlinkExecuting -= value;
                if (this._hyperlinkExecuting == null && handler != null)
                    this.Implementation.HyperlinkExecuting -= OnHyperlinkExecuting;
            }
        }

        #endregion // HyperlinkExecuting

        #region SelectionChanged

        /// <summary>
        /// Relays the engine's selection change as the public event.
        /// </summary>
        private void OnSelectionChanged(object sender, GridsCore.SpreadsheetSelectionChangedEventArgs e)
        {
            this.OnSelectionChanged((Win.UltraWinSpreadsheet.SpreadsheetSelectionChangedEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when the selection, active cell, or active worksheet changes.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetSelectionChangedEventArgs"/> for the event.</param>
        protected virtual void OnSelectionChanged(SpreadsheetSelectionChangedEventArgs e)
        {
            EventHandler<SpreadsheetSelectionChangedEventArgs> handler = this._selectionChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when the selection, active cell, or active worksheet changes.
        /// </summary>
        public event EventHandler<SpreadsheetSelectionChangedEventArgs> SelectionChanged
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetSelectionChangedEventArgs> handler = this._selectionChanged;
                this._selectionChanged += value;
                if (this._selectionChanged != null && handler == null)
                    this.Implementation.SelectionChanged += OnSelectionChanged;
            }
            remove
            {
                EventHandler<SpreadsheetSelectionChangedEventArgs> handler = this._selectionChanged;
                this._selectionChanged -= value;
                if (this._selectionChanged == null && handler != null)
                    this.Implementation.SelectionChanged -= OnSelectionChanged;
            }
        }

        #endregion // SelectionChanged

        #region UserPromptDisplaying

        /// <summary>
        /// Relays without copying back, so changes a handler makes to the wrapper are not passed to
        /// the engine by this method.
        /// </summary>
        private void OnUserPromptDisplaying(object sender, GridsCore.SpreadsheetUserPromptDisplayingEventArgs e)
        {
            this.OnUserPromptDisplaying((Win.UltraWinSpreadsheet.SpreadsheetUserPromptDisplayingEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when a user prompt is about to be displayed.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetUserPromptDisplayingEventArgs"/> for the event.</param>
        protected virtual void OnUserPromptDisplaying(SpreadsheetUserPromptDisplayingEventArgs e)
        {
            EventHandler<SpreadsheetUserPromptDisplayingEventArgs> handler = this._userPromptDisplaying;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when a user prompt (such as a message box) is about to be shown.
        /// </summary>
        public event EventHandler<SpreadsheetUserPromptDisplayingEventArgs> UserPromptDisplaying
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetUserPromptDisplayingEventArgs> handler = this._userPromptDisplaying;
                this._userPromptDisplaying += value;
                if (this._userPromptDisplaying != null && handler == null)
                    this.Implementation.UserPromptDisplaying += OnUserPromptDisplaying;
            }
            remove
            {
                EventHandler<SpreadsheetUserPromptDisplayingEventArgs> handler = this._userPromptDisplaying;
                this._userPromptDisplaying -= value;
                if (this._userPromptDisplaying == null && handler != null)
                    this.Implementation.UserPromptDisplaying -= OnUserPromptDisplaying;
            }
        }

        #endregion // UserPromptDisplaying

        #region WorkbookDirtied

        /// <summary>
        /// Relays the engine's workbook-dirtied notification.
        /// </summary>
        private void OnWorkbookDirtied(object sender, GridsCore.SpreadsheetWorkbookDirtiedEventArgs e)
        {
            this.OnWorkbookDirtied((Win.UltraWinSpreadsheet.SpreadsheetWorkbookDirtiedEventArgs)WidgetUtilities.ToExternalObject(e));
        }

        /// <summary>
        /// Called when the workbook has been dirtied.
        /// </summary>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinSpreadsheet.SpreadsheetWorkbookDirtiedEventArgs"/> for the event.</param>
        protected virtual void OnWorkbookDirtied(SpreadsheetWorkbookDirtiedEventArgs e)
        {
            EventHandler<SpreadsheetWorkbookDirtiedEventArgs> handler = this._workbookDirtied;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Occurs when the workbook's value has been changed.
        /// </summary>
        public event EventHandler<SpreadsheetWorkbookDirtiedEventArgs> WorkbookDirtied
        {
            // Same first-listener and last-listener logic as the other events.
            add
            {
                EventHandler<SpreadsheetWorkbookDirtiedEventArgs> handler = this._workbookDirtied;
                this._workbookDirtied += value;
                if (this._workbookDirtied != null && handler == null)
                    this.Implementation.WorkbookDirtied += OnWorkbookDirtied;
            }
            remove
            {
                EventHandler<SpreadsheetWorkbookDirtiedEventArgs> handler = this._workbookDirtied;
                this._workbookDirtied -= value;
                if (this._workbookDirtied == null && handler != null)
                    this.Implementation.WorkbookDirtied -= OnWorkbookDirtied;
            }
        }

        #endregion // WorkbookDirtied
        #endregion // Events

        #region IWidgetExternalObject Members

        object IWidgetExternalObject.InternalObject
        {
            // Lets shared code get from this control to its engine, the reverse of the engine's
            // `ExternalObject`.
            get { return this.Implementation; }
        }

        #endregion

        #region About

        /// <summary>
        /// Displays the about dialog at design time.
        /// </summary>
        [Shared.LocalizedCategory("LC_Design")]
        [Shared.LocalizedDescription("LD_UltraSpreadsheet_P_About")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ParenthesizePropertyName(true)]
        [DesignOnly(true)]
        [Editor(typeof(Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object About
        {
            // Always null. The property exists only so the designer can show its editor, which
            // opens the about dialog.
            get
            {
                return null;
            }
        }

        #endregion // About

        #region IUltraLicensedComponent Members

        UltraLicense IUltraLicensedComponent.License
        {
            // Null when validation in `OnCreateImplementation` did not produce a license.
            get { return this.license; }
        }

        #endregion // IUltraLicensedComponent Members

		/// <summary>
		/// Resets the properties of the control to their default values.
		/// </summary>
		public virtual void Reset()
		{
			// Resets each engine-backed property to its default, then the appearance-related state
			// in `ResetInternal`. The active cell, active worksheet and selected worksheets are
			// reset before the workbook is cleared.
			this.ResetActiveCell();
			this.ResetActiveWorksheet();
			this.ResetAreGridlinesVisible();
			this.ResetAreHeadersVisible();
            this.ResetEnterKeyNavigationDirection();
			this.ResetFixedDecimalPlaceCount();
			this.ResetIsEnterKeyNavigationEnabled();
			this.ResetIsFixedDecimalEnabled();
			this.ResetIsInEndMode();
			this.ResetIsUndoEnabled();
			this.ResetSelectedWorksheets();
            this.ResetSelectionMode();
			this.ResetUndoManager();
			this.ResetValidationInputMessagePosition();
			this.ResetWorkbook();
			this.ResetZoomLevel();

			this.ResetInternal();
		}

		/// <summary>
		/// Resets the transparent color and drops the appearances collection before resetting the
		/// control's own appearance. `ResetAppearance` acts only when that appearance is still
		/// serializable.
		/// </summary>
		private void ResetInternal()
		{
			this.ResetImageTransparentColor();

			this.ResetAppearances();
			this.ResetAppearance();
		}

		#region Overrides

		/// <summary>
		/// Returns the main UIElement of the control, creating it if needed.
		/// </summary>
		protected override Infragistics.Win.ControlUIElementBase ControlUIElement
		{
			// Creates the root element on first use. While the root's rectangle is empty and the
			// control has a size, the rectangle is set to that size at the origin, so the element
			// tree has bounds before the first layout.
			get
			{
				if (this.controlElement == null)
					this.controlElement = new UltraSpreadsheetUIElement(this);

				if (this.controlElement.Rect.IsEmpty)
                {
                    if (this.Size.IsEmpty == false)
					    this.controlElement.Rect = new System.Drawing.Rectangle(System.Drawing.Point.Empty, this.Size);
                }

				return this.controlElement;
			}
		}

		/// <summary>
		/// Creates an instance of the Role corresponding to the UltraSpreadsheet control.
		/// </summary>
		/// <returns>An instance of UltraSpreadsheetRole corresponding to the UltraSpreadsheet control.</returns>
		protected override ComponentRole CreateComponentRole()
		{
			// Lets application styling treat this control as a spreadsheet.
			return new UltraSpreadsheetRole(this);
		}

		/// <summary>
		/// Returns the default value of the <see cref="P:UltraControlBase.UseOsThemes"/> property.
		/// </summary>
		protected override Infragistics.Win.DefaultableBoolean DefaultResolvedUseOsThemes
		{
			get
			{
				// Without an explicit setting, operating system themes are not used.
				return DefaultableBoolean.False;
			}
		}

		#region DefaultSize

		/// <summary>
		/// Returns an instance of the <see cref="T:System.Drawing.Size">Size</see> structure.
		/// </summary>
		/// <value>A <see cref="T:System.Drawing.Size">Size</see> structure</value>
		/// <remarks>
		/// <p class="body">The value of this property is the default <see cref="P:System.Windows.Forms.Control.Size">Size</see> of the control. When a control is added to a form in design mode and the 
		/// <see cref="P:System.Windows.Forms.Control.Size">Size</see> is set to this setting, the actual size of the instance corresponds to its 
		/// scale factor defined in its <see cref="T:System.Windows.Forms.AutoScaleMode">AutoScaleMode</see>. When the scale factor is 96 dpi (or 100%), the 
		/// size of the instance is equal to <b>300,200</b>.</p>
		/// </remarks>
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				// Size of the control when dropped on a form
				return new System.Drawing.Size( 300, 200 );
			}
		}

		#endregion //DefaultSize

        #region Dispose

        /// <summary>
        /// Releases the unmanaged resources used by the UltraControlBase and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, and then, when disposing managed state, this
            // control's own objects. Name box item notifications are unhooked; the appearance
            // objects, formula bar and look are unsubscribed and disposed; the cell and formula
            // editors are unhooked and disposed; the scrollbar look and context menus are
            // disposed; and the license is released.
            base.Dispose(disposing);

            if (disposing)
            {
                // Removal works even though a new delegate is built, because delegates with the
                // same target and method compare equal.
                this.HookNameBoxItemsNotifications(false);

                #region Dispose of the Appearance(s) State

                if (this.appearanceHolder != null)
                {
                    this.appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearanceHolder = null;
                }

                if (this.appearances != null)
                {
                    this.appearances.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.appearances.Dispose();
                    this.appearances = null;
                }

                #endregion // Dispose of the Appearance(s) State

                #region Dispose of FormulaBar

                if (this.formulaBar != null)
                {
                    this.formulaBar.SubObjectPropChanged -= this.OnSubObjectPropChanged;
                    this.formulaBar.Dispose();
                    this.formulaBar = null;
                }

                #endregion //Dispose of FormulaBar

                #region Dispose of SpreadsheetLook

                if (this.spreadsheetLook != null)
                {
                    this.spreadsheetLook.SubObjectPropChanged -= this.OnSubObjectPropChanged;
                    this.spreadsheetLook.Dispose();
                    this.spreadsheetLook = null;
                }

                #endregion //Dispose of SpreadsheetLook

                #region Dispose of FormulaTextBoxNativeWindow

                // Only the reference is dropped here; the window object itself is not disposed.
                if (this.formulaTextBoxNativeWindow != null)
                {
                    this.formulaTextBoxNativeWindow = null;
                }

                #endregion

                #region Dispose of editors and other related objects

                // Unhooked before disposing so the editor's events can no longer call back into
                // this control.
                if (this.cellEditor != null)
                {
                    this.HookIntoEditor(cellEditor, false);  
                    this.cellEditor.Dispose();
                }

                if (this.formulaTextBoxEditor != null)
                {
                    this.HookIntoEditor(this.formulaTextBoxEditor, false);
                    this.formulaTextBoxEditor.Dispose();
                }

                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.Dispose();
                }

                this.DisposeContextMenus();

                #endregion // Dispose of editors and other related objects

                #region Dispose of License Object

                if (this.license != null)
                {
                    this.license.Dispose();
                    this.license = null;
                }

                #endregion // Dispose of License Object
            }
        }
        #endregion // Dispose

        #region DisposeContextMenus
        /// <summary>
        /// Disposes each menu that was built and nulls its field. Menus never opened are null and
        /// skipped inside `DisposeContextMenu`.
        /// </summary>
        private void DisposeContextMenus()
        {
            this.DisposeContextMenu(this.columnContextMenu);
            this.columnContextMenu = null;

            this.DisposeContextMenu(this.cellContextMenu);
            this.cellContextMenu = null;

            this.DisposeContextMenu(this.rowContextMenu);
            this.rowContextMenu = null;

            this.DisposeContextMenu(this.selectAllContextMenu);
            this.selectAllContextMenu = null;

            this.DisposeContextMenu(this.tabContextMenu);
            this.tabContextMenu = null;

            this.DisposeContextMenu(this.formulaTextBoxContextMenu);
            this.formulaTextBoxContextMenu = null;

            this.DisposeContextMenu(this.inPlaceEditorContextMenu);
            this.inPlaceEditorContextMenu = null;
        }

        /// <summary>
        /// Accepts the base `ContextMenu` type, so all seven menu kinds go through one path. The
        /// `Popup` handler added in `CreateContextMenu` is removed before disposal.
        /// </summary>
        private void DisposeContextMenu(System.Windows.Forms.ContextMenu contextMenu)
        {
            if (null != contextMenu)
            {
                contextMenu.Popup -= this.contextMenu_Popup;
                contextMenu.Dispose();
            }
        }
        #endregion //DisposeContextMenus

        #region OnFontChanged
        /// <summary>
        /// Called when the font of the control changes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFontChanged(EventArgs e)
        {
            // A new font changes text size in several places, so three things are refreshed: the
            // input message bubble's ideal size, the spreadsheet area's child elements, and the
            // tab area's cached font metrics. Each is skipped when its element does not exist.
            base.OnFontChanged(e);
            InputMessageUIElement inputMessageEle = this.UIElement.GetDescendant(typeof(InputMessageUIElement)) as InputMessageUIElement;
            if (inputMessageEle != null)
            {
                inputMessageEle.DirtyIdealSize();
            }

            if (null != this.SpreadsheetAreaElement)
            {
                this.SpreadsheetAreaElement.DirtyChildElements();

                TabItemAreaUIElement tabItemAreaEle = this.SpreadsheetAreaElement.GetDescendant(typeof(TabItemAreaUIElement)) as TabItemAreaUIElement;
                if (tabItemAreaEle != null)
                {
                    tabItemAreaEle.DirtyFontMetrics();
                }
            }
        }
        #endregion //OnFontChanged
        
        #region IsInputChar

        /// <summary>
        /// Used internally to determine if a character is an input character that the control recognizes.
        /// </summary>
        /// <param name="charCode">The character to test</param>
        /// <returns>
        ///	<para>A value indicating if the specified character is an input character that the control recognizes.</para>
        /// </returns>
        protected override bool IsInputChar(char charCode)
        {
            // A character never counts as input while Alt is held. Otherwise it counts only while
            // this control itself, not a child, has focus and the cell editor is editing.
            if ( (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == System.Windows.Forms.Keys.Alt )
                return false;
            return this.Focused && this.CellEditor.IsInEditMode;
        }

        #endregion // IsInputChar

        #region IsInputKey
        
        /// <summary>
        /// Returns a value indicating whether the specified key is a regular input key or a special key that requires preprocessing.
        /// </summary>
        /// <param name="keyData">keyData One of the <see cref="T:System.Windows.Forms.Keys">Keys</see> values.</param>
        /// <returns>
        ///	<para>A value indicating whether the specified key is a regular input key or a special key that requires preprocessing.</para>
        /// </returns>
        protected override bool IsInputKey( System.Windows.Forms.Keys keyData )
        {
            // A key is an input key if the editing cell editor wants it, if the key action
            // mappings bind it in the current state, or if the base class accepts it. That lets
            // navigation keys reach `OnKeyDown` instead of being used by the form for focus
            // movement.
            if( this.Focused && this.CellEditor.IsInEditMode )
            {
                if(this.CellEditor.IsInputKey(keyData) == true)
                    return true;
            }

            if (this.KeyActionMappings.IsKeyMapped(keyData, (long)this.CurrentState))
                return true;

            return base.IsInputKey(keyData);
        }
        #endregion // IsInputKey

        #region OnEnter

        /// <summary>
        /// Called when the UltraSpreadsheet control gets focus.
        /// </summary>
        /// <param name="e">
        /// <para>An <see cref="System.EventArgs">EventArgs</see> object that is associated with the event.</para>
        /// </param>
        protected override void OnEnter( System.EventArgs e )
        {
            // Adds nothing to the base behaviour.
            base.OnEnter(e);
        }
        #endregion // OnEnter

        #region OnKeyDown

        /// <summary>
        /// Called when a key is pressed down. Pressing and holding down a key will generate multiple events of this type.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.KeyEventArgs">KeyEventArgs</see> that contains the event data.</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // While the engine runs a mouse operation that holds capture, such as a drag, every
            // key is swallowed so the keyboard cannot change state in the middle of the operation.
            if (this.Implementation.MouseOperationWithCapture != null)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            // The base call raises the public `KeyDown` event first, so an application handler can
            // mark the key handled and stop the rest.
            base.OnKeyDown(e);

            if (e.Handled)
                return;

            // Before any further processing, the cell editor is given the formula text box's last
            // known selection, so both editors agree on where the key acts.
            if (keyboardFocusedObject == KeyboardFocusedObject.FormulaTextBox)
            {
                // Ensure that the spreadsheet engine has the formula text box's current selection
                this.SynchCellToFormulaTextBoxSelection();
            }

            // Forwarding messages to the cell inplace edit
            if (this.ShouldCellProcessKeyStroke(e.KeyData) == true)
            {
                // Alt+Enter inserts a line break inside the cell. Any other key accepted by
                // `ShouldCellProcessKeyStroke` is raised through the cell editor owner.
                if (e.Alt && e.KeyCode == Keys.Enter)
                {
                    this.CellEditor.PerformAction(FormattedLinkEditorAction.InsertNewLine, false, false);
                    e.Handled = true;
                }
                else
                {
                    this.CellEditorOwner.RaiseKeyDown(e);
                }
            }
        }// OnKeyDown
        #endregion // OnKeyDown

        #region OnKeyUp

        /// <summary>
        /// Called when a key is released.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.KeyEventArgs">KeyEventArgs</see> that contains the event data.</param>
        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            // A released key is passed to the cell editor first, if `ShouldCellProcessKeyStroke`
            // accepts it. If not handled by then, the Apps key or Shift+F10 opens the context menu
            // for the active cell.
            base.OnKeyUp(e);

            if (e.Handled)
                return;

            if (this.ShouldCellProcessKeyStroke(e.KeyData) == true)
            {
                this.CellEditorOwner.RaiseKeyUp(e);

                if (e.Handled)
                    return;
            }

            this.ShowContextMenuViaKeyboardIfNeeded(e);
        }// OnKeyUp
        #endregion	// OnKeyUp

        #region OnKeyPress

        /// <summary>
        /// Called when a character key is pressed and released.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Forms.KeyPressEventArgs">KeyPressEventArgs</see> that contains the event data.</param>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // While no cell is being edited, a typed character is offered to the engine, which may
            // start an edit with that character. This happens only when keyboard focus is on
            // nothing, the formula text box or the cell; the name box and tab editor are excluded.
            // When editing, the character goes to the cell editor instead.
            base.OnKeyPress(e);

            if (e.Handled)
                return;

            if (this.Implementation.IsInEditMode == false)
            {
                // Make sure we check the input char (ENTER shouldn't be 
                // an input char since it can be used as navigation key)
                switch (this.KeyboardFocusedObject)
                {
                    case KeyboardFocusedObject.None:
                    case KeyboardFocusedObject.FormulaTextBox:
                    case KeyboardFocusedObject.Cell:

                        // Carriage return is excluded so Enter stays available as a navigation
                        // key. The character is passed as a one-character string.
                        if (e.KeyChar != '\r' && this.Implementation.ProcessTextInput(new string(e.KeyChar, 1)))
                        {
                            e.Handled = true;
                            return;
                        }
                        break;
                }
            }

            // Forwarding messages to the cell inplace edit
            if (this.ShouldCellProcessKeyStroke() == true)
            {
                // Passing no key to `ShouldCellProcessKeyStroke` accepts any character once the
                // editor, focus and focused-object checks pass.
                this.CellEditorOwner.RaiseKeyPress(e);
            }
        }// OnKeyPress
        #endregion	// OnKeyPress

        #region OnLeave
        /// <summary>
        /// Called when this object loses focus.
        /// </summary>
        /// <param name="e">
        /// <para>An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</para>
        /// </param>
        protected override void OnLeave( System.EventArgs e )
        {
            base.OnLeave(e);
        }
        #endregion // OnLeave

        #region OnMouseWheel
        /// <summary>
        /// This member overrides Control.OnMouseWheel
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs">MouseEventArgs</see> that contains the event data.</param>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            // The base call raises the public `MouseWheel` event first. If a handler marks it
            // handled, the control does not scroll.
            base.OnMouseWheel(e);

            System.Windows.Forms.HandledMouseEventArgs handledEventArgs = e as System.Windows.Forms.HandledMouseEventArgs;
            if (handledEventArgs != null && handledEventArgs.Handled)
                return;

            // Horizontal only when Ctrl is the sole modifier, since the comparison is exact;
            // Ctrl+Shift scrolls vertically.
            bool horizontal = (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control);
            // Notches turned, scaled by the system's lines per notch and negated so that rolling
            // down gives a positive amount. With a delta of -120, a notch size of 120 and 3 lines
            // per notch, the amount is -1 × -3 = 3.
            double scrollAmount = (double)e.Delta / (double)System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
            scrollAmount *= -System.Windows.Forms.SystemInformation.MouseWheelScrollLines;

            // Only `HandledMouseEventArgs` can be marked handled; other args types are left
            // unchanged even if the engine scrolled.
            if (this.Implementation.ProcessMouseWheel(scrollAmount, horizontal))
            {
                if(handledEventArgs != null)
                    handledEventArgs.Handled = true;
            }
        }

        #endregion //OnMouseWheel

        #region OnPaint

        /// <summary>
        /// This member overrides Control.OnPaint
        /// </summary>
        /// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs">PaintEventArgs</see> that contains the event data.</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        #endregion // OnPaint

        #region OnValidating

        /// <summary>
        /// This member overrides Control.OnValidating.
        /// Commits a pending cell edit and cancels validation when the edit cannot be committed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // When focus is about to leave while a cell is being edited, the edit is committed. If
            // the commit fails, validation is cancelled, which keeps focus here until the value
            // can be committed or the edit is cancelled.
            base.OnValidating(e);

            if (this.IsInEditMode)
            {
                bool isSuccessfull = this.SpreadsheetEditModeManager.EndEdit(SpreadsheetCellExitModeAction.UpdateActiveCell, false, false, false);
                if (isSuccessfull == false)
                    e.Cancel = true;
            }
        }
        #endregion // OnValidating
        #endregion // Overrides

        #region Overridden Properties

        /// <summary>
        /// Returns or sets the background color for the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor
        {
            // Hidden from the designer and from serialization; the appearance objects control
            // colors instead.
            get{ return base.BackColor;}
            set{ base.BackColor = value;}
        }

        /// <summary>
        /// Returns or sets the foreground color (typically the color of the text) for the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Color ForeColor
        {
            get{ return base.ForeColor;}
            set{ base.ForeColor = value;}
        }

		/// <summary>
		/// Returns or sets the background image.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)] 
		public override System.Drawing.Image BackgroundImage
		{
			get{ return base.BackgroundImage;}
			set{ base.BackgroundImage = value;}
		}

		/// <summary>
		/// Returns true since the control supports the formatted link editor.
		/// </summary>
		protected override bool SupportsFormattedLinkEditor { get { return true; } }

		#endregion // Overridden Properties

		#region Internal Properties

		/// <summary>
		/// The border style actually drawn, cached through `StyleUtils` from the control setting,
		/// the spreadsheet role of application styling, and a fallback of `Solid`.
		/// `OnPropertyChanged` clears the cache when `BorderStyle` changes.
		/// </summary>
		internal UIElementBorderStyle BorderStyleResolved
		{
			get
			{
				object value;
				StyleUtils.CachedProperty key = StyleUtils.CachedProperty.BorderStyle;
				if (!StyleUtils.GetCachedPropertyVal(this, key, out value))
				{
					UIElementBorderStyle sysDef = UIElementBorderStyle.Solid;
					UIElementBorderStyle primVal = this.BorderStyle;
					UIRole role = StyleUtils.GetRole(this, StyleUtils.Role.Spreadsheet);
					value = StyleUtils.CacheBorderStylePropertyValue(this, key, role, primVal, sysDef);
				}

				return (UIElementBorderStyle)value;
			}
		}

        /// <summary>
        /// Passes the field rather than the property, so a scrollbar look that was never created
        /// stays null and the helper resolves from the role and defaults.
        /// </summary>
        internal int HorizontalScrollBarHeightResolved
        {
            get { return Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetHorizontalScrollBarHeightResolved(this.scrollbarLook, this.ComponentRole); }
        }

        /// <summary>
        /// Same as the horizontal case, for the vertical scrollbar width.
        /// </summary>
        internal int VerticalScrollBarWidthResolved
        {
            get { return Infragistics.Win.UltraWinScrollBar.ScrollBarLook.GetVerticalScrollBarWidthResolved(this.scrollbarLook, this.ComponentRole); }
        }
		#endregion

        #region Internal Methods

        /// <summary>
        /// Applies a style rule, such as "font-family: Arial", to the cell editor's current text.
        /// It throws `NotSupportedException` unless the editor is editing, so callers must enter
        /// edit mode first.
        /// </summary>
        private void ApplyStyleOnCellEditor(string styleString )
        {
            if (!this.CellEditor.IsInEditMode)
                throw new NotSupportedException();

            this.CellEditor.EditInfo.ApplyStyle(styleString, false);
        }

        /// <summary>
        /// Puts the cell editor into edit mode if it is not already. This is skipped while the
        /// control is disposing or disposed, in design mode, or when the cell's editor element
        /// cannot be found.
        /// </summary>
        internal void EnsureCellEditorInEditMode( bool focusEditor )
        {
            EmbeddableEditorBase internalEditor = this.CellEditor;

            if (internalEditor.IsInEditMode == false &&
                this.Disposing == false &&
                this.IsDisposed == false &&
                this.DesignMode == false )
            {
                EmbeddableUIElementBase editorElement = this.GetCellEditorElement( );
                if( editorElement != null )
                    this.EnterEditModeOnEditor( editorElement, focusEditor);
            }
        }

        /// <summary>
        /// Enters edit mode on the editor behind `editorElement`. First, the editor that conflicts
        /// with it is closed: the name box, plus any tab rename for the formula text box. Then
        /// focus must be inside this control. On success, the editor becomes the keyboard focused
        /// object when `focusEditor` is set. The `finally` block still gives the editor focus even
        /// if entering edit mode throws. It returns false in design mode, when there is no editor,
        /// when a conflicting editor refuses to close, or when focus cannot be obtained.
        /// </summary>
        internal bool EnterEditModeOnEditor(EmbeddableUIElementBase editorElement, bool focusEditor = true)
        {
            if (this.DesignMode)
            {
                return false;
            }

            EmbeddableEditorBase editor = editorElement.Editor;

            if (editor == null)
                return false;

            KeyboardFocusedObject objectToBeFocused = this.GetKeyboardFocusedObjectFromEditor(editorElement.Editor);

            switch (objectToBeFocused)
            {
                case KeyboardFocusedObject.Cell:
                    // Opening the cell editor commits any pending name box text. The second
                    // argument to `ExitEditMode` is whether to apply changes, as its use in
                    // `ExitEditModeOnCurrentEditorIfNeeded` shows.
                    if (this.NameBoxEditor.ExitEditMode(true, true) == false)
                        return false;
                    break;

                // Opening the formula text box discards pending name box text and ends any tab
                // rename without committing it.
                case KeyboardFocusedObject.FormulaTextBox:
                    if (this.NameBoxEditor.ExitEditMode(true, false) == false)
                        return false;

                    if (!this.Implementation.EndTabRenaming(false, false, false))
                        return false;
                    break;
            }

            // Invalidated before the focus checks, so the element repaints even if entry is
            // refused below.
            editorElement.Invalidate();
            if (this.SafeEnsureFocused() == false)
                return false;

            // The focus needs to be moved back to the control here for the cell editor
            // to be focused properly.
            if (this.Focused == false)
            {
                // Focus is inside the control but on a child window. If the editor is already
                // entering edit mode for the formula text box element that belongs to this
                // control, a second entry is refused.
                if (this.ContainsFocus)
                {
                    if (editor.IsEnteringEditMode &&
                        editor.ElementBeingEdited != null &&
                        FormulaTextBoxEditorOwner.GetExternalContext(editor.ElementBeingEdited.OwnerContext) == this)
                    {
                        return false;
                    }
                }
                else
                {
                    // Focus is not inside the control at all, even after `SafeEnsureFocused`, so
                    // edit mode is not entered.
                    return false;
                }
            }

            bool enterSuceeded;

            try
            {
                // An editor already in edit mode counts as success, so the keyboard-focus
                // bookkeeping below still runs and brings it up to date.
                if (editor.IsInEditMode == false)
                    enterSuceeded = editor.EnterEditMode(editorElement);
                else
                    enterSuceeded = true;

                // Still set the Keyboard focus if the editor is already in edit mode,
                //  expecially when its internal state has changed.

                if (enterSuceeded)
                {
                    if (focusEditor)
                    {
                        this.SetKeyboardFocusedObject(editorElement);
                    }
                }
            }
            finally
            {
                if (focusEditor)
                {
                    SpreadsheetUtilities.FocusEditor(editor);
                }
            }

            return enterSuceeded;
        }

        /// <summary>
        /// Ends editing in whichever editor has keyboard focus and returns true when it closed, or
        /// when nothing was focused. Only after a successful exit is keyboard focus cleared to
        /// `None`; if the editor refuses, focus stays where it was and false is returned.
        /// </summary>
        internal bool ExitEditModeOnCurrentEditorIfNeeded(bool forceEdit = true, bool applyChanges = true)
        {
            EmbeddableEditorBase editor;

            switch (this.KeyboardFocusedObject)
            {
                case KeyboardFocusedObject.NameBox:
                    editor = this.NameBoxEditor;
                    break;

                // Changes are never applied from here for the formula text box, whatever the
                // caller passed.
                case KeyboardFocusedObject.FormulaTextBox:
                    editor = this.FormulaTextBoxEditor;

                    // Since the formula text box internally manages editing of the cell editor,
                    //  we don't really need the data changes to be applied when the formula text box loses focus
                    applyChanges = false;
                    break;

                case KeyboardFocusedObject.Cell:
                    editor = this.CellEditor;
                    break;

                case KeyboardFocusedObject.TabItem:
                    editor = this.TabItemEditor;
                    break;

                case KeyboardFocusedObject.None:
                    return true;

                default:
                    return true;
            }

            if (editor.ExitEditMode(true, applyChanges))
            {
                this.SetKeyboardFocusedObject(KeyboardFocusedObject.None);
                return true;
            }
            else
            {
                // Exit failed
                return false;
            }
        }

        /// <summary>
        /// Walks from the root element to the spreadsheet area and asks it for the cell's editor
        /// element. It returns null if either element is absent.
        /// </summary>
        internal EmbeddableUIElementBase GetCellEditorElement()
        {
            UltraSpreadsheetUIElement controlElement = this.UIElement;

            if( controlElement == null )
                return null;

            SpreadsheetAreaUIElement ssAreaEle = controlElement.GetDescendant(typeof(SpreadsheetAreaUIElement)) as SpreadsheetAreaUIElement;

            if( ssAreaEle == null )
                return null;

            return ssAreaEle.GetCellEditorElement( );
        }

        /// <summary>
        /// Fills `editModeWorkbookFontInfo` with the font the cell editor is using at the current
        /// position. Each setting comes from the editor's resolved style, or falls back to the
        /// active cell's format when the style leaves it unset. Throws `NotSupportedException`
        /// unless the cell editor is editing.
        /// </summary>
        internal void GetEditModeWorkbookFontInfo(EditModeWorkbookFontInfo editModeWorkbookFontInfo)
		{
            if(!this.CellEditor.IsInEditMode)
                throw new NotSupportedException();
        
            WorksheetCellFormatData activeCellFormat = this.Implementation.CellEditManager.EditInfo.Format;
            StyleInfo styleInfo = this.CellEditor.EditInfo.ResolveCurrStyleInfo(true, true);
            AppearanceBase appearance = styleInfo.Appearance;
            
            // Bold, italic and strikeout each combine the editor's three-state value with the cell
            // format's resolved value through the same conversion.
            editModeWorkbookFontInfo.Bold = SpreadsheetUtilities.ConvertToExcelDefaultableBoolean(appearance.FontData.Bold, activeCellFormat.FontBoldResolved);

            editModeWorkbookFontInfo.Italic = SpreadsheetUtilities.ConvertToExcelDefaultableBoolean(appearance.FontData.Italic, activeCellFormat.FontItalicResolved);

            editModeWorkbookFontInfo.Strikeout = SpreadsheetUtilities.ConvertToExcelDefaultableBoolean(appearance.FontData.Strikeout, activeCellFormat.FontStrikeoutResolved);
            // `True` maps to a single underline and `False` to none. `Default` keeps the cell's
            // underline style, including double or accounting styles that the editor itself cannot
            // show.
            switch(appearance.FontData.Underline)
            {
                case DefaultableBoolean.True:
                    editModeWorkbookFontInfo.UnderlineStyle = FontUnderlineStyle.Single;
                    break;
                
                case DefaultableBoolean.False:
                    editModeWorkbookFontInfo.UnderlineStyle = FontUnderlineStyle.None;
                    break;

                case DefaultableBoolean.Default:
                    editModeWorkbookFontInfo.UnderlineStyle = activeCellFormat.FontUnderlineStyleResolved;
                    break;
            }

            // Superscript and subscript map directly. The ordinary vertical alignments all mean
            // neither, and `Default` keeps the cell's setting.
            switch(styleInfo.VerticalAlignment)
            {
                case FormattedLinkLabel.VerticalAlignment.Superscript:
                    editModeWorkbookFontInfo.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Superscript;
                    break;
                
                case FormattedLinkLabel.VerticalAlignment.Subscript:
                    editModeWorkbookFontInfo.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Subscript;
                    break;

                case FormattedLinkLabel.VerticalAlignment.Top:
                case FormattedLinkLabel.VerticalAlignment.Middle:
                case FormattedLinkLabel.VerticalAlignment.Bottom:
                case FormattedLinkLabel.VerticalAlignment.Baseline:
                    editModeWorkbookFontInfo.SuperscriptSubscriptStyle = FontSuperscriptSubscriptStyle.None;
                    break;

                case FormattedLinkLabel.VerticalAlignment.Default:
                    editModeWorkbookFontInfo.SuperscriptSubscriptStyle = activeCellFormat.FontSuperscriptSubscriptStyleResolved;
                    break;

            }

            // An empty or null font name in the editor means not overridden, so the cell's font
            // name is used.
            string name = appearance.FontData.Name;
            if (String.IsNullOrEmpty(name))
                name = activeCellFormat.FontNameResolved;
            editModeWorkbookFontInfo.Name = name;

            // A size of `float.MinValue` marks an unset size, and then the cell's font height is
            // used. Otherwise the point size is converted to twips at the current zoom and rounded
            // up.
            float fontSize = styleInfo.FontSize.Size;
            if (fontSize != float.MinValue)
                editModeWorkbookFontInfo.Height = (int)Math.Ceiling(SpreadsheetUtilities.ConvertPointsToTwips(fontSize, this.Implementation.SheetManager.ZoomLevel));
            else
                editModeWorkbookFontInfo.Height = activeCellFormat.FontHeightResolved;

            // An explicit color description stored in the style is preferred. Next comes the
            // appearance's foreground color, if set, and finally the cell's resolved font color.
            if (!String.IsNullOrEmpty(styleInfo.Spreadsheet_ColorData))
            { editModeWorkbookFontInfo.ColorInfo = SpreadsheetUtilities.ParseColorInfo(styleInfo.Spreadsheet_ColorData); }
            else
            {
                Color color = appearance.ForeColor;
                if (!color.IsEmpty)
                { editModeWorkbookFontInfo.ColorInfo = new Infragistics.Documents.Excel.WorkbookColorInfo(color); }
                else
                { editModeWorkbookFontInfo.ColorInfo = activeCellFormat.FontColorInfoResolved; }
            }
		}

        /// <summary>
        /// Returns the formatted text element inside the cell editor's edit element, or null when
        /// the editor is not editing an element.
        /// </summary>
        internal FormattedTextUIElement GetFormattedTextElementForTheInPlaceEditor()
        {
            FormattedLinkEmbeddableUIElement editorElement = this.CellEditor.ElementBeingEdited;
			if (editorElement == null)
            {
				return null;
            }

            return editorElement.GetDescendant(typeof(FormattedTextUIElement)) as FormattedTextUIElement;
        }
        
        /// <summary>
        /// Overload that reads the editor from the element and classifies it.
        /// </summary>
        private KeyboardFocusedObject GetKeyboardFocusedObjectFromEditor(EmbeddableUIElementBase embeddableElem)
        {
            return this.GetKeyboardFocusedObjectFromEditor(embeddableElem.Editor);
        }

        /// <summary>
        /// Classifies an editor by comparing its reference with each of the four editors. An editor
        /// that matches none, or null, gives `None`. Comparing through the properties creates any
        /// of the four editors not yet built.
        /// </summary>
        private KeyboardFocusedObject GetKeyboardFocusedObjectFromEditor(EmbeddableEditorBase editor)
        {
            if (editor == this.CellEditor)
                return KeyboardFocusedObject.Cell;

            if (editor == this.FormulaTextBoxEditor)
                return KeyboardFocusedObject.FormulaTextBox;

            if (editor == this.NameBoxEditor)
                return KeyboardFocusedObject.NameBox;

            if (editor == this.TabItemEditor)
                return KeyboardFocusedObject.TabItem;

            if (editor == null)
                return KeyboardFocusedObject.None;

            return KeyboardFocusedObject.None;
        }

        /// <summary>
        /// Walks from the root through the tab area to the tab element drawn for this worksheet,
        /// and returns the editor element inside it. It returns null when any step finds no
        /// element.
        /// </summary>
        internal EmbeddableUIElementBase GetTabItemEditElement(SpreadsheetTabInfo tab)
        {
            UltraSpreadsheetUIElement controlElement = this.UIElement;

            if( controlElement == null )
                return null;

            UIElement tabItemAreaElement = controlElement.GetDescendant(typeof(TabItemAreaUIElement));

            if( tabItemAreaElement == null )
                return null;

            UIElement tabItemElement = tabItemAreaElement.GetDescendant(typeof(TabItemUIElement), tab.Worksheet);

            if( tabItemElement == null )
                return null;

            return tabItemElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
        }

        /// <summary>
        /// Subscribes (`hook` true) or unsubscribes this control from an editor's events. Key
        /// events are forwarded to the control's own key handlers, and the edit-mode and value
        /// events drive the formula and tab updates. The lazy editor getters assign their field
        /// before calling this, so the property comparisons below return the same editor instead of
        /// building another one.
        /// </summary>
        internal void HookIntoEditor(EmbeddableEditorBase editor, bool hook)
        {
            if (hook)
            {
                // Unsubscribing first makes a repeated hook harmless: each handler stays attached
                // exactly once.
                this.HookIntoEditor(editor, false);  

                editor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editor_KeyDown);
                editor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editor_KeyUp);
                editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);

                // Each editor kind also gets its own event: the expansion button for the formula
                // text box, the drop-down commit for the name box, and edit state changes for the
                // cell editor.
                if (editor == this.FormulaTextBoxEditor)
                {
                    this.FormulaTextBoxEditor.AfterEditorButtonCheckStateChanged += this.FormulaTextBoxEditor_AfterEditorButtonCheckStateChanged;
                }
                else if (editor == this.NameBoxEditor)
                {
                    EditorWithCombo combo = (EditorWithCombo)editor;
                    combo.SelectionChangeCommitted += this.nameBoxEditor_SelectionChangeCommitted;
                }
                else if (editor == this.CellEditor)
                {
                    CellEditor.EditStateChanged += this.CellEditor_EditStateChanged;
                }

                editor.ValueChanged += this.editor_ValueChanged;
                editor.BeforeEnterEditMode += this.editor_BeforeEnterEditMode;
                editor.BeforeExitEditMode += this.editor_BeforeExitEditMode;
                editor.AfterEnterEditMode += this.editor_AfterEnterEditMode;
                editor.AfterExitEditMode += this.editor_AfterExitEditMode;
            }
            else
            {
                editor.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.editor_KeyDown);
                editor.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.editor_KeyUp);
                editor.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);

                if (editor == this.FormulaTextBoxEditor)
                {
                    this.FormulaTextBoxEditor.AfterEditorButtonCheckStateChanged -= this.FormulaTextBoxEditor_AfterEditorButtonCheckStateChanged;
                }
                else if (editor == this.NameBoxEditor)
                {
                    EditorWithCombo combo = (EditorWithCombo)editor;
                    combo.SelectionChangeCommitted -= this.nameBoxEditor_SelectionChangeCommitted;
                }
                else if (editor == this.CellEditor)
                {
                    CellEditor.EditStateChanged -= this.CellEditor_EditStateChanged;
                }

                editor.ValueChanged -= this.editor_ValueChanged;
                editor.BeforeEnterEditMode -= this.editor_BeforeEnterEditMode;
                editor.BeforeExitEditMode -= this.editor_BeforeExitEditMode;
                editor.AfterEnterEditMode -= this.editor_AfterEnterEditMode;
                editor.AfterExitEditMode -= this.editor_AfterExitEditMode;
            }
        }

        /// <summary>
        /// Starts or stops rebuilding the name box drop-down list whenever the engine's list of
        /// names changes. The engine's list is expected to implement `INotifyCollectionChanged`,
        /// since the cast requires it.
        /// </summary>
        private void HookNameBoxItemsNotifications(bool hook)
        {
            INotifyCollectionChanged nameBoxItemsNotifier = (INotifyCollectionChanged)this.Implementation.NameBoxItems;

            if (hook)
            {
                nameBoxItemsNotifier.CollectionChanged += new NotifyCollectionChangedEventHandler(this.NameBoxItems_CollectionChanged);
            }
            else
            {
                nameBoxItemsNotifier.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.NameBoxItems_CollectionChanged);
            }
        }

        /// <summary>
        /// Rounds each measured dimension up, so 12.1 × 7.9 becomes 13 × 8.
        /// </summary>
        internal Size MeasureString(System.Drawing.Graphics gr, string text, Font font, int maxWidth)
        {
            return Size.Ceiling(MeasureStringF(gr, text, font, maxWidth));
        }

        /// <summary>
        /// Measures text with the same GDI compatibility settings the control uses to draw it, so
        /// measured and drawn widths agree. `maxWidth` is the wrapping width; a negative value is
        /// treated as 0. The layout height of 0 leaves height unconstrained.
        /// </summary>
        internal SizeF MeasureStringF(System.Drawing.Graphics gr, string text, Font font, int maxWidth, StringFormat sf = null, GdiDrawStringFlags gdiDrawFlags = 0, TextOrientationInfo textOrientation = null)
        {
            // Honor the GDI compatibility mode.
            Win.TextRenderingMode trm = this.TextRenderingMode;
            // `GdiCompatible` adds the compatibility flag and `Auto` adds the use-rendering-mode
            // flag. Any other mode leaves the caller's flags unchanged.
            if (Win.TextRenderingMode.GdiCompatible == trm)
            { gdiDrawFlags |= GdiDrawStringFlags.CompatibilityMode; }
            else if (Win.TextRenderingMode.Auto == trm)
            { gdiDrawFlags |= GdiDrawStringFlags.UseRenderingMode; }

            RectangleF layoutRect = new RectangleF(0, 0, maxWidth, 0);
            if (maxWidth < 0)
                layoutRect.Width = 0;

            DrawStringParameters dsp = new DrawStringParameters(gr, text, font, null/*semiTransparentBrush*/, layoutRect, sf, gdiDrawFlags, textOrientation);
            SizeF sizeF = DrawUtility.MeasureString(ref dsp);

            return sizeF;
        }

        /// <summary>
        /// Entry points for editors and owners to push key events back through the control's own
        /// key handling.
        /// </summary>
        internal void OnKeyDownForwarded( KeyEventArgs e)
        {
            this.OnKeyDown( e);
        }

        internal void OnKeyPressForwarded(KeyPressEventArgs e)
        {
            this.OnKeyPress( e);
        }

        internal void OnKeyUpForwarded(KeyEventArgs e)
        {
            this.OnKeyUp( e);
        }

		/// <summary>
		/// Runs the command behind a tab-area button directly through the engine, without the
		/// `KeyActionMappings` check that `PerformAction` makes. Buttons with no matching action do
		/// nothing.
		/// </summary>
		internal void PerformButtonClick(TabAreaButtonType tabAreaButtonType)
		{
			UltraSpreadsheetAction? action = SpreadsheetUtilities.GetSpreadsheetAction(tabAreaButtonType);

			if (action != null)
			{
				this.Implementation.ExecuteCommand((SpreadsheetCommandType)action.Value, null, null);
			}
		}

		/// <summary>
		/// The select-all button selects every cell through the sheet manager.
		/// </summary>
		internal void PerformSelectAllButtonClick()
		{
			this.Implementation.SheetManager.SelectAllCells();
		}

		#region ResolveAppearance

		/// <summary>
		/// Resolves the control's appearance in order: application styling first when it comes
		/// before control settings, then the control's own `Appearance`, then styling that comes
		/// after, and finally built-in defaults. The role state is always `Normal`, so the `states`
		/// argument reaches only the default step.
		/// </summary>
		internal void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, States states)
		{
			// this is to take care of skinning (Role and its state)
			StyleUtils.Role role = StyleUtils.Role.Spreadsheet;
			// The spreadsheet role is looked up once and used for both the before and after
			// styling steps.
			RoleState state = RoleState.Normal;
			UIRole uiRole = StyleUtils.GetRole(this, role);
            Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);

            if (uiRole != null && resolutionOrder.UseStyleBefore)
            {
                uiRole.ResolveAppearance(ref appearance, ref requestedProps, state);
            }

            // The control's own appearance takes part only when the resolution order allows
            // control settings and a serializable appearance exists.
            if (resolutionOrder.UseControlInfo && this.HasAppearance)
            {
                this.Appearance.MergeData(ref appearance, ref requestedProps);
            }

            if (uiRole != null && resolutionOrder.UseStyleAfter)
            {
                uiRole.ResolveAppearance(ref appearance, ref requestedProps, state);
            }

            // all other properties still unaccounted for should get system defaults
            this.ResolveDefaultAppearance(ref appearance, ref requestedProps, states);
		}

		/// <summary>
		/// Supplies white as the background when it was requested and still unset, then clears the
		/// `BackColor` request flag so later resolvers know it is settled. Other requested
		/// properties are left alone.
		/// </summary>
		private void ResolveDefaultAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, States state)
		{
			// Color.White
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				(AppearancePropFlags.BackColor & requestedProps) != 0)
			{
				appearance.BackColor = System.Drawing.Color.White;
                requestedProps = requestedProps & (~AppearancePropFlags.BackColor);
            }
		}

		#endregion //ResolveAppearance
		
		#region SafeDirtyChildElements

        /// <summary>
        /// Dirties the element tree when it exists. By default the control is also invalidated so
        /// it repaints.
        /// </summary>
        internal void SafeDirtyChildElements(bool invalidate = true)
		{
			if ( null != this.UIElement )
				this.UIElement.DirtyChildElements( invalidate );
		}
		#endregion	// SafeDirtyChildElements

        #endregion // Internal Methods

        #region Private Methods

		#region OnCreateImplementation

		/// <summary>
		/// Construction steps that need the engine already in place. The license is validated, and
		/// a missing file is ignored, leaving no license. The pane adapter is built and transparent
		/// backgrounds are allowed. Then the engine is linked to this view, given the look's
		/// resource provider and the formula bar's name box width, and watched for name list and
		/// property changes.
		/// </summary>
		private void OnCreateImplementation()
		{
            // Check license
            try
            {
                // `as` yields null when validation returns a license of another type.
                this.license = LicenseManager.Validate(typeof(UltraSpreadsheet), this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }

            this._panesInternal = new Infragistics.Collections.AdapterNotifyCollection<SpreadsheetPane, GridsCore.SpreadsheetPane>(
                this.Implementation.Panes,
                (p => (SpreadsheetPane)((IWidgetInternalObject)p).ExternalObject),
                (p => p.Implementation));

            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);

            this.Implementation.View = this;
            // Reading `SpreadsheetLook` here creates the look, so it exists from construction
            // onward.
            this.Implementation.ResourceProvider = this.SpreadsheetLook.ResourceProvider;
            // Sets the engine's starting name box width from the formula bar. Later width changes
            // flow through `OnSubObjectPropChanged`.
            this.Implementation.NameBoxWidth = this.FormulaBar.NameBoxWidth;

            this.HookNameBoxItemsNotifications(true);

            this.Implementation.PropertyChanged += this.Implementation_PropertyChanged;
		}

		#endregion // OnCreateImplementation

        /// <summary>
        /// Called when a property of the control has changed.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Suppressed notifications also skip the base class, so outside listeners are not told
            // either.
            if (this.preventPropChangeNotification == true)
                return;

            if (e.ChangeInfo.PropId is PropertyIds)
            {
                // Changes to the transparent color or border style clear the cached resolved
                // values, so the next read of `ImageTransparentColorResolved` or
                // `BorderStyleResolved` recomputes them.
                switch ((PropertyIds)e.ChangeInfo.PropId)
                {
                    case PropertyIds.ImageTransparentColor:
                    case PropertyIds.BorderStyle:
                        StyleUtils.DirtyCachedPropertyVals(this);
                        break;
                }
            }
            else if (e.ChangeInfo.PropId is UltraControlPropIds)
            {
                switch ((UltraControlPropIds)e.ChangeInfo.PropId)
                {
                    // When the resolved theme setting changes, the sheet manager releases its
                    // resources so they are built again under the new theme setting.
                    case UltraControlPropIds.ResolvedUseOsThemes:
                        if(this.Implementation.SheetManager != null)
                        {
                            this.Implementation.SheetManager.ReleaseResources();
                        }

                        break;
                }
            }

            // Every change that is not suppressed dirties and invalidates the element tree before
            // the base class raises the notification.
            this.SafeDirtyChildElements();

            base.OnPropertyChanged(e);
        }

		/// <summary>
		/// Turns a property change inside a sub-object into a control-level notification. The
		/// source object is matched to a property id, side effects for that source are applied, and
		/// the change is raised again with the original info attached. While initializing, changes
		/// are ignored entirely.
		/// </summary>
		private void OnSubObjectPropChanged(PropChangeInfo pci)
		{
			if (this.IsInitializing)
				return;

			object source = (pci != null) ? pci.Source : null;

			PropertyIds propId = PropertyIds.None;

			// The formula bar test is separate from the chain below, and the root appearance test
			// comes last, so a later match replaces an earlier one.
			if (source == this.formulaBar)
				propId = PropertyIds.FormulaBar;

			if (source == this.spreadsheetLook)
				propId = PropertyIds.SpreadsheetLook;
			else
			if (source == this.appearances)
				propId = PropertyIds.Appearances;
			
			// Only the holder's root appearance counts, and only while the holder has an
			// appearance.
			if (this.appearanceHolder != null && this.appearanceHolder.HasAppearance && 
				source == this.appearanceHolder.RootAppearance)
				propId = PropertyIds.Appearance;

            switch(propId)
            {
                case PropertyIds.FormulaBar:
                {
                    // Formula bar changes need extra work. Border style changes clear cached style
                    // values. `Expanded` updates the state button's checked state. `Visible` is
                    // pushed to the engine, and `Implementation_PropertyChanged` copies the
                    // engine's value back the other way. `NameBoxWidth` is pushed to the engine
                    // and the formula bar element is dirtied.
                    FormulaBarPropertyIds propertyId = (FormulaBarPropertyIds)pci.PropId;
                    switch (propertyId)
                    {
                        case FormulaBarPropertyIds.BorderStyle:
                        case FormulaBarPropertyIds.BorderStyleNameBox:
                        case FormulaBarPropertyIds.BorderStyleButtonsArea:
                        case FormulaBarPropertyIds.BorderStyleFormulaTextBox:
                            StyleUtils.DirtyCachedPropertyVals(this);
                            break;
                        case FormulaBarPropertyIds.Expanded:
                            // Found by the key given when the button was created in
                            // `FormulaTextBoxEditor`.
                            StateEditorButton shrinkButton = (StateEditorButton)this.FormulaTextBoxEditor.ButtonsRight["FormulaTextBoxExpansionButton"];
                            shrinkButton.Checked = this.FormulaBar.Expanded;
                            break;

                        case FormulaBarPropertyIds.Visible:
                            this.Implementation.IsFormulaBarVisible = this.FormulaBar.Visible;
                            this.SafeDirtyChildElements();
                            break;
                        case FormulaBarPropertyIds.NameBoxWidth:
                            this.Implementation.NameBoxWidth = this.FormulaBar.NameBoxWidth;
                            this.FormulaBar.SafeDirtyFormulaBarUIElement(true);
                            break;
                    }
                    break;
                }
                case PropertyIds.SpreadsheetLook:
                    {
                        // A look change can affect any styled value, so all cached style values
                        // are cleared.
                        StyleUtils.DirtyCachedPropertyVals(this);
                        break;
                    }
            }          

			// Raised even when no source matched, in which case the id is `PropertyIds.None`.
			this.NotifyPropChange(propId, pci);
		}

        /// <summary>
        /// Attempts to a perform an action.  The ability of an action to be performed is determined at any given time
        /// by action's enabled state.
        /// </summary>
        /// <param name="action">Action to attempt to perform.</param>
        /// <returns>True if the action was performed</returns>
        public bool PerformAction(UltraSpreadsheetAction action)
        {
            // Runs the matching engine command only when the key action mappings allow this action
            // in the current state. Otherwise nothing runs and false is returned. A true result
            // means the command was sent, not that it changed anything.
            if (this.KeyActionMappings.IsActionAllowed(action, (long)this.CurrentState))
            {
				this.Implementation.ExecuteCommand((SpreadsheetCommandType)action, null, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Performs a formatting action on the cell editor's selection, such as set or clear bold.
        /// Throws `NotSupportedException` unless the editor is editing.
        /// </summary>
        private void PerformActionOnCellEditor(FormattedLinkEditorAction action)
        {
            if (!this.CellEditor.IsInEditMode)
                throw new NotSupportedException();

            this.CellEditor.EditInfo.PerformAction(action);
        }

		#region SafeEnsureFocused
		/// <summary>
		/// Tries to give this control focus if focus is not already inside it, and returns whether
		/// focus is inside it afterwards. Types signed with the same public key as this library go
		/// through `SpreadsheetUtilities.FocusControl`; other types use `Focus`. Any exception
		/// while focusing is swallowed, and the result then simply reflects `ContainsFocus`.
		/// </summary>
		private bool SafeEnsureFocused()
		{
			if(!this.ContainsFocus)
			{
				try
				{
					if(Shared.DisposableObject.HasSamePublicKey(this.GetType()))
					{
						SpreadsheetUtilities.FocusControl(this);
					}
					else
					{
						this.Focus();
					}
				}
				catch
				{
				}
			}
			return this.ContainsFocus;
		}
		#endregion

        #endregion // Private Methods

        #region ScrollbarLook
        /// <summary>
        /// Gets/sets the control's live <see cref="SpreadsheetScrollBarLook"/> instance
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_ScrollBarLook")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SpreadsheetScrollBarLook ScrollBarLook
        {
            // Creates a new look when there is none or the current one has been disposed. The new
            // look is wired to the change handler and given the `Appearances` collection, so its
            // appearances come from that shared collection.
            get
            {
                if (this.scrollbarLook == null ||
                    this.scrollbarLook.Disposed)
                {
                    this.scrollbarLook = new SpreadsheetScrollBarLook(this.Appearances);
                    this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.scrollbarLook.InitializeAppearances(this.Appearances);
                }

                return this.scrollbarLook;
            }
            // Assigning the same instance does nothing. Otherwise the old look is unsubscribed,
            // and a non-null new look is subscribed and given the `Appearances` collection. A
            // change notification is then raised even when the new value is null.
            set
            {
                if (this.scrollbarLook == value)
                    return;

                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                }

                this.scrollbarLook = value;

                if (this.scrollbarLook != null)
                {
                    this.scrollbarLook.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    this.scrollbarLook.InitializeAppearances(this.Appearances);
                }

                this.NotifyPropChange(PropertyIds.ScrollBarLook, null);
            }
        }

        /// <remarks>
        /// ShouldSerialize method for ScrollbarLook
        /// </remarks>
        protected bool ShouldSerializeScrollBarLook()
        { 
            // Serialized only if a look exists and reports settings worth saving.
            return this.scrollbarLook != null && this.scrollbarLook.ShouldSerialize(); 
        }

        /// <remarks>
        /// Reset method for ScrollbarLook
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetScrollBarLook()
        {
            // Resets the existing look in place; no look is created just to reset it.
            if (this.scrollbarLook != null)
                this.ScrollBarLook.Reset();
        }

        #endregion // ScrollbarLook

        #region SpreadsheetLook
        /// <summary>
        /// Gets/sets the control's live <see cref="SpreadsheetLook"/> instance
        /// </summary>
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_SpreadsheetLook")]
        public SpreadsheetLook SpreadsheetLook
        {
            // Created on first read with this control as owner. `OnCreateImplementation` reads it,
            // so it always exists after construction.
            get
            {
                if (this.spreadsheetLook == null)
                {
                    this.spreadsheetLook = new SpreadsheetLook(this);
                    this.spreadsheetLook.SubObjectPropChanged += this.OnSubObjectPropChanged;
                }

                return this.spreadsheetLook;
            }
        }
        #endregion // SpreadsheetLook

        #region UIElement

        /// <summary>
        /// Returns a reference to the main UltraSpreadsheetUIElement.
        /// </summary>
        /// <value>The UltraSpreadsheetUIElement instance or null</value>
        [Browsable(false)]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Infragistics.Win.UltraWinSpreadsheet.UIElements.UltraSpreadsheetUIElement UIElement
        {
            // Reading this creates the root element through `ControlUIElement` if needed.
            get { return this.ControlUIElement as Infragistics.Win.UltraWinSpreadsheet.UIElements.UltraSpreadsheetUIElement; }
        }
        #endregion // UIElement

        #region Keyboard Focus Methods

        /// <summary>
        /// Classifies the element's editor and applies the rule below.
        /// </summary>
        internal bool CanSetKeyboardFocusedObject(EmbeddableUIElementBase embeddableElem)
        {
            KeyboardFocusedObject keyboardFocusedObject = this.GetKeyboardFocusedObjectFromEditor(embeddableElem);
            return this.CanSetKeyboardFocusedObject(keyboardFocusedObject);
        }

        /// <summary>
        /// The name box may not take keyboard focus while the formula text box or the cell holds
        /// it; every other change is allowed.
        /// </summary>
        internal bool CanSetKeyboardFocusedObject(KeyboardFocusedObject keyboardFocusedObject)
        {
            if (keyboardFocusedObject == KeyboardFocusedObject.NameBox)
            {
                switch (this.KeyboardFocusedObject)
                {
                    case KeyboardFocusedObject.FormulaTextBox:
                    case KeyboardFocusedObject.Cell:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Classifies the element's editor and records it as the focused object.
        /// </summary>
        internal void SetKeyboardFocusedObject(EmbeddableUIElementBase embeddableElem)
        {
            KeyboardFocusedObject keyboardFocusedObject = this.GetKeyboardFocusedObjectFromEditor(embeddableElem);
            this.SetKeyboardFocusedObject(keyboardFocusedObject);
        }

        /// <summary>
        /// Records which editor now receives keys. Moving to the formula text box tells the cell
        /// edit manager, which keeps the cell editor editing alongside the formula bar, and hides
        /// the cell editor's selection highlight. Moving to the cell shows that highlight again.
        /// </summary>
        internal void SetKeyboardFocusedObject(KeyboardFocusedObject keyboardFocusedObject)
        {
            this.keyboardFocusedObject = keyboardFocusedObject;

            switch (keyboardFocusedObject)
            {
                case KeyboardFocusedObject.FormulaTextBox:

                    if (keyboardFocusedObject == KeyboardFocusedObject.FormulaTextBox)
                    {
                        // The cell editor should always be in edit mode when the formula textbox is in edit mode
                        this.Implementation.CellEditManager.OnFormulaBarGotFocus();
                    }

                    // Hide the selection of the cell editor (the formula textbox is now the primary editor)
                    this.CellEditor.HideSelection = true;
                    break;
                case KeyboardFocusedObject.Cell:
                    // Show the selection of the cell editor
                    this.CellEditor.HideSelection = false;

                    break;

                default:
                    break;
            }
        }

        #endregion // Keyboard Focus Methods

        #region Cell Editor Text Methods

        /// <summary>
        /// Replaces the whole cell editor text with `initalText` right after edit mode starts, then
        /// moves the cursor one step right. It does nothing unless both the engine and the cell
        /// editor are editing and keyboard focus is on the cell.
        /// </summary>
        internal void SetInitialCellTextAfterEnteringEditMode(string initalText)
        {
            if (this.IsInEditMode == false)
                return;

            if (this.KeyboardFocusedObject != KeyboardFocusedObject.Cell)
                return;

            if (this.CellEditor.IsInEditMode == false)
                return;

            // Select all the text in the editor
            this.CellEditor.SelectAll();

            // Replace the text in the editor with the specified initial text
            this.CellEditor.SelectedText = initalText;

            this.CellEditor.PerformAction(FormattedLinkEditorAction.MoveCursor_Right, false, false);
        }

        /// <summary>
        /// Sets or clears bold on the selected text in the cell editor. Like all the setters below,
        /// it requires the cell editor to be editing.
        /// </summary>
        internal void SetSelectedTextBold(bool value)
        {
            FormattedLinkEditorAction editorAction = value ? FormattedLinkEditorAction.SetTextBold : FormattedLinkEditorAction.ClearTextBold;

            this.PerformActionOnCellEditor(editorAction);
        }

        /// <summary>
        /// Sets or clears italic on the selected text.
        /// </summary>
        internal void SetSelectedTextItalic(bool value)
        {
            FormattedLinkEditorAction editorAction = value ? FormattedLinkEditorAction.SetTextItalic : FormattedLinkEditorAction.ClearTextItalic;
            this.PerformActionOnCellEditor(editorAction);
        }

        /// <summary>
        /// Sets or clears strikeout on the selected text.
        /// </summary>
        internal void SetSelectedTextStrikeout(bool value)
        {
            FormattedLinkEditorAction editorAction = value ? FormattedLinkEditorAction.SetTextStrikeout : FormattedLinkEditorAction.ClearTextStrikeout;
            this.PerformActionOnCellEditor(editorAction);
        }

        /// <summary>
        /// The editor has only one kind of underline. `Single`, and any value not listed, turn it
        /// on. `None`, `Double` and both accounting styles turn it off.
        /// </summary>
        internal void SetSelectedTextUnderline(Infragistics.Documents.Excel.FontUnderlineStyle value)
        {
            FormattedLinkEditorAction editorAction;
            switch (value)
            {
                case FontUnderlineStyle.Single:
                    editorAction = FormattedLinkEditorAction.SetTextUnderline; break;

                case FontUnderlineStyle.None:
                    editorAction = FormattedLinkEditorAction.ClearTextUnderline; break;

                case FontUnderlineStyle.Double:
                case FontUnderlineStyle.SingleAccounting:
                case FontUnderlineStyle.DoubleAccounting:
                    editorAction = FormattedLinkEditorAction.ClearTextUnderline; break;

                default:
                    editorAction = FormattedLinkEditorAction.SetTextUnderline; break;
            }

            this.PerformActionOnCellEditor(editorAction);
        }

        /// <summary>
        /// Applied as a CSS-style vertical-align rule: `None` gives "baseline", `Subscript` gives
        /// "sub" and `Superscript` gives "super". Other values apply nothing.
        /// </summary>
        internal void SetSelectedTextSuperscriptSubscriptStyle(Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle value)
        {
            switch (value)
            {
                case FontSuperscriptSubscriptStyle.None:
                {
                    string styleString = string.Format("{0}: {1}", "vertical-align", "baseline");
                    this.ApplyStyleOnCellEditor(styleString);
                }
                break;
                
                case FontSuperscriptSubscriptStyle.Subscript:
                {
                    string styleString = string.Format("{0}: {1}", "vertical-align", "sub");
                    this.ApplyStyleOnCellEditor(styleString);
                }
                break;
                
                case FontSuperscriptSubscriptStyle.Superscript:
                {
                    string styleString = string.Format("{0}: {1}", "vertical-align", "super");
                    this.ApplyStyleOnCellEditor(styleString);
                }
                break;
            }
        }

        /// <summary>
        /// Builds a "font-family" style rule, for example "font-family: Arial".
        /// </summary>
        internal void SetSelectedTextFontFamily(string value)
        {
            string styleString = string.Format("{0}: {1}", "font-family", value);
            this.ApplyStyleOnCellEditor(styleString);
        }

        /// <summary>
        /// `value` is a height in twips, converted to points at the current zoom. Invariant culture
        /// keeps the decimal point a "." in every locale, so 10.5 points becomes "font-size:
        /// 10.5pt" rather than "10,5pt".
        /// </summary>
        internal void SetSelectedTextFontSize(int value)
        {
            double fontSizeInPoints = SpreadsheetUtilities.ConvertTwipsToPoints(value, this.SpreadsheetEditModeManager.SheetManager.ZoomLevel);

            string styleString = string.Format("{0}: {1}pt", "font-size", fontSizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture));
            this.ApplyStyleOnCellEditor(styleString);
        }

        /// <summary>
        /// Resolves the color against the workbook, so a theme-based color becomes a concrete
        /// color, and writes it as a "color" rule. Extra color information from `FormatColorInfo`,
        /// if any, is appended after a ";" separator.
        /// </summary>
        internal void SetSelectedTextColorInfo(Infragistics.Documents.Excel.WorkbookColorInfo value)
        {
            Infragistics.Documents.Excel.WorkbookColorInfo colorInfo = value;
            Color resolvedColor = colorInfo.GetResolvedColor(this.Workbook);

            string colorString = SpreadsheetUtilities.FormatColor(resolvedColor);
            string styleString = string.Format("{0}: {1}", "color", colorString);

            string extraColorInfo = SpreadsheetUtilities.FormatColorInfo(colorInfo);
            if (!String.IsNullOrEmpty(extraColorInfo))
                styleString = styleString + ";" + extraColorInfo;

            this.ApplyStyleOnCellEditor(styleString);
        }

        #endregion // Cell Editor Text Methods

        #region Keyboard Context Menu

        /// <summary>
        /// Opens the menu from the keyboard: the Apps key, or Shift+F10. Plain F10 is left alone.
        /// </summary>
        private void ShowContextMenuViaKeyboardIfNeeded(System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Apps:
                    // Context menu key
                    this.ShowContextMenuViaKeyboard();
                    break;

                case System.Windows.Forms.Keys.F10:
                    if (e.Shift)
                    {
                        // Shift+F10
                        this.ShowContextMenuViaKeyboard();
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the cell, row or column menu for the current selection at the active cell's
        /// keyboard menu position. It only does so while no embedded editor has keyboard focus and
        /// an active pane and selection exist.
        /// </summary>
        private void ShowContextMenuViaKeyboard()
        {
            if (this.KeyboardFocusedObject != KeyboardFocusedObject.None)
                return;

            if (this.ActivePane == null)
                return;

            if (this.ActiveSelection == null)
                return;

            System.Drawing.PointF location = Spreadsheet.GetActiveCellKeyboardContextMenuPosition(this.ActivePane.Implementation);
            ((ISpreadsheetView)this).ShowContextMenu(this.ActivePane.Implementation, GridsCore.SpreadsheetUtilities.GetCellContextMenuArea(this.ActiveSelection.Implementation), location);
        }

        #endregion // Keyboard Context Menu

        #region Formula Text Box Synchronization

        /// <summary>
        /// Records the formula text box's text and selection. Skipped unless that editor is
        /// editing, in which case the previous snapshot is kept.
        /// </summary>
        private void CacheFormulaTextBoxSelectionInfo()
        {
            EmbeddableEditorBase editor = this.FormulaTextBoxEditor;

            if (!editor.IsInEditMode)
                return;

            this.lastFormulaBarTextBoxStateInfo = new FormulaBarTextBoxStateInfo(editor);
        }

        /// <summary>
        /// Applies the last recorded formula text box selection to the cell editor.
        /// </summary>
        private void SynchCellToFormulaTextBoxSelection()
        {
            SynchCellToFormulaTextBoxSelection(this.lastFormulaBarTextBoxStateInfo.SelectionStart, this.lastFormulaBarTextBoxStateInfo.SelectionLength);
        }

        /// <summary>
        /// The formula text box counts a line break as `Environment.NewLine`, while the cell editor
        /// counts it as one character. Offsets are moved by one for each line break before or
        /// inside the selection. For example, in "ab\r\ncd" a selection starting at 4 with length 2
        /// covers "cd": there is one line break before it, so the start becomes 3, and none inside,
        /// so the length stays 2.
        /// </summary>
        private void SynchCellToFormulaTextBoxSelection(int selectionStart, int selectionLength)
        {
            // Compensate for "\r\n" <--> "\r" translation

            string formulaBarText = this.lastFormulaBarTextBoxStateInfo.Text;

            // Reads from the recorded text, so the offsets must lie within that snapshot.
            string selectedText = formulaBarText.Substring(selectionStart, selectionLength);

            // Where the newline is a single character, the two editors agree and no adjustment is
            // needed.
            if (Environment.NewLine.Length != 1)
            {
                // Negative: each line break shrinks by one character when moving into the cell
                // editor.
                int delta = 1 - Environment.NewLine.Length;

                int tabsInSelectedText = SpreadsheetUtilities.CountNewLines(selectedText);

                // Shortens the length by one for each line break inside the selection.
                selectionLength += (delta * tabsInSelectedText);

                // Shifts the start back by one for each line break before it.
                string textBeforeSelection = formulaBarText.Substring(0, selectionStart);

                int tabsInTextBeforeSelection = SpreadsheetUtilities.CountNewLines(textBeforeSelection);

                selectionStart += (delta * tabsInTextBeforeSelection);
            }

            this.CellEditor.SelectionStart = selectionStart;
            this.CellEditor.SelectionLength = selectionLength;
        }

        /// <summary>
        /// The reverse of the method above: copies the cell editor's text and selection into the
        /// formula text box, growing offsets by one for each line break. For example, a cell
        /// selection starting at 3 with one line break before it starts at 4 in the formula box. It
        /// runs only while the formula text box has keyboard focus.
        /// </summary>
        internal void SynchFormulaTextBoxToCellSelectionifNeeded()
        {
            if (this.KeyboardFocusedObject != KeyboardFocusedObject.FormulaTextBox)
                return;
            
            // Check if the controls' selection is the same as what the formula bar has.

            int selectionStart = this.CellEditor.SelectionStart;
            // Read before any adjustment, as offsets in the cell editor's
            // one-character-per-line-break form.
            int selectionLength = this.CellEditor.SelectionLength;
            string selectedText = this.CellEditor.SelectedText;

            if (Environment.NewLine.Length != 1)
            {
                // Positive: each line break grows by one character when moving into the formula
                // box.
                int delta = Environment.NewLine.Length - 1;

                int newLinesInSelectedText = SpreadsheetUtilities.CountNewLines(selectedText);

                selectionLength += (delta * newLinesInSelectedText);

                string textBeforeSelection = this.CellEditor.EditInfo.GetSubstring(0, selectionStart);
                int newLinesInTextBeforeSelection = SpreadsheetUtilities.CountNewLines(textBeforeSelection);

                selectionStart += (delta * newLinesInTextBeforeSelection);
            }

            // `TextChanged` is detached while the text is replaced, so this programmatic update is
            // not mistaken for typing and sent back into the cell editor. The `finally` block
            // re-attaches it even if an assignment throws.
            try
            {
                this.FormulaTextBoxEditor.TextBox.TextChanged -= new EventHandler(this.FormulaBarTextBox_TextChanged);
                this.FormulaTextBoxEditor.Value = this.CellEditor.GetText(true);
                this.FormulaTextBoxEditor.SelectionStart = selectionStart;
                this.FormulaTextBoxEditor.SelectionLength = selectionLength;
            }
            finally
            {
                this.FormulaTextBoxEditor.TextBox.TextChanged += new EventHandler(this.FormulaBarTextBox_TextChanged);
            }
        }

        #endregion // Formula Text Box Synchronization

        #region Event Handlers

        /// <summary>
        /// Any change to the cell editor's edit state makes the edit manager refresh its record of
        /// the font in use.
        /// </summary>
        private void CellEditor_EditStateChanged(object sender, EditStateChangedEventArgs e)
        {
            this.SpreadsheetEditModeManager.UpdateEditModeFontInternal();
        }

        /// <summary>
        /// Handles keys pressed in any embedded editor before forwarding them to the control. In
        /// the formula text box, the selection is recorded before the key changes anything. Ctrl+A
        /// selects all text there, and Alt+Enter inserts a line break there. In the name box, Enter
        /// sends the typed name to the engine and Tab is swallowed. Every other key goes to
        /// `OnKeyDown`.
        /// </summary>
        private void editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender == this.FormulaTextBoxEditor)
            {
                this.CacheFormulaTextBoxSelectionInfo();

                if (e.Control && e.KeyCode == Keys.A)
                {
                    this.FormulaTextBoxEditor.SelectAll();
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    return;
                }
            }

            // Alt+Enter types `Environment.NewLine` into the formula box itself.
            // `FormulaBarTextBox_TextChanged` then sees the insertion and adds the matching line
            // break to the cell editor.
            if (e.Alt && e.KeyCode == Keys.Enter && sender == this.FormulaTextBoxEditor)
            {
                this.FormulaTextBoxEditor.SelectedText = Environment.NewLine;
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (sender == this.NameBoxEditor)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    this.Implementation.OnNameBoxValueChanged(this.NameBoxEditor.Value.ToString());
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                    return;
                }

                // Tab is consumed in the name box and never reaches `OnKeyDown`.
                if (e.KeyCode == Keys.Tab)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    return;
                }
            }

            // Forwarded only after the special cases above have had their chance.
            this.OnKeyDownForwarded(e);
        }

        /// <summary>
        /// Typed characters from any editor go through the control's own key-press handling.
        /// </summary>
        private void editor_KeyPress(object sender, KeyPressEventArgs e)
        {
            this.OnKeyPressForwarded(e);
        }

        /// <summary>
        /// Key releases from any editor go through the control's own key-up handling.
        /// </summary>
        private void editor_KeyUp(object sender, KeyEventArgs e)
        {
            this.OnKeyUpForwarded(e);
        }

        private void editor_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// When the formula text box starts editing, the native window wrapper is created once. The
        /// formula bar buttons are enabled if the box has focus, the current selection is recorded,
        /// and focus and text-change handlers are attached for this editing session. When the cell
        /// editor starts editing, the formula text box is dirtied so it repaints.
        /// </summary>
        private void editor_AfterEnterEditMode(object sender, EventArgs e)
        {
            EmbeddableEditorBase editor = (EmbeddableEditorBase)sender;

            if (editor == this.FormulaTextBoxEditor)
            {
                if (this.formulaTextBoxNativeWindow == null)
                {
                    this.formulaTextBoxNativeWindow = new FormulaTextBoxNativeWindow(this.FormulaTextBoxEditor.TextBox);
                    this.formulaTextBoxNativeWindow.BeforeWndProc += new EventHandler<WndProcEventArgs>(this.formulaTextBoxNativeWindow_BeforeWndProc);
                }

                // Buttons follow focus from here on through the `GotFocus`/`LostFocus` handlers
                // attached below.
                if (this.FormulaTextBoxEditor.TextBox.Focused)
                    this.FormulaBar.ButtonsEnabled = true;

                this.CacheFormulaTextBoxSelectionInfo();

                this.FormulaTextBoxEditor.TextBox.GotFocus += new EventHandler(this.FormulaBarTextBox_GotFocus);
                this.FormulaTextBoxEditor.TextBox.LostFocus += new EventHandler(this.FormulaBarTextBox_LostFocus);
                this.FormulaTextBoxEditor.TextBox.TextChanged += new EventHandler(this.FormulaBarTextBox_TextChanged);
                return;
            }

            if (editor == this.CellEditor)
                this.DirtyFormulaTextBoxUIElement();
        }

        private void editor_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
        }

        /// <summary>
        /// Detaches the handlers that `editor_AfterEnterEditMode` attached for the formula text
        /// box, so they do not accumulate over repeated editing sessions.
        /// </summary>
        private void editor_AfterExitEditMode(object sender, EventArgs e)
        {
            EmbeddableEditorBase editor = (EmbeddableEditorBase)sender;

            if (editor == this.FormulaTextBoxEditor)
            {
                this.FormulaTextBoxEditor.TextBox.GotFocus -= new EventHandler(this.FormulaBarTextBox_GotFocus);
                this.FormulaTextBoxEditor.TextBox.LostFocus -= new EventHandler(this.FormulaBarTextBox_LostFocus);
                this.FormulaTextBoxEditor.TextBox.TextChanged -= new EventHandler(this.FormulaBarTextBox_TextChanged);
            }
        }

        /// <summary>
        /// A change in the cell editor tells the edit manager, dirties the spreadsheet area without
        /// invalidating, and dirties the formula text box so both show the new text. A change in
        /// the tab editor marks that tab's text size for measuring again, so the tab can resize to
        /// the new name.
        /// </summary>
        private void editor_ValueChanged(object sender, EventArgs e)
        {
            if (sender == this.CellEditor)
            {
                this.SpreadsheetEditModeManager.OnEditorTextChanged();
                this.SpreadsheetAreaElement.DirtyChildElements(false);
                this.DirtyFormulaTextBoxUIElement();
                return;
            }

            if (sender == this.TabItemEditor)
            {
                TabItemUIElement tabItemElement = this.TabItemEditor.ElementBeingEdited.GetAncestor(typeof(TabItemUIElement)) as TabItemUIElement;

                if (tabItemElement != null)
                    tabItemElement.DirtyTextMeasure(true);
            }
        }

        /// <summary>
        /// Works out what the user just did in the formula text box and repeats it in the cell
        /// editor. The old snapshot and the new text are each split at their selection bounds into
        /// before, inside and after parts, and the three pairs are compared. Only one- or
        /// two-character insertions or deletions, or a replaced selection, are repeated; other
        /// differences are not passed on. The snapshot is then refreshed for the next change.
        /// </summary>
        private void FormulaBarTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            int oldSelectionStart = this.lastFormulaBarTextBoxStateInfo.SelectionStart;
            int oldSelectionLength = this.lastFormulaBarTextBoxStateInfo.SelectionLength;
            string oldText = this.lastFormulaBarTextBoxStateInfo.Text;

            int newSelectionStart = textBox.SelectionStart;
            int newSelectionLength = textBox.SelectionLength;
            string newText = textBox.Text;

            // Split the text into the parts before, inside and after the selection
            string[] oldParts = SpreadsheetUtilities.SplitString(oldText, new int[] { oldSelectionStart, oldSelectionStart + oldSelectionLength });
            // `SplitString` cuts at both offsets, giving three parts. For example, "abc" with the
            // caret at 3 and no selection gives "abc", "" and "".
            string[] newParts = SpreadsheetUtilities.SplitString(newText, new int[] { newSelectionStart, newSelectionStart + newSelectionLength });

            for (int i = 0; i < 3; i++)
            {
                string oldPart = oldParts[i];
                string newPart = newParts[i];

                // Parts that are unchanged need no action.
                if (string.Compare(oldPart, newPart) == 0)
                    continue;

                switch (i)
                {
                    // A change before the selection. Growth by 1 or 2 is an insertion at the old
                    // caret; two characters covers a typed `Environment.NewLine`. Shrinkage by 1
                    // or 2 is a deletion just before the caret, as with Backspace.
                    case 0:
                    {
                        int delta = newPart.Length - oldPart.Length;

                        switch (delta)
                        {
                            // Example: old "abc" with the caret at 3, then "d" is typed, giving
                            // "abcd" with the caret at 4. The before parts are "abc" and "abcd",
                            // so the difference is 1. The cell caret moves to 3 and "d" is
                            // inserted there.
                            case 1:
                            case 2:
                            {
                                this.SynchCellToFormulaTextBoxSelection(oldSelectionStart, 0);

                                string insertedText = newText.Substring(oldSelectionStart, delta);

                                // A typed line break uses the editor's own newline action rather
                                // than inserting the raw characters.
                                if (Environment.NewLine == insertedText)
                                    this.CellEditor.PerformAction(FormattedLinkEditorAction.InsertNewLine, false, false);
                                else
                                    this.CellEditor.SelectedText = insertedText;
                                break;
                            }

                            // Selects the one or two characters that were removed just before the
                            // old caret in the cell editor and clears them.
                            case -2:
                            case -1:
                                this.SynchCellToFormulaTextBoxSelection(oldSelectionStart + delta, -delta);
                                this.cellEditor.SelectedText = string.Empty;
                                break;
                        }
                        break;
                    }

                    // The selected text changed, because typing replaced it. The cell editor's
                    // copy of the old selection is replaced with the text between the old and new
                    // selection starts.
                    case 1:
                        this.SynchCellToFormulaTextBoxSelection();
                        this.CellEditor.SelectedText = textBox.Text.Substring(oldSelectionStart, newSelectionStart - oldSelectionStart);
                        break;

                    // A change after the selection. Shrinkage by 1 or 2 is a forward deletion at
                    // the caret, as with Delete, and those characters are cleared from the cell
                    // editor. Growth here is ignored.
                    case 2:
                    {
                        int delta = newPart.Length - oldPart.Length;

                        switch (delta)
                        {
                            case -2:
                            case -1:
                                this.SynchCellToFormulaTextBoxSelection(oldSelectionStart, -delta);
                                this.CellEditor.SelectedText = string.Empty;
                                break;
                        }
                        break;
                    }
                }
            }

            // Refreshed after the change so the next `TextChanged` compares against the current
            // state.
            this.CacheFormulaTextBoxSelectionInfo();
        }

        /// <summary>
        /// The expansion button drives the formula bar's expanded state and shows the collapse
        /// image while checked and the expand image otherwise.
        /// </summary>
        private void FormulaTextBoxEditor_AfterEditorButtonCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            StateEditorButton button = (StateEditorButton)e.Button;

            this.FormulaBar.Expanded = button.Checked;

            if (button.Checked)
                button.Appearance.Image = SpreadsheetUtilities.GetCachedImage(CachedImages.FormulaBar_Collapse);
            else
                button.Appearance.Image = SpreadsheetUtilities.GetCachedImage(CachedImages.FormulaBar_Expand);
        }

        private void formulaTextBoxNativeWindow_BeforeWndProc(object sender, WndProcEventArgs e)
        {
        }

        /// <summary>
        /// The formula bar buttons are available only while the formula text box has focus.
        /// </summary>
        private void FormulaBarTextBox_LostFocus(object sender, EventArgs e)
        {
            this.FormulaBar.ButtonsEnabled = false;
        }

        private void FormulaBarTextBox_GotFocus(object sender, EventArgs e)
        {
            this.FormulaBar.ButtonsEnabled = true;
        }

        /// <summary>
        /// Reacts to engine properties that affect this control. An edit mode change repaints the
        /// formula buttons. A formula bar visibility change is copied into `FormulaBar.Visible`,
        /// the reverse of what `OnSubObjectPropChanged` pushes.
        /// </summary>
        private void Implementation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsInEditMode":
                    this.DirtyFormulaButtonUIElements();
                    break;

                case "IsFormulaBarVisible":
                    this.FormulaBar.Visible = this.Implementation.IsFormulaBarVisible;
                    break;
            }
        }

        /// <summary>
        /// Every kind of change, including a single add, rebuilds the drop-down list from scratch.
        /// The name box therefore always lists the engine's names in the engine's order.
        /// </summary>
        private void NameBoxItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ValueList valueList = this.NameBoxEditorOwner.ValueList;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    valueList.ValueListItems.Clear();

                    foreach (string item in this.Implementation.NameBoxItems)
                        valueList.ValueListItems.Add(item);
                    break;
            }
        }

        /// <summary>
        /// Only choices made while the list is dropped down are sent to the engine here. Names
        /// typed into the box are committed by Enter in `editor_KeyDown`.
        /// </summary>
        private void nameBoxEditor_SelectionChangeCommitted(object sender, EventArgs e)
        {
            EditorWithCombo combo = (EditorWithCombo)sender;

            if (combo.IsDroppedDown)
                this.Implementation.OnNameBoxValueChanged(combo.CurrentEditText);
        }

        #endregion // Event Handlers

        #region GestureConsumer

        /// <summary>
        /// This should be implemented by the control author to convert items into scroll units.
        /// </summary>
        /// <param name="containerElement">The element whose associated control is to be scrolled.</param>
        /// <param name="orientation">The direction in which the control is being scrolled.</param>
        /// <param name="items">The number of items being scrolled.</param>
        int IGestureConsumer.ConvertItemsToScrollUnits(UIElement containerElement, System.Windows.Forms.Orientation orientation, int items)
        {
            // Each gesture member passes its arguments to the shared `GestureConsumer` helper.
            return GestureConsumer.ConvertItemsToScrollUnits(containerElement, orientation, items);
        }

        /// <summary>
        /// This should be implemented by the control author to convert pixels into scroll units.
        /// </summary>
        /// <param name="containerElement">The element whose associated control is to be scrolled.</param>
        /// <param name="orientation">The direction in which the control is being scrolled.</param>
        /// <param name="pixels">The number of pixels being scrolled.</param>
        int IGestureConsumer.ConvertPixelsToScrollUnits(UIElement containerElement, System.Windows.Forms.Orientation orientation, int pixels)
        {
            return GestureConsumer.ConvertPixelsToScrollUnits(containerElement, orientation, pixels);
        }

        /// <summary>
        /// This should be implemented by the control author to get the <see cref="Touch.GestureInfo"/>
        /// object for the control.
        /// </summary>
        /// <param name="clientPos">The position used to establish context.</param>
        Touch.GestureInfo IGestureConsumer.GetGestureInfo(Point clientPos)
        {
            return GestureConsumer.GetGestureInfo(this, clientPos);
        }

        bool IGestureConsumer.StartDragSelection(UIElement containerElement, Keys modifierKeys, out IEnumerable<ISelectableItem> initialSelection, out System.Type selectableItemType)
        {
            return GestureConsumer.StartDragSelection(containerElement, modifierKeys, out initialSelection, out selectableItemType);
        }

        /// <summary>
        /// Implement this to test the <see cref="UltraControlBase.GesturesEnabledResolved"/> property value.
        /// </summary>
        bool IGestureConsumer.GesturesEnabled { get { return this.Enabled && this.GesturesEnabledResolved; } }

        /// <summary>
        /// Implement this to test whether a <see cref="PressAndHoldGesture"/> should be started.
        /// </summary>
        /// <param name="clientPos"></param>
        /// <returns>Returns true to support <see cref="PressAndHoldGestureEventArgs"/></returns>
        bool IGestureConsumer.SupportsPressAndHold(Point clientPos)
        {
            return GestureConsumer.SupportsPressAndHold(this, clientPos);
        }

        /// <summary>
        /// Returns which panning actions are supported prior to panning.
        /// </summary>
        /// <param name="containerElement">The element with which the operation is to be associated.</param>
        /// <param name="clientPos">The mouse/digitizer position in client coordinates.</param>
        /// <returns></returns>
        Touch.SupportedPanningActions IGestureConsumer.GetSupportedPanningActions(UIElement containerElement, Point clientPos)
        {
            return GestureConsumer.GetSupportedPanningActions(containerElement, clientPos);
        }

        /// <summary>
        /// This should be implemented by the consumer to perform its default actions for the specified event.
        /// <para>Note: The consumer should invoke the 'Owner.RaiseGestureEvent' method to raise the event
        /// and if the event is not <see cref="GestureEventArgs.Handled"/> then this method should be invoked.</para>
        /// </summary>
        /// <param name="eventArgs"></param>
        /// <returns>Returns true if supported. The default actions should return false.</returns>
        bool IGestureConsumer.PerformDefaultAction(Touch.GestureEventArgs eventArgs)
        {
            return GestureConsumer.PerformDefaultAction(eventArgs);
        }

        void IGestureConsumer.StartGesture(Touch.Gesture gesture)
        {
            GestureConsumer.StartGesture(this, gesture);
        }

        void IGestureConsumer.RaiseEvent(Touch.GestureEventIds eventId, EventArgs eventArgs)
        {
            this.RaiseGestureEventInternal(eventId, eventArgs);
        } 

        #region GesturesEnabled

        /// <summary>
        /// Starts as `DefaultableBoolean.Default`, meaning the global setting decides.
        /// </summary>
        private DefaultableBoolean gesturesEnabled;

        /// <summary>
        /// Gets/sets whether gestures are enabled.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_UltraSpreadsheet_P_GesturesEnabled")]
        [LocalSR.LocalizedCategory("LC_Touch")]
        public DefaultableBoolean GesturesEnabled
        {
            get { return this.gesturesEnabled; }
            set
            {
                // Validation runs only for a new value, and a change raises a property
                // notification.
                if (value != this.gesturesEnabled)
                {
                    SpreadsheetUtilities.ValidateEnum("GesturesEnabled", typeof(DefaultableBoolean), value);

                    this.gesturesEnabled = value;

                    this.NotifyPropChange(PropertyIds.GesturesEnabled);
                }
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="UltraSpreadsheet.GesturesEnabled" /> property should be serialized at design time.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.GesturesEnabled" />
        /// <seealso cref="UltraSpreadsheet.ResetGesturesEnabled" />
        protected bool ShouldSerializeGesturesEnabled()
        {
            // Serialized only when set explicitly to `True` or `False`.
            return this.gesturesEnabled != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Resets the gestures enabled to its default value.
        /// </summary>
        /// <seealso cref="UltraSpreadsheet.GesturesEnabled" />
        /// <seealso cref="UltraSpreadsheet.ShouldSerializeGesturesEnabled"/>
        public void ResetGesturesEnabled()
        {
            this.GesturesEnabled = DefaultableBoolean.Default;
        }
        #endregion // GesturesEnabled

        #region GesturesEnabledResolved

        /// <summary>
        /// Returns the resolved gestures enabled setting (<see cref="DefaultableBoolean.True"/> or <see cref="DefaultableBoolean.False"/>)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool GesturesEnabledResolved
        {
            get
            {
                // An explicit `True` or `False` wins; otherwise the static
                // `UltraControlBase.GesturesEnabled` setting decides.
                return this.gesturesEnabled != DefaultableBoolean.Default
                    ? this.gesturesEnabled == DefaultableBoolean.True
                    : UltraControlBase.GesturesEnabled;
            }
        }
        #endregion //GesturesEnabledResolved

        #region OnGestureQueryStatus

        /// <summary>
        /// Called when a gesture's status needs to be queried by the calling control.
        /// </summary>
        /// <param name="e"><see cref="GestureQueryStatusEventArgs"/></param>
        protected internal override void OnGestureQueryStatus(GestureQueryStatusEventArgs e)
        {
            // The query status event is raised only while the event manager has it enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.GestureQueryStatus))
                base.OnGestureQueryStatus(e);
        }

        #endregion //OnGestureQueryStatus

        #region OnPanGesture

        /// <summary>
        /// Called when the user has panned using two fingers.
        /// </summary>
        /// <param name="e"><see cref="PanGestureEventArgs"/></param>
        protected internal override void OnPanGesture(Win.Touch.PanGestureEventArgs e)
        {
            // The pan event is raised only if enabled. `DoTouchScroll` then runs unless
            // `e.Handled` is set, either by a handler or already on arrival when the event was not
            // raised.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.PanGesture))
                base.OnPanGesture(e);

            if (e.Handled)
                return;

            this.DoTouchScroll(e);
        }

        private void DoTouchScroll(PanGestureEventArgs e)
        {
        }

        #endregion //OnPanGesture

        #region OnZoomGesture

        /// <summary>
        /// Called when the user has zoomed using two fingers.
        /// </summary>
        /// <param name="e"><see cref="ZoomGestureEventArgs"/></param>
        protected internal override void OnZoomGesture(Win.Touch.ZoomGestureEventArgs e)
        {
            // Raised only while the event manager has the zoom gesture enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.ZoomGesture))
                base.OnZoomGesture(e);
        }
        #endregion //OnZoomGesture

        #region OnRotateGesture

        /// <summary>
        /// Called when the user has rotated using two fingers.
        /// </summary>
        /// <param name="e"><see cref="RotateGestureEventArgs"/></param>
        protected internal override void OnRotateGesture(Win.Touch.RotateGestureEventArgs e)
        {
            // Raised only while the rotate gesture event is enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.RotateGesture))
                base.OnRotateGesture(e);
        }
        #endregion //OnRotateGesture

        #region OnPressAndTapGesture

        /// <summary>
        /// Called when user has pressed at a location and then quickly tapped another spot using a second finger.
        /// </summary>
        /// <param name="e"><see cref="PressAndTapGestureEventArgs"/></param>
        protected internal override void OnPressAndTapGesture(Win.Touch.PressAndTapGestureEventArgs e)
        {
            // Raised only while the press-and-tap gesture event is enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.PressAndTapGesture))
                base.OnPressAndTapGesture(e);
        }
        #endregion //OnPressAndTapGesture

        #region OnTwoFingerTapGesture

        /// <summary>
        /// Called when user has tapped using two fingers.
        /// </summary>
        /// <param name="e"><see cref="TwoFingerTapGestureEventArgs"/></param>
        protected internal override void OnTwoFingerTapGesture(Win.Touch.TwoFingerTapGestureEventArgs e)
        {
            // Raised only while the two-finger tap gesture event is enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.TwoFingerTapGesture))
                base.OnTwoFingerTapGesture(e);
        }
        #endregion //OnTwoFingerTapGesture

        #region OnPressAndHoldGesture

        /// <summary>
        /// Called when user has pressed on a spot for at least the hold threshold time.
        /// </summary>
        /// <param name="e"><see cref="PressAndHoldGestureEventArgs"/></param>
        protected internal override void OnPressAndHoldGesture(Win.Touch.PressAndHoldGestureEventArgs e)
        {
            // Raised only while the press-and-hold gesture event is enabled.
            if (this.EventManager.IsEnabled(UltraSpreadsheetEventIds.PressAndHoldGesture))
                base.OnPressAndHoldGesture(e);
        }
        #endregion //OnPressAndHoldGesture

        #region RaiseGestureEventInternal

        /// <summary>
        /// Routes a gesture event id to its `On...` method. Each args object is cast with `as`, so
        /// args of the wrong type arrive as null. Ids not listed are ignored.
        /// </summary>
        internal void RaiseGestureEventInternal(GestureEventIds eventId, System.EventArgs eventArgs)
        {
            switch (eventId)
            {
                case GestureEventIds.QueryStatus:
                    this.OnGestureQueryStatus(eventArgs as GestureQueryStatusEventArgs);
                    break;
                    
                case GestureEventIds.GestureStarting:
                    this.OnGestureStarting(eventArgs as GestureStartingEventArgs);
                    break;

                case GestureEventIds.GestureCompleted:
                    this.OnGestureCompleted(eventArgs as GestureCompletedEventArgs);
                    break;

                case GestureEventIds.Pan:
                    this.OnPanGesture(eventArgs as PanGestureEventArgs);
                    break;

                case GestureEventIds.Zoom:
                    this.OnZoomGesture(eventArgs as ZoomGestureEventArgs);
                    break;

                case GestureEventIds.Rotate:
                    this.OnRotateGesture(eventArgs as RotateGestureEventArgs);
                    break;

                case GestureEventIds.PressAndTap:
                    this.OnPressAndTapGesture(eventArgs as PressAndTapGestureEventArgs);
                    break;

                case GestureEventIds.TwoFingerTap:
                    this.OnTwoFingerTapGesture(eventArgs as TwoFingerTapGestureEventArgs);
                    break;

                case GestureEventIds.PressAndHold:
                    this.OnPressAndHoldGesture(eventArgs as PressAndHoldGestureEventArgs);
                    break;
            }
        }
        #endregion //RaiseGestureEventInternal

        #endregion // GestureConsumer

        #region ISupportInitialize members

        /// <summary>
        /// True between `BeginInit` and `EndInit`. During that time `OnSubObjectPropChanged`
        /// ignores sub-object changes.
        /// </summary>
        private bool isInitializing;
        internal bool IsInitializing { get { return this.isInitializing; } }

        /// <summary>
        /// The flag is set before the virtual hook runs, so overrides already see initialization as
        /// in progress.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            this.isInitializing = true;
            this.OnBeginInit();
        }

        /// <summary>
        /// The flag is cleared before `OnEndInit`, so sub-object changes raised while the engine
        /// finishes initializing are no longer ignored.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            this.isInitializing = false;
            this.OnEndInit();
        }

        /// <summary>
        /// Called when BeginInit has been called. This must be overriden by derived classes since ISupportInitialize
        /// is implemented explicitly.
        /// </summary>
        protected virtual void OnBeginInit()
        {
            // Tells the engine a batch of property settings is starting.
            this.Implementation.BeginInit();
        }

        /// <summary>
        /// Called when EndInit has been called. This must be overriden by derived classes since ISupportInitialize
        /// is implemented explicitly.
        /// </summary>
        protected virtual void OnEndInit()
        {
            // Tells the engine the batch of property settings is complete.
            this.Implementation.EndInit();
        }

        #endregion //ISupportInitialize members		

        #region IIMEHostControl Members

        /// <summary>
        /// When the input method starts composing text, an edit is started on the active cell if
        /// none is active, so the composed text has an editor to go into.
        /// </summary>
        void IIMEHostControl.OnRequestImeStartComposition()
        {
            // Ensure that we're in edit mode when the composition wants to start.
            if (this.Implementation.IsInEditMode)
                return;

            this.Implementation.CellEditManager.BeginEdit(this.Implementation.ActiveCell, true, null, false, false);
        }

        #endregion // IIMEHostControl Members

		#region FormulaBarTextBoxStateInfo

		/// <summary>
		/// A fixed snapshot of an editor's text and selection. Its properties can only be set by
		/// its constructor, so a later edit never changes a snapshot already taken.
		/// </summary>
		private class FormulaBarTextBoxStateInfo
		{
			#region Properties

			#region SelectionLength

			public int SelectionLength
			{
				get;
				private set;
			}
			#endregion // SelectionLength

			#region SelectionStart

			public int SelectionStart
			{
				get;
				private set;
			}
			#endregion // SelectionStart

            #region Text

            public string Text
            {
                get;
                private set;
            }
            #endregion // Text

			#endregion // Properties

			#region Constructor

			public FormulaBarTextBoxStateInfo(EmbeddableEditorBase editor)
			{
                // The text is taken from the editor's value through `ToString`, so the editor must
                // hold a non-null value when the snapshot is made.
                this.Text = editor.Value.ToString();
				this.SelectionStart = editor.SelectionStart;
				this.SelectionLength = editor.SelectionLength;
            }
			#endregion // Constructor
		}

		#endregion // FormulaBarTextBoxStateInfo
    }
}
