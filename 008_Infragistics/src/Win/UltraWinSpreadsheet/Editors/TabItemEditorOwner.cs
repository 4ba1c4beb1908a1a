/*
 * Supplies the editor that draws each sheet tab, with the tab's SpreadsheetTabInfo passed as the
 * owner context. The value is the tab's name, and the element is searched for under the tab item
 * area that matches that context. Appearance is built from the tab's state and the spreadsheet
 * look. Mouse presses are passed up to the parent element instead of entering edit mode, and Tab
 * is claimed with any modifiers.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSpreadsheet.UIElements;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Grids;
using Infragistics.Win.UltraWinSpreadsheet.Editors;

namespace Infragistics.Win.UltraWinSpreadsheet.Editors
{
    internal class TabItemEditorOwner : SpreadsheetEditorOwnerBase
    {
        #region Constructor

        internal TabItemEditorOwner(UltraSpreadsheet spreadsheet)
            : base(spreadsheet)
        {
        }

        #endregion // Constructor

        #region Base Class Overrides

        #region EnterEditModeOnClick

        public override bool EnterEditModeOnClick(object ownerContext)
        {
            return false;
        }

        #endregion // EnterEditModeOnClick

        #region GetEditor

        public override EmbeddableEditorBase GetEditor(object ownerContext)
        {
            return this.Spreadsheet.TabItemEditor;
        }

        #endregion // GetEditor

        #region GetEditorElement

        public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
        {
            UIElement mainUIElement = ((IUltraControlElement)(this.Spreadsheet)).MainUIElement;
            if (mainUIElement == null)
                return null;

            // ownerContext is passed along with the type, so the area that is matched is tied to
            // this tab's context; if either step finds nothing, the result is null.
            mainUIElement = mainUIElement.GetDescendant(typeof(TabItemAreaUIElement), ownerContext);
            if (mainUIElement == null)
                return null;

            Type editorType = this.GetEditor(ownerContext).GetEmbeddableElementType();
            return mainUIElement.GetDescendant(editorType) as EmbeddableUIElementBase;
        }

        #endregion // GetEditorElement

        #region GetValue

        public override object GetValue(object ownerContext)
        {
            // The owner context is expected to be a SpreadsheetTabInfo, and its Name is the value
            // the editor shows.
            SpreadsheetTabInfo tabInfo = ownerContext as SpreadsheetTabInfo;
            return tabInfo.Name;
        }

        #endregion // GetValue

        #region IsKeyMapped

        public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
        {
            // Masking with 0xffff keeps only the key code, so Shift+Tab (Keys.Shift | Keys.Tab)
            // masks to Tab and is also claimed; other keys fall through to the base check.
            if (((int)keyData & 0xffff) == (int)Keys.Tab)
                return true;

            return base.IsKeyMapped(keyData, element);
        }

        #endregion // IsKeyMapped

        #region IsMultiLine

        public override bool IsMultiLine(object ownerContext)
        {
            return false;
        }

        #endregion // IsMultiLine

        #region OnEditorMouseDown

        /// <summary>
        /// Replaces the base left-click handling, so a press on a tab never enters edit mode from
        /// here.
        /// </summary>
        public override void OnEditorMouseDown(EmbeddableUIElementBase embeddableElem, EmbeddableMouseDownEventArgs e)
        {
            // we'll extract the tab item so we need to handle notifying its parent container
            e.NotifyParentElement = true;
        }

        #endregion // OnEditorMouseDown

        #region ResolveAppearance

        public override bool ResolveAppearance(object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            UltraSpreadsheet spreadsheet = this.Spreadsheet;
            SpreadsheetTabInfo tabInfo = ownerContext as SpreadsheetTabInfo;

            // Each block below runs only when the helper reports its flag. requestedProps is
            // passed by ref, so the final base call sees only what remains. A transparent back
            // color means the editor paints no background of its own.
            if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.BackColor))
                appearance.BackColor = System.Drawing.Color.Transparent;

            if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.ForeColor))
            {
                TabItemUIElement item = tabInfo != null ? tabInfo.Element as TabItemUIElement : null;
                SpreadsheetResourceId requestedResource = SpreadsheetResourceId.TabItemForeground;

                if (item != null)
                {
                    // Precedence: active beats selected, and selected beats hot tracking or mouse
                    // over. A tab with none of these, or with no TabItemUIElement, gets the plain
                    // tab foreground.
                    if (item.IsActive)
                        requestedResource = SpreadsheetResourceId.TabItemActiveForeground;
                    else if (item.IsSelected)
                        requestedResource = SpreadsheetResourceId.TabItemSelectedForeground;
                    else if (hotTracking || item.IsMouseOver)
                        requestedResource = SpreadsheetResourceId.TabItemHotTrackForeground;
                }

                appearance.ForeColor = spreadsheet.SpreadsheetLook.GetResolvedColor(requestedResource, false);
            }
            
            if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.TextHAlign))
                appearance.TextHAlign = HAlign.Center;

            if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.TextVAlign))
                appearance.TextVAlign = VAlign.Middle;

            // Bold follows hot tracking or the tab info's own IsSelected, not the element state
            // used to pick the color.
            if (SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.FontBold))
                appearance.FontData.Bold = (hotTracking || (tabInfo != null && tabInfo.IsSelected)) ? DefaultableBoolean.True : DefaultableBoolean.False;

            return base.ResolveAppearance(ownerContext, ref appearance, ref requestedProps, area, hotTracking, customArea);
        }

        #endregion // ResolveAppearance

        #region UseDefaultEditorCursor

        public override bool UseDefaultEditorCursor(object ownerContext)
        {
            return false;
        }

        #endregion // UseDefaultEditorCursor

        #endregion // Base Class Overrides
    }
}
