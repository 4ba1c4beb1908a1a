using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Provides resources, such as colors, for the various parts of the <see cref="UltraSpreadsheet"/> control.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class SpreadsheetLook : Infragistics.Shared.SubObjectBase
    {
        #region Member Variables

        /// <summary>
        /// The owning control. Its cached-property store and component role are used when a colour
        /// is resolved.
        /// </summary>
        private UltraSpreadsheet spreadsheet;

        /// <summary>
        /// Designer-set first colours, keyed by resource id. The constructor fills in an entry for
        /// every id, so the ShouldSerialize methods can index this dictionary without a missing-key
        /// failure.
        /// </summary>
        private Dictionary<Controls.Grids.Core.SpreadsheetResourceId, Color> currentColors;
        /// <summary>
        /// Second gradient colours. Entries exist only for ids where HasTwoColors is true, so only
        /// those ids may be indexed here.
        /// </summary>
        private Dictionary<Controls.Grids.Core.SpreadsheetResourceId, Color> currentColors2;

        // Exposes a resource provider mechanism for deferring the provision of normally overridable
        // colors.
        //
        private readonly SpreadsheetResourceProvider resourceProvider;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Defaults are loaded during construction, so every property reads a concrete colour
        /// before any designer value is applied.
        /// </summary>
        internal SpreadsheetLook(UltraSpreadsheet spreadsheet)
        {
            this.spreadsheet = spreadsheet;

            // Created before InitializeDefaultColors runs. SetColor increments the version on this
            // provider, so it must exist before any colour is written through SetColor.
            this.resourceProvider = new SpreadsheetResourceProvider(this);

            // Writes straight into the dictionaries rather than through SetColor. Construction
            // therefore neither bumps the resource version nor raises change notifications.
            this.InitializeDefaultColors();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Created lazily. The capacity is only a sizing hint taken from the static id list; the
        /// dictionary still grows if more ids are added.
        /// </summary>
        private Dictionary<SpreadsheetResourceId, Color> CurrentColors
        {
            get
            {
                // The static id array is initialised before any instance exists, so reading its
                // Length here is valid even during construction.
                if (this.currentColors == null)
                    this.currentColors = new Dictionary<SpreadsheetResourceId, Color>(spreadsheetResourceIds.Length - 2);

                return this.currentColors;
            }
        }

        /// <summary>
        /// Sized for the four ids that HasTwoColors accepts.
        /// </summary>
        private Dictionary<SpreadsheetResourceId, Color> CurrentColors2
        {
            get
            {
                if (this.currentColors2 == null)
                    this.currentColors2 = new Dictionary<SpreadsheetResourceId, Color>(4);

                return this.currentColors2;
            }
        }

        /// <summary>
        /// Exposed to drawing code that looks up brushes by resource id and watches ResourceVersion
        /// to learn when colours change.
        /// </summary>
        internal ISpreadsheetResourceProvider ResourceProvider
        {
            get { return this.resourceProvider; }
        }
        #endregion Properties

        #region Methods

        // Creates a brush for the specified resource, using a gradient for resources that have two colors.
        // 
        internal Brush CreateBrush(Rectangle rect, SpreadsheetResourceId spreadsheetResourceId)
        {
            // Only the four header border ids get a gradient. If a new two-colour id is added to
            // HasTwoColors, the direction switch below must handle it as well.
            if (HasTwoColors(spreadsheetResourceId))
            {
                // Both ends of the gradient go through the same resolution path, so app styling
                // applies to each end separately.
                Color color1 = this.GetResolvedColor(spreadsheetResourceId);
                Color color2 = this.GetResolvedColor(spreadsheetResourceId, true);
                float direction;

                // LinearGradientBrush measures the angle in degrees clockwise from the x axis. At
                // 90 the colour runs top to bottom, which suits column headers. At 0 it runs left
                // to right, which suits row headers.
                switch (spreadsheetResourceId)
                {
                    case SpreadsheetResourceId.ColumnHeaderBorder:
                    case SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder:
                        direction = 90.0f;
                        break;
                    case SpreadsheetResourceId.RowHeaderBorder:
                    case SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder:
                    // Any other id that reaches this branch falls back to a horizontal gradient.
                    default:
                        direction = 0.0f;
                        break;
                }

                // NOTE: LinearGradientBrush will throw if either dimension is less than 1
                if (rect.Width < 1)
                    rect.Width = 1;

                // Rectangle is a value type, so these clamps change only the local copy. The
                // resource provider passes an empty Rectangle, which becomes a 1x1 rectangle here.
                if (rect.Height < 1)
                    rect.Height = 1;

                // The caller owns the returned brush and must dispose it.
                return new LinearGradientBrush(rect, color1, color2, direction);
            }
            else
            {
                // Single-colour resources ignore rect entirely.
                Color color = this.GetResolvedColor(spreadsheetResourceId);
                return new SolidBrush(color);
            }
        }

        /// <summary>
        /// Returns the designer-set colour. If it is missing or Color.Empty, this returns the
        /// built-in default when resolved is true, otherwise Color.Empty. The public property
        /// getters pass resolved as false, so after a designer sets Color.Empty the getter reports
        /// Color.Empty rather than the default.
        /// </summary>
        private Color GetColor(SpreadsheetResourceId spreadsheetResourceId, bool color2 = false, bool resolved = false)
        {
            Color color;

            var currentColors = color2 ? this.CurrentColors2 : this.CurrentColors;

            // A stored Color.Empty is treated as "not set" and falls through to the resolved or
            // empty result.
            if (currentColors.TryGetValue(spreadsheetResourceId, out color) && !color.IsEmpty)
                return color;

            if (resolved)
            {
                var designTimeValue = color2
                    ? DefaultColors.GetDefaultColor2(spreadsheetResourceId)
                    : DefaultColors.GetDefaultColor(spreadsheetResourceId);

                return designTimeValue;
            }

            return Color.Empty;
        }

        /// <summary>
        /// Reads only the built-in default and ignores designer changes. Resets and ShouldSerialize
        /// compare against the same source, so a reset always makes ShouldSerialize return false.
        /// </summary>
        private Color GetDefaultColor(SpreadsheetResourceId spreadsheetResourceId, bool color2 = false)
        {
            var designTimeValue = color2
                ? DefaultColors.GetDefaultColor2(spreadsheetResourceId)
                : DefaultColors.GetDefaultColor(spreadsheetResourceId);

            return designTimeValue;
        }

        /// <summary>
        /// Resolves a colour through the control's cached style properties, and fills that cache on
        /// first use. This runs on every brush and appearance request, so the cache lookup comes
        /// first to avoid rebuilding the value each time.
        /// </summary>
        internal Color GetResolvedColor(SpreadsheetResourceId spreadsheetResourceId, bool color2 = false)
        {
            object val;

            // The cached-property name is built from the enum member name. For example,
            // ColumnHeaderBorder gives "ColumnHeaderBorderColor", and with color2 gives
            // "ColumnHeaderBorderColor2". Every resource id (and its "2" form where used) needs a
            // CachedProperty member of exactly that name.
            string name = string.Format("{0}Color", spreadsheetResourceId.ToString());

            if (color2)
                name += "2";

            // Enum.Parse throws ArgumentException when no CachedProperty member matches the built
            // name. Renaming either enum breaks resolution at run time, not at compile time.
            StyleUtils.CachedProperty prop = (StyleUtils.CachedProperty)Enum.Parse(typeof(StyleUtils.CachedProperty), name);

            // Only a cache miss computes a value. A cached value is returned unchanged until that
            // cache is cleared elsewhere.
            if (StyleUtils.GetCachedPropertyVal(spreadsheet, prop, out val) == false)
            {
                // The built-in default and the designer value are both passed on, so the cache
                // step can weigh them against app styling.
                var designTimeValue = this.GetDefaultColor(spreadsheetResourceId, color2);
                // GetColor is called without resolved, so a designer value that is missing or
                // empty comes through as Color.Empty.
                var designerValue = this.GetColor(spreadsheetResourceId, color2);

                Infragistics.Win.AppStyling.ComponentRole role = spreadsheet.ComponentRole;
                role.GetProperty(name);
                val = StyleUtils.CachePropertyValue(spreadsheet, prop, designerValue, 
                    designTimeValue, designerValue);
            }

            // The cached value is unboxed as Color, so whatever is stored under this property must
            // be a Color.
            return (Color)val;
        }        

        /// <summary>
        /// Marks the resources drawn with a two-colour gradient. This also decides which ids get a
        /// second-colour entry, and which take the gradient branch in CreateBrush.
        /// </summary>
        internal static bool HasTwoColors(SpreadsheetResourceId spreadsheetResourceId)
        {
            switch (spreadsheetResourceId)
            {
                case SpreadsheetResourceId.RowHeaderBorder:
                case SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder:
                case SpreadsheetResourceId.ColumnHeaderBorder:
                case SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder:
                    return true;
                // The selected header borders are single-colour even though they are header
                // borders.
                case SpreadsheetResourceId.RowHeaderSelectedBorder:
                case SpreadsheetResourceId.ColumnHeaderSelectedBorder:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Seeds both dictionaries with the built-in defaults for every enum value, so
        /// ShouldSerialize starts out false for every property.
        /// </summary>
        private void InitializeDefaultColors()
        {
            SpreadsheetResourceId[] spreadsheetResourceIds = (SpreadsheetResourceId[])Enum.GetValues(typeof(SpreadsheetResourceId));

            // Uses a fresh GetValues result. It holds the same members as the static array, so
            // both cover the full enum.
            foreach (SpreadsheetResourceId spreadsheetResourceId in spreadsheetResourceIds)
            {
                this.CurrentColors[spreadsheetResourceId] = this.GetDefaultColor(spreadsheetResourceId);

                // Only ids that use a second colour get a CurrentColors2 entry, which matches the
                // Color2 properties defined below.
                if (HasTwoColors(spreadsheetResourceId))
                    this.CurrentColors2[spreadsheetResourceId] = this.GetDefaultColor(spreadsheetResourceId, true);                
            }
        }

        // The resource provider allows us to defer to this class like we do other
        // colors
        //
        internal void ResolveInputMessageAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            // Each part follows one pattern. A property is filled only if the caller has not
            // already set it and still asks for it; its flag is then cleared so later resolvers in
            // the chain do not overwrite it.
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                // This goes through the control's look instead of this. The result is identical
                // only while this instance is the control's look.
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.InputMessageBackground);

                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                0 != (requestedProps & AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.InputMessageForeground);

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor) &&
                0 != (requestedProps & AppearancePropFlags.BorderColor))
            {
                appearance.BorderColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.InputMessageBorder);

                requestedProps &= ~AppearancePropFlags.BorderColor;
            }
        }

        // The resource provider allows us to defer to this class like we do other
        // colors
        //
        internal void ResolveSelectAllButtonAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
            bool isHotTracked, bool hasSingleSelectionWithAllRowsAndColumns)
        {
            // The selection state is checked first. When the whole sheet is selected, the selected
            // colour wins even while the button is hot-tracked.
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                0 != (requestedProps & AppearancePropFlags.ForeColor))
            {
                // If we have all rows/columns selected, then attempt to show the selection indication
                if (hasSingleSelectionWithAllRowsAndColumns)
                {
                    appearance.ForeColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                        SpreadsheetResourceId.SelectAllTriangleSelectedFill);
                }
                else if (isHotTracked)
                {
                    // If hot tracking, then the hot track color
                    appearance.ForeColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                        SpreadsheetResourceId.SelectAllTriangleHotTrackFill);
                }
                else
                {
                    // otherwise the regular triangle color
                    appearance.ForeColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                        SpreadsheetResourceId.SelectAllTriangleFill);
                }

                // The flag is cleared once, after whichever branch ran, because every branch sets
                // ForeColor.
                requestedProps &= ~AppearancePropFlags.ForeColor;
            }
        }

        /// <summary>
        /// isRow picks the unhide-row or unhide-column cursor. A disabled splitter keeps no cursor
        /// here.
        /// </summary>
        internal void ResolveSplitterAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            bool isRow, bool enabled)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.SheetPaneSplitterBackground);
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor) &&
                0 != (requestedProps & AppearancePropFlags.Cursor))
            {
                // When disabled, the Cursor flag stays requested, so a later resolver can still
                // provide a cursor.
                if (enabled)
                {
                    appearance.Cursor = isRow
                        ? SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.UnhideRow)
                        : SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.UnhideColumn);

                    requestedProps &= ~AppearancePropFlags.Cursor;
                }
            }
        }

        /// <summary>
        /// Uses the same background as the plain splitter. Only the cursor is specific to the
        /// intersection.
        /// </summary>
        internal void ResolveSplitterIntersectionAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
            bool enabled)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.SheetPaneSplitterBackground);
                requestedProps &= ~AppearancePropFlags.BackColor;
            }

            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor) &&
                0 != (requestedProps & AppearancePropFlags.Cursor))
            {
                // As with the splitter, a disabled intersection leaves the Cursor request open for
                // others.
                if (enabled)
                {
                    appearance.Cursor = SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.ResizePaneSplitIntersection);
                    requestedProps &= ~AppearancePropFlags.Cursor;
                }
            }
        }

        /// <summary>
        /// Only the back colour is supplied for the drag preview line.
        /// </summary>
        internal void ResolveSplitterPreviewAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.SheetPaneSplitterPreview);

                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }

        /// <summary>
        /// Only the back colour of the tab area comes from this look.
        /// </summary>
        internal void ResolveTabAreaBackgroundAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.TabAreaBackground);

                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }

        /// <summary>
        /// The tab area border is applied through BackColor, not BorderColor. Callers must
        /// therefore paint the border element with its back colour.
        /// </summary>
        internal void ResolveTabAreaBorderAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
                0 != (requestedProps & AppearancePropFlags.BackColor))
            {
                appearance.BackColor = this.spreadsheet.SpreadsheetLook.GetResolvedColor(
                    SpreadsheetResourceId.TabAreaBorder);

                requestedProps &= ~AppearancePropFlags.BackColor;
            }
        }


        /// <summary>
        /// The cursor is always set here, whether or not the splitter is enabled, unlike the sheet
        /// pane splitters.
        /// </summary>
        internal void ResolveTabAreaSplitterAppearance(
            ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
                0 != (requestedProps & AppearancePropFlags.ForeColor))
            {
                appearance.ForeColor = this.GetResolvedColor(
                    SpreadsheetResourceId.TabAreaSplitterForeground);

                requestedProps &= ~AppearancePropFlags.ForeColor;
            }

            if (false == appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor) &&
                0 != (requestedProps & AppearancePropFlags.Cursor))
            {
                // The unhide-column cursor is reused for the tab area splitter.
                appearance.Cursor = SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.UnhideColumn);

                requestedProps &= ~AppearancePropFlags.Cursor;
            }
        }

        /// <summary>
        /// Stores the value as given, including Color.Empty, which getters then report as
        /// Color.Empty.
        /// </summary>
        private void SetColor(SpreadsheetResourceId spreadsheetResourceId, Color value, bool color2 = false)
        {
            // color2 writes to the gradient-end table. Only the Color2 properties pass true.
            var currentColors = color2 ? this.CurrentColors2 : this.CurrentColors;
            // The dictionary is updated before the version bump, so listeners reacting to the
            // version change read the new colour.
            currentColors[spreadsheetResourceId] = value;

            // Increment the resource version
            this.resourceProvider.ResourceVersion++;

            // The property notification is raised after the provider's version event, so both
            // kinds of listener see the stored value.
            NotifyPropChange(spreadsheetResourceId);
        }

        #endregion Methods

        #region CellSelectionFillColor

        /// <summary>
        /// Gets or sets the fill color for the selected region of cells in the grid's viewable area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionFillColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionFillColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionFill); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionFill, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionFillColor()
        {
            // Persisted only when the stored colour differs from the built-in default. A designer
            // value equal to the default is not written out.
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionFill],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionFill));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionFillColor"/> property to its default value. 
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionFillColor()
        {
            // Reset goes through the property setter, so it also bumps the resource version and
            // raises the change notification.
            this.CellSelectionFillColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionFill);
        }

        #endregion CellSelectionFillColor

        #region CellSelectionInnerBorderColor

        /// <summary>
        /// Gets or sets the inner border color for the selected region of cells in the grid's viewable area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionInnerBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionInnerBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionInnerBorder); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionInnerBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionInnerBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionInnerBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionInnerBorder));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionInnerBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionInnerBorderColor()
        {
            this.CellSelectionInnerBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionInnerBorder);
        }


        #endregion CellSelectionInnerBorderColor

        #region CellSelectionOuterBorderColor

        /// <summary>
        /// Gets or sets the outer border color for the selected region of cells in the grid's viewable area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionOuterBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionOuterBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionOuterBorder); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionOuterBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionOuterBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionOuterBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionOuterBorder));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionOuterBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionOuterBorderColor()
        {
            this.CellSelectionOuterBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionOuterBorder);
        }

        #endregion CellSelectionOuterBorderColor

        #region CellSelectionDragBorderColor

        /// <summary>
        /// Gets or sets the drag border color for the selected regions of cells in the grid's viewable area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionDragBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionDragBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionDragBorder); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionDragBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionDragBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionDragBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionDragBorder));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionDragBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionDragBorderColor()
        {
            this.CellSelectionDragBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionDragBorder);
        }

        #endregion CellSelectionDragBorderColor

        #region CellSelectionDragBorderInHeaderColor

        /// <summary>
        /// Gets or sets the header drag border color for the selected regions of cells in the grid's viewable area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionDragBorderInHeaderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionDragBorderInHeaderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionDragBorderInHeader); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionDragBorderInHeader, value); }

        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionDragBorderInHeaderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionDragBorderInHeader],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionDragBorderInHeader));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionDragBorderInHeaderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionDragBorderInHeaderColor()
        {
            this.CellSelectionDragBorderInHeaderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionDragBorderInHeader);
        }

        #endregion CellSelectionDragBorderInHeaderColor

        #region CellSelectionHandleFillColor

        /// <summary>
        /// Gets or sets the fill color of the area of the fill handle.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionHandleFillColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionHandleFillColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionHandleFill); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionHandleFill, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionHandleFillColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionHandleFill],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionHandleFill));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionHandleFillColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionHandleFillColor()
        {
            this.CellSelectionHandleFillColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionHandleFill);
        }


        #endregion CellSelectionHandleFillColor

        #region CellSelectionHandleBorderColor

        /// <summary>
        /// Gets or sets the border color of the fill handle.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_CellSelectionHandleBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color CellSelectionHandleBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.CellSelectionHandleBorder); }
            set { this.SetColor(SpreadsheetResourceId.CellSelectionHandleBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeCellSelectionHandleBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.CellSelectionHandleBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionHandleBorder));
        }

        /// <summary>
        /// Resets the <see cref="CellSelectionHandleBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCellSelectionHandleBorderColor()
        {
            this.CellSelectionHandleBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.CellSelectionHandleBorder);
        }

        #endregion CellSelectionHandleBorderColor

        #region SelectAllBackgroundColor

        /// <summary>
        /// Gets or sets the background color of the SelectAll button
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SelectAllBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectAllBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SelectAllBackground); }
            set { this.SetColor(SpreadsheetResourceId.SelectAllBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSelectAllBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SelectAllBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllBackground));
        }

        /// <summary>
        /// Resets the <see cref="SelectAllBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectAllBackgroundColor()
        {
            this.SelectAllBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllBackground);
        }

        #endregion SelectAllBackgroundColor

        #region SelectAllTriangleFillColor


        /// <summary>
        /// Gets or sets the color of the triangle
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SelectAllTriangleFillColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectAllTriangleFillColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SelectAllTriangleFill); }
            set { this.SetColor(SpreadsheetResourceId.SelectAllTriangleFill, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSelectAllTriangleFillColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SelectAllTriangleFill],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleFill));
        }

        /// <summary>
        /// Resets the <see cref="SelectAllTriangleFillColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectAllTriangleFillColor()
        {
            this.SelectAllTriangleFillColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleFill);
        }

        #endregion SelectAllTriangleFillColor

        #region SelectAllTriangleHotTrackFillColor


        /// <summary>
        /// Gets or sets the hot track color of the triangle
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SelectAllTriangleHotTrackFillColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectAllTriangleHotTrackFillColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SelectAllTriangleHotTrackFill); }
            set { this.SetColor(SpreadsheetResourceId.SelectAllTriangleHotTrackFill, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSelectAllTriangleHotTrackFillColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SelectAllTriangleHotTrackFill],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleHotTrackFill));
        }

        /// <summary>
        /// Resets the <see cref="SelectAllTriangleHotTrackFillColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectAllTriangleHotTrackFillColor()
        {
            this.SelectAllTriangleHotTrackFillColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleHotTrackFill);
        }

        #endregion SelectAllTriangleHotTrackFillColor

        #region SelectAllTriangleSelectedFillColor

        /// <summary>
        /// Gets or sets the color of the triangle when we have a single selection which encompasses all rows and columns
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SelectAllTriangleSelectedFillColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectAllTriangleSelectedFillColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SelectAllTriangleSelectedFill); }
            set { this.SetColor(SpreadsheetResourceId.SelectAllTriangleSelectedFill, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSelectAllTriangleSelectedFillColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SelectAllTriangleSelectedFill],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleSelectedFill));
        }

        /// <summary>
        /// Resets the <see cref="SelectAllTriangleSelectedFillColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectAllTriangleSelectedFillColor()
        {
            this.SelectAllTriangleSelectedFillColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectAllTriangleSelectedFill);
        }

        #endregion SelectAllTriangleSelectedFillColor

        #region RowHeaderBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected row header (which does not have a selection in any cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderBackground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderBackground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderBackgroundColor()
        {
            this.RowHeaderBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderBackground);
        }

        #endregion RowHeaderBackgroundColor

        #region RowHeaderSelectedBackgroundColor

        /// <summary>
        /// Gets or sets the background color of a row header being dragged to select individual rows.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderSelectedBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderSelectedBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderSelectedBackground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderSelectedBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderSelectedBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderSelectedBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedBackground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderSelectedBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderSelectedBackgroundColor()
        {
            this.RowHeaderSelectedBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedBackground);
        }

        #endregion RowHeaderSelectedBackground

        #region RowHeaderWithSelectedCellsBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected row header (which has a selection in a cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderWithSelectedCellsBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderWithSelectedCellsBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderWithSelectedCellsBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderWithSelectedCellsBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderWithSelectedCellsBackgroundColor()
        {
            this.RowHeaderWithSelectedCellsBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBackground);
        }

        #endregion RowHeaderWithSelectedCellsBackgroundColor

        #region RowHeaderHotTrackBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected row header (which has a selection in a cells in that row
        /// when the row is being hot-tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderHotTrackBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderHotTrackBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderHotTrackBackground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderHotTrackBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderHotTrackBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderHotTrackBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackBackground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderHotTrackBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderHotTrackBackgroundColor()
        {
            this.RowHeaderHotTrackBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackBackground);
        }

        #endregion RowHeaderHotTrackBackgroundColor

        #region RowHeaderForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected row header (which does not have a selection in any cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderForeground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderForeground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderForegroundColor()
        {
            this.RowHeaderForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderForeground);
        }

        #endregion RowHeaderForegroundColor

        #region RowHeaderSelectedForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a row header being dragged to select individual rows.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderSelectedForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderSelectedForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderSelectedForeground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderSelectedForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderSelectedForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderSelectedForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedForeground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderSelectedForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderSelectedForegroundColor()
        {
            this.RowHeaderSelectedForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedForeground);
        }

        #endregion RowHeaderSelectedForegroundColor

        #region RowHeaderWithSelectedCellsForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected row header (which has a selection in a cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderWithSelectedCellsForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderWithSelectedCellsForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderWithSelectedCellsForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderWithSelectedCellsForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderWithSelectedCellsForegroundColor()
        {
            this.RowHeaderWithSelectedCellsForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsForeground);
        }

        #endregion RowHeaderWithSelectedCellsForegroundColor

        #region RowHeaderHotTrackForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected row header (which has a selection in a cells in that row
        /// when the row is being hot-tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderHotTrackForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderHotTrackForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderHotTrackForeground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderHotTrackForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderHotTrackForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderHotTrackForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackForeground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderHotTrackForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderHotTrackForegroundColor()
        {
            this.RowHeaderHotTrackForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackForeground);
        }

        #endregion RowHeaderHotTrackForegroundColor

        #region RowHeaderBorderColor

        /// <summary>
        /// Gets or sets the border color of an unselected row header (which does not have a selection in any cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderBorder); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderBorderColor()
        {
            this.RowHeaderBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderBorder);
        }

        /// <summary>
        /// Gets or sets the border color of an unselected row header (which does not have a selection in any cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderBorderColor2")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderBorderColor2
        {
            // The gradient-end colour shares the RowHeaderBorder id. The color2 flag selects the
            // second dictionary.
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderBorder, true); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderBorder, value, true); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderBorderColor2()
        {
            // Indexes CurrentColors2 directly. This is valid because RowHeaderBorder passes
            // HasTwoColors and so was seeded by the constructor.
            return !SpreadsheetUtilities.IsSameColor(CurrentColors2[SpreadsheetResourceId.RowHeaderBorder],
                DefaultColors.GetDefaultColor2(SpreadsheetResourceId.RowHeaderBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderBorderColor2"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderBorderColor2()
        {
            // Resets to the second built-in default, not the first.
            this.RowHeaderBorderColor2 = DefaultColors.GetDefaultColor2(SpreadsheetResourceId.RowHeaderBorder);
        }

        #endregion RowHeaderBorderColor

        #region RowHeaderSelectedBorderColor
        /// <summary>
        /// Gets or sets the border color of a row header being dragged to select individual rows.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderSelectedBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderSelectedBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderSelectedBorder); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderSelectedBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderSelectedBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderSelectedBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderSelectedBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderSelectedBorderColor()
        {
            this.RowHeaderSelectedBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderSelectedBorder);
        }
        #endregion RowHeaderSelectedBorderColor

        #region RowHeaderWithSelectedCellsBorderColor
        /// <summary>
        /// Gets or sets the border color of an unselected row header (which has a selection in a cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderWithSelectedCellsBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderWithSelectedCellsBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderWithSelectedCellsBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderWithSelectedCellsBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderWithSelectedCellsBorderColor()
        {
            this.RowHeaderWithSelectedCellsBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder);
        }

        /// <summary>
        /// Gets or sets the border color of an unselected row header (which has a selection in a cells in that row).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderWithSelectedCellsBorderColor2")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderWithSelectedCellsBorderColor2
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder, true); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder, value, true); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderWithSelectedCellsBorderColor2()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors2[SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder],
                DefaultColors.GetDefaultColor2(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderWithSelectedCellsBorderColor2"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderWithSelectedCellsBorderColor2()
        {
            this.RowHeaderWithSelectedCellsBorderColor2 = DefaultColors.GetDefaultColor2(SpreadsheetResourceId.RowHeaderWithSelectedCellsBorder);
        }

        #endregion RowHeaderWithSelectedCellsBorderColor

        #region RowHeaderHotTrackBorderColor
        /// <summary>
        /// Gets or sets the border color of an unselected row header (which has a selection in a cells in that row when the row is hot tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderHotTrackBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderHotTrackBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderHotTrackBorder); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderHotTrackBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderHotTrackBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderHotTrackBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackBorder));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderHotTrackBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderHotTrackBorderColor()
        {
            this.RowHeaderHotTrackBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackBorder);
        }

        #endregion RowHeaderHotTrackBorderColor

        #region RowHeaderHotTrackSelectedForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected row header (which has a selection in a cells in that row
        /// when the row is being hot-tracked while it is dragged).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_RowHeaderHotTrackSelectedForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color RowHeaderHotTrackSelectedForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground); }
            set { this.SetColor(SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeRowHeaderHotTrackSelectedForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground));
        }

        /// <summary>
        /// Resets the <see cref="RowHeaderHotTrackSelectedForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetRowHeaderHotTrackSelectedForegroundColor()
        {
            this.RowHeaderHotTrackSelectedForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.RowHeaderHotTrackSelectedForeground);
        }


        #endregion RowHeaderHotTrackSelectedForegroundColor

        #region ColumnHeaderBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected column header (which does not have a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderBackground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderBackground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderBackgroundColor()
        {
            this.ColumnHeaderBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderBackground);
        }

        #endregion ColumnHeaderBackgroundColor

        #region ColumnHeaderSelectedBackgroundColor


        /// <summary>
        /// Gets or sets the background color of a column header being dragged to select individual columns.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderSelectedBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderSelectedBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderSelectedBackground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderSelectedBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderSelectedBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderSelectedBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedBackground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderSelectedBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderSelectedBackgroundColor()
        {
            this.ColumnHeaderSelectedBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedBackground);
        }


        #endregion ColumnHeaderSelectedBackground

        #region ColumnHeaderWithSelectedCellsBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected column header (which does have a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderWithSelectedCellsBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderWithSelectedCellsBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderWithSelectedCellsBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderWithSelectedCellsBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderWithSelectedCellsBackgroundColor()
        {
            this.ColumnHeaderWithSelectedCellsBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBackground);
        }

        #endregion ColumnHeaderWithSelectedCellsBackgroundColor

        #region ColumnHeaderHotTrackBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an unselected column header (which does not have a selection in any cells in that column
        /// when the column is being hot-tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderHotTrackBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderHotTrackBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderHotTrackBackground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderHotTrackBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderHotTrackBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderHotTrackBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackBackground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderHotTrackBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderHotTrackBackgroundColor()
        {
            this.ColumnHeaderHotTrackBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackBackground);
        }

        #endregion ColumnHeaderHotTrackBackgroundColor

        #region ColumnHeaderForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected column header (which does not have a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderForeground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderForeground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderForegroundColor()
        {
            this.ColumnHeaderForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderForeground);
        }

        #endregion ColumnHeaderForegroundColor

        #region ColumnHeaderSelectedForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a column header being dragged to select individual columns.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderSelectedForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderSelectedForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderSelectedForeground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderSelectedForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderSelectedForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderSelectedForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedForeground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderSelectedForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderSelectedForegroundColor()
        {
            this.ColumnHeaderSelectedForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedForeground);
        }

        #endregion ColumnHeaderSelectedForegroundColor

        #region ColumnHeaderWithSelectedCellsForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected column header (which has a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderWithSelectedCellsForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderWithSelectedCellsForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderWithSelectedCellsForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderWithSelectedCellsForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderWithSelectedCellsForegroundColor()
        {
            this.ColumnHeaderWithSelectedCellsForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsForeground);
        }

        #endregion ColumnHeaderWithSelectedCellsForegroundColor

        #region ColumnHeaderHotTrackForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an unselected column header (which does not have a selection in any cells in that column
        /// when the column is being hot-tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderHotTrackForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderHotTrackForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderHotTrackForeground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderHotTrackForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderHotTrackForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderHotTrackForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackForeground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderHotTrackForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderHotTrackForegroundColor()
        {
            this.ColumnHeaderHotTrackForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackForeground);
        }

        #endregion ColumnHeaderHotTrackForegroundColor

        #region ColumnHeaderHotTrackSelectedForegroundColor
        /// <summary>
        /// Gets or sets the foreground color of an unselected column header (which does not have a selection in any cells in that column
        /// when the column is being hot-tracked, which is from dragging a cell selection over the column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderHotTrackSelectedForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderHotTrackSelectedForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderHotTrackSelectedForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderHotTrackSelectedForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderHotTrackSelectedForegroundColor()
        {
            this.ColumnHeaderHotTrackSelectedForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackSelectedForeground);
        }

        #endregion ColumnHeaderHotTrackSelectedForegroundColor

        #region ColumnHeaderBorderColor

        /// <summary>
        /// Gets or sets the border color of an unselected column header (which does not have a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderBorder); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderBorderColor()
        {
            this.ColumnHeaderBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderBorder);
        }

        /// <summary>
        /// Gets or sets the border color of an unselected column header (which does not have a selection in any cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderBorderColor2")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderBorderColor2
        {
            // The column header gradient end. CreateBrush draws it vertically, using the 90-degree
            // direction.
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderBorder, true); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderBorder, value, true); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderBorderColor2()
        {
            // Valid only because ColumnHeaderBorder is one of the ids seeded into CurrentColors2.
            return !SpreadsheetUtilities.IsSameColor(CurrentColors2[SpreadsheetResourceId.ColumnHeaderBorder],
                DefaultColors.GetDefaultColor2(SpreadsheetResourceId.ColumnHeaderBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderBorderColor2"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderBorderColor2()
        {
            this.ColumnHeaderBorderColor2 = DefaultColors.GetDefaultColor2(SpreadsheetResourceId.ColumnHeaderBorder);
        }

        #endregion ColumnHeaderBorderColor

        #region ColumnHeaderSelectedBorderColor
        /// <summary>
        /// Gets or sets the border color of a column header being dragged to select individual columns.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderSelectedBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderSelectedBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderSelectedBorder); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderSelectedBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderSelectedBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderSelectedBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderSelectedBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderSelectedBorderColor()
        {
            this.ColumnHeaderSelectedBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderSelectedBorder);
        }
        #endregion ColumnHeaderSelectedBorderColor

        #region ColumnHeaderWithSelectedCellsBorderColor
        /// <summary>
        /// Gets or sets the border color of an unselected column header (which has a selection in a cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderWithSelectedCellsBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderWithSelectedCellsBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderWithSelectedCellsBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderWithSelectedCellsBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderWithSelectedCellsBorderColor()
        {
            this.ColumnHeaderWithSelectedCellsBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder);
        }

        /// <summary>
        /// Gets or sets the border color of an unselected column header (which has a selection in a cells in that column).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderWithSelectedCellsBorderColor2")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderWithSelectedCellsBorderColor2
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder, true); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder, value, true); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderWithSelectedCellsBorderColor2()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors2[SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder],
                DefaultColors.GetDefaultColor2(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderWithSelectedCellsBorderColor2"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderWithSelectedCellsBorderColor2()
        {
            this.ColumnHeaderWithSelectedCellsBorderColor2 = DefaultColors.GetDefaultColor2(SpreadsheetResourceId.ColumnHeaderWithSelectedCellsBorder);
        }

        #endregion ColumnHeaderWithSelectedCellsBorderColor

        #region ColumnHeaderHotTrackBorderColor
        /// <summary>
        /// Gets or sets the border color of an unselected column header (which has a selection in a cells in that column when the column is hot tracked).
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ColumnHeaderHotTrackBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ColumnHeaderHotTrackBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ColumnHeaderHotTrackBorder); }
            set { this.SetColor(SpreadsheetResourceId.ColumnHeaderHotTrackBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeColumnHeaderHotTrackBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ColumnHeaderHotTrackBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackBorder));
        }

        /// <summary>
        /// Resets the <see cref="ColumnHeaderHotTrackBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetColumnHeaderHotTrackBorderColor()
        {
            this.ColumnHeaderHotTrackBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ColumnHeaderHotTrackBorder);
        }

        #endregion ColumnHeaderHotTrackBorderColor

        #region MultiSelectActiveCellBorderColor
        /// <summary>
        /// Gets or sets the border color of the active cell when a selection is present. This border will not appear until the user clicks in a selected range.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_MultiSelectActiveCellBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color MultiSelectActiveCellBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.MultiSelectActiveCellBorder); }
            set { this.SetColor(SpreadsheetResourceId.MultiSelectActiveCellBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeMultiSelectActiveCellBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.MultiSelectActiveCellBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.MultiSelectActiveCellBorder));
        }

        /// <summary>
        /// Resets the <see cref="MultiSelectActiveCellBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMultiSelectActiveCellBorderColor()
        {
            this.MultiSelectActiveCellBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.MultiSelectActiveCellBorder);
        }

        #endregion MultiSelectActiveCellBorderColor

        #region AutomaticGridlineColor

        /// <summary>
        /// Gets or sets the default gridline color in the workbook.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_AutomaticGridlineColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color AutomaticGridlineColor
        {
            get { return this.GetColor(SpreadsheetResourceId.AutomaticGridline); }
            set { this.SetColor(SpreadsheetResourceId.AutomaticGridline, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeAutomaticGridlineColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.AutomaticGridline],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.AutomaticGridline));
        }

        /// <summary>
        /// Resets the <see cref="AutomaticGridlineColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAutomaticGridlineColor()
        {
            this.AutomaticGridlineColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.AutomaticGridline);
        }

        #endregion AutomaticGridlineColor

        #region ResizeColumnLineColor

        /// <summary>
        /// Gets or sets the color of the vertical resize dragging line when resizing a column.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ResizeColumnLineColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ResizeColumnLineColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ResizeColumnLine); }
            set { this.SetColor(SpreadsheetResourceId.ResizeColumnLine, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeResizeColumnLineColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ResizeColumnLine],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ResizeColumnLine));
        }

        /// <summary>
        /// Resets the <see cref="ResizeColumnLineColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetResizeColumnLineColor()
        {
            this.ResizeColumnLineColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ResizeColumnLine);
        }

        #endregion ResizeColumnLineColor

        #region ResizeRowLineColor

        /// <summary>
        /// Gets or sets the color of the horizontal resize dragging line when resizing a row.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_ResizeRowLineColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ResizeRowLineColor
        {
            get { return this.GetColor(SpreadsheetResourceId.ResizeRowLine); }
            set { this.SetColor(SpreadsheetResourceId.ResizeRowLine, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeResizeRowLineColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.ResizeRowLine],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.ResizeRowLine));
        }

        /// <summary>
        /// Resets the <see cref="ResizeRowLineColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetResizeRowLineColor()
        {
            this.ResizeRowLineColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.ResizeRowLine);
        }

        #endregion ResizeRowLineColor

        #region TabItemActiveForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab item that does not have a selection and is not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemActiveForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemActiveForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemActiveForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemActiveForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemActiveForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemActiveForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemActiveForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemActiveForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemActiveForegroundColor()
        {
            this.TabItemActiveForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemActiveForeground);
        }

        #endregion TabItemActiveForegroundColor

        #region TabItemActiveBackgroundColor

        /// <summary>
        /// Gets or sets the background color of a tab item that does not have a selection and is not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemActiveBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemActiveBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemActiveBackground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemActiveBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemActiveBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemActiveBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemActiveBackground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemActiveBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemActiveBackgroundColor()
        {
            this.TabItemActiveBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemActiveBackground);
        }

        #endregion TabItemActiveBackgroundColor

        #region TabItemSelectedForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a selected tab item that does not have a selection and is not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemSelectedForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemSelectedForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemSelectedForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemSelectedForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemSelectedForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemSelectedForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemSelectedForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemSelectedForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemSelectedForegroundColor()
        {
            this.TabItemSelectedForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemSelectedForeground);
        }

        #endregion TabItemSelectedForegroundColor

        #region TabItemSelectedBackgroundColor

        /// <summary>
        /// Gets or sets the background color of a tab item that does not have a selection and is selected
        /// but not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemSelectedBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemSelectedBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemSelectedBackground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemSelectedBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemSelectedBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemSelectedBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemSelectedBackground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemSelectedBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemSelectedBackgroundColor()
        {
            this.TabItemSelectedBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemSelectedBackground);
        }

        #endregion TabItemSelectedBackgroundColor

        #region TabItemHotTrackForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab item that does not have a selection and is being hot-tracked
        /// but not selected.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemHotTrackForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemHotTrackForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemHotTrackForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemHotTrackForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemHotTrackForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemHotTrackForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemHotTrackForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemHotTrackForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemHotTrackForegroundColor()
        {
            this.TabItemHotTrackForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemHotTrackForeground);
        }

        #endregion TabItemHotTrackForegroundColor

        #region TabItemHotTrackBackgroundColor
        /// <summary>
        /// Gets or sets the background color of a tab item that does not have a selection and is being hot-tracked
        /// but not selected.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemHotTrackBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemHotTrackBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemHotTrackBackground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemHotTrackBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemHotTrackBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemHotTrackBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemHotTrackBackground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemHotTrackBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemHotTrackBackgroundColor()
        {
            this.TabItemHotTrackBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemHotTrackBackground);
        }

        #endregion TabItemHotTrackBackgroundColor

        #region TabItemBackgroundColor

        /// <summary>
        /// Gets or sets the background color of a tab item that does not have a selection and is not selected
        /// nor being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemBackground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemBackground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemBackgroundColor()
        {
            this.TabItemBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemBackground);
        }

        #endregion TabItemBackgroundColor

        #region TabItemForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab item that does not have a selection and is not selected
        /// nor being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabItemForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabItemForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabItemForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabItemForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabItemForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabItemForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabItemForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabItemForegroundColor()
        {
            this.TabItemForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabItemForeground);
        }

        #endregion TabItemForegroundColor

        #region SelectedTabHighlightColor

        /// <summary>
        /// Gets or sets the color used to indicate a selected tab when the tab has focus.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SelectedTabHighlightColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectedTabHighlightColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SelectedTabHighlight); }
            set { this.SetColor(SpreadsheetResourceId.SelectedTabHighlight, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSelectedTabHighlightColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SelectedTabHighlight],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectedTabHighlight));
        }

        /// <summary>
        /// Resets the <see cref="SelectedTabHighlightColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSelectedTabHighlightColor()
        {
            this.SelectedTabHighlightColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SelectedTabHighlight);
        }

        #endregion SelectedTabHighlightColor

        #region TabAreaBackgroundColor

        /// <summary>
        /// Gets or sets the background color of the tab area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabAreaBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabAreaBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabAreaBackground); }
            set { this.SetColor(SpreadsheetResourceId.TabAreaBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabAreaBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabAreaBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaBackground));
        }

        /// <summary>
        /// Resets the <see cref="TabAreaBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabAreaBackgroundColor()
        {
            this.TabAreaBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaBackground);
        }

        #endregion TabAreaBackgroundColor

        #region TabAreaBorderColor

        /// <summary>
        /// Gets or sets the border color of the tab area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabAreaBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabAreaBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabAreaBorder); }
            set { this.SetColor(SpreadsheetResourceId.TabAreaBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabAreaBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabAreaBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaBorder));
        }

        /// <summary>
        /// Resets the <see cref="TabAreaBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabAreaBorderColor()
        {
            this.TabAreaBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaBorder);
        }

        #endregion TabAreaBorderColor

        #region AddSheetButtonForegroundColor


        /// <summary>
        /// Gets or sets the foreground color of the add sheet button that is enabled and not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_AddSheetButtonForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color AddSheetButtonForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.AddSheetButtonForeground); }
            set { this.SetColor(SpreadsheetResourceId.AddSheetButtonForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeAddSheetButtonForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.AddSheetButtonForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonForeground));
        }

        /// <summary>
        /// Resets the <see cref="AddSheetButtonForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAddSheetButtonForegroundColor()
        {
            this.AddSheetButtonForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonForeground);
        }

        #endregion AddSheetButtonForegroundColor

        #region AddSheetButtonDisabledForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an add sheet button that is disabled.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_AddSheetButtonDisabledForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color AddSheetButtonDisabledForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.AddSheetButtonDisabledForeground); }
            set { this.SetColor(SpreadsheetResourceId.AddSheetButtonDisabledForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeAddSheetButtonDisabledForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.AddSheetButtonDisabledForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonDisabledForeground));
        }

        /// <summary>
        /// Resets the <see cref="AddSheetButtonDisabledForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAddSheetButtonDisabledForegroundColor()
        {
            this.AddSheetButtonDisabledForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonDisabledForeground);
        }

        #endregion AddSheetButtonDisabledForegroundColor

        #region AddSheetButtonHotTrackForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an add sheet button that is enabled and being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_AddSheetButtonHotTrackForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color AddSheetButtonHotTrackForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.AddSheetButtonHotTrackForeground); }
            set { this.SetColor(SpreadsheetResourceId.AddSheetButtonHotTrackForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeAddSheetButtonHotTrackForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.AddSheetButtonHotTrackForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonHotTrackForeground));
        }

        /// <summary>
        /// Resets the <see cref="AddSheetButtonHotTrackForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetAddSheetButtonHotTrackForegroundColor()
        {
            this.AddSheetButtonHotTrackForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.AddSheetButtonHotTrackForeground);
        }

        #endregion AddSheetButtonHotTrackForegroundColor

        #region TabScrollButtonForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab scroll button that is enabled and not being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabScrollButtonForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabScrollButtonForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabScrollButtonForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabScrollButtonForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabScrollButtonForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabScrollButtonForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabScrollButtonForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabScrollButtonForegroundColor()
        {
            this.TabScrollButtonForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonForeground);
        }

        #endregion TabScrollButtonForegroundColor

        #region TabScrollButtonDisabledForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab scroll button that is disabled.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabScrollButtonDisabledForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabScrollButtonDisabledForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabScrollButtonDisabledForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabScrollButtonDisabledForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabScrollButtonDisabledForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabScrollButtonDisabledForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonDisabledForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabScrollButtonDisabledForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabScrollButtonDisabledForegroundColor()
        {
            this.TabScrollButtonDisabledForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonDisabledForeground);
        }

        #endregion TabScrollButtonDisabledForegroundColor

        #region TabScrollButtonHotTrackForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of a tab scroll button that is enabled and being hot-tracked.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabScrollButtonHotTrackForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabScrollButtonHotTrackForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabScrollButtonHotTrackForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabScrollButtonHotTrackForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabScrollButtonHotTrackForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabScrollButtonHotTrackForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonHotTrackForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabScrollButtonHotTrackForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabScrollButtonHotTrackForegroundColor()
        {
            this.TabScrollButtonHotTrackForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabScrollButtonHotTrackForeground);
        }

        #endregion TabScrollButtonHotTrackForegroundColor

        #region TabAreaSplitterForegroundColor


        /// <summary>
        /// Gets or sets the foreground color of the horizontal splitter in the tab area.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_TabAreaSplitterForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color TabAreaSplitterForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.TabAreaSplitterForeground); }
            set { this.SetColor(SpreadsheetResourceId.TabAreaSplitterForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeTabAreaSplitterForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.TabAreaSplitterForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaSplitterForeground));
        }

        /// <summary>
        /// Resets the <see cref="TabAreaSplitterForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetTabAreaSplitterForegroundColor()
        {
            this.TabAreaSplitterForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.TabAreaSplitterForeground);
        }

        #endregion TabAreaSplitterForegroundColor

        #region SheetPaneSplitterBackgroundColor


        /// <summary>
        /// Gets or sets the background color of the split line between panes in a split sheet or the split intersection or corners of a split sheet.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SheetPaneSplitterBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SheetPaneSplitterBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SheetPaneSplitterBackground); }
            set { this.SetColor(SpreadsheetResourceId.SheetPaneSplitterBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSheetPaneSplitterBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SheetPaneSplitterBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SheetPaneSplitterBackground));
        }

        /// <summary>
        /// Resets the <see cref="SheetPaneSplitterBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSheetPaneSplitterBackgroundColor()
        {
            this.SheetPaneSplitterBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SheetPaneSplitterBackground);
        }

        #endregion SheetPaneSplitterBackgroundColor

        #region SheetPaneSplitterPreviewColor

        /// <summary>
        /// Gets or sets the dragging background line between split panes in a split sheet.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_SheetPaneSplitterPreviewColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SheetPaneSplitterPreviewColor
        {
            get { return this.GetColor(SpreadsheetResourceId.SheetPaneSplitterPreview); }
            set { this.SetColor(SpreadsheetResourceId.SheetPaneSplitterPreview, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeSheetPaneSplitterPreviewColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.SheetPaneSplitterPreview],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.SheetPaneSplitterPreview));
        }

        /// <summary>
        /// Resets the <see cref="SheetPaneSplitterPreviewColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetSheetPaneSplitterPreviewColor()
        {
            this.SheetPaneSplitterPreviewColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.SheetPaneSplitterPreview);
        }

        #endregion SheetPaneSplitterPreviewColor

        #region InputMessageBorderColor

        /// <summary>
        /// Gets or sets the border color of an input message's prompt window.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_InputMessageBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color InputMessageBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.InputMessageBorder); }
            set { this.SetColor(SpreadsheetResourceId.InputMessageBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeInputMessageBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.InputMessageBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageBorder));
        }

        /// <summary>
        /// Resets the <see cref="InputMessageBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetInputMessageBorderColor()
        {
            this.InputMessageBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageBorder);
        }

        #endregion InputMessageBorderColor

        #region InputMessageBackgroundColor

        /// <summary>
        /// Gets or sets the background color of an input message's prompt window.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_InputMessageBackgroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color InputMessageBackgroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.InputMessageBackground); }
            set { this.SetColor(SpreadsheetResourceId.InputMessageBackground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeInputMessageBackgroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.InputMessageBackground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageBackground));
        }

        /// <summary>
        /// Resets the <see cref="InputMessageBackgroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetInputMessageBackgroundColor()
        {
            this.InputMessageBackgroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageBackground);
        }

        #endregion InputMessageBackgroundColor

        #region InputMessageForegroundColor

        /// <summary>
        /// Gets or sets the foreground color of an input message's prompt window.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_InputMessageForegroundColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color InputMessageForegroundColor
        {
            get { return this.GetColor(SpreadsheetResourceId.InputMessageForeground); }
            set { this.SetColor(SpreadsheetResourceId.InputMessageForeground, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeInputMessageForegroundColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.InputMessageForeground],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageForeground));
        }

        /// <summary>
        /// Resets the <see cref="InputMessageForegroundColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetInputMessageForegroundColor()
        {
            this.InputMessageForegroundColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.InputMessageForeground);
        }

        #endregion InputMessageForegroundColor

        #region InvalidDataBorderColor
        /// <summary>
        /// Gets or sets the border color of an input sentinel drawn around invalid data.
        /// </summary>
        [LocalSR.LocalizedDescription("LD_SpreadsheetLook_P_InvalidDataBorderColor")]
        [LocalSR.LocalizedCategory("LC_Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color InvalidDataBorderColor
        {
            get { return this.GetColor(SpreadsheetResourceId.InvalidDataBorder); }
            set { this.SetColor(SpreadsheetResourceId.InvalidDataBorder, value); }
        }

        /// <summary>
        /// Indicates whether the property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeInvalidDataBorderColor()
        {
            return !SpreadsheetUtilities.IsSameColor(CurrentColors[SpreadsheetResourceId.InvalidDataBorder],
                DefaultColors.GetDefaultColor(SpreadsheetResourceId.InvalidDataBorder));
        }

        /// <summary>
        /// Resets the <see cref="InvalidDataBorderColor"/> property to its default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetInvalidDataBorderColor()
        {
            this.InvalidDataBorderColor = DefaultColors.GetDefaultColor(SpreadsheetResourceId.InvalidDataBorder);
        }

        #endregion InvalidDataBorderColor


        #region SpreadsheetResourceProvider
        /// <summary>
        /// Brush provider handed to drawing code. It delegates to the owning look and carries a
        /// version number that changes whenever a colour is set.
        /// </summary>
        private class SpreadsheetResourceProvider : PropertyChangeNotifierExtended, ISpreadsheetResourceProvider
        {
            /// <summary>
            /// Starts at zero and increases by one per SetColor call on the owning look.
            /// </summary>
            private int _version;
            private readonly SpreadsheetLook _look;

            internal SpreadsheetResourceProvider(SpreadsheetLook look)
            {
                _look = look;
            }

            /// <summary>
            /// Each read builds a new brush with an empty rectangle, which CreateBrush widens to
            /// 1x1 for gradients. The caller owns and must dispose each brush.
            /// </summary>
            object ISpreadsheetResourceProvider.this[SpreadsheetResourceId resourceId]
            {
                get { return _look.CreateBrush(new Rectangle(), resourceId); }
            }

            /// <summary>
            /// Listeners compare this version to detect colour changes, rather than tracking each
            /// property.
            /// </summary>
            public int ResourceVersion
            {
                get { return _version; }
                // SetField stores the value and raises the change notification under the
                // "ResourceVersion" name, so that string must match the property name.
                internal set { SetField(ref _version, value, "ResourceVersion"); }
            }
        }
        #endregion //SpreadsheetResourceProvider

        /// <summary>
        /// Every member of the resource id enum, read once per type. The CurrentColors capacity
        /// hint uses its length.
        /// </summary>
        internal static SpreadsheetResourceId[] spreadsheetResourceIds = (SpreadsheetResourceId[])Enum.GetValues(typeof(SpreadsheetResourceId)); 
    }
}
