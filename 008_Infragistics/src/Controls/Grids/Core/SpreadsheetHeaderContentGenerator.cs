/*
 * Draws the row or column header text of a spreadsheet scroll region as WinForms UIElements, on
 * top of the generic header generator base. MeasureOverride creates one
 * HeaderTextContainerUIElement and attaches it to Panel. Base measure then creates or recycles
 * WinFormHeaderInfo records, and one HeaderTextUIElement for each visible item, all children of
 * that container. ArrangeOverride runs the base layout, which stores each header's unzoomed offset
 * and clip, then sizes the container so PositionChildElements can scale those values by zoom. A
 * measure must run before ArrangeOverride, CreateVisual, RemoveVisual or RemoveAllVisuals, which
 * use the container without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Controls.Primitives;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpreadsheet;
using Rect = Infragistics.Portable.Rect;
using Size = Infragistics.Portable.Size;

namespace Infragistics.Controls.Grids.Core
{
    internal class SpreadsheetHeaderContentGenerator : SpreadsheetHeaderContentGeneratorBase<SpreadsheetHeaderContentGenerator.HeaderTextUIElement>
    {
        #region Members

        /// <summary>
        /// Created once on the first measure and reused; OnUnloaded only detaches it from Panel, so
        /// a later measure re-attaches the same instance along with its children.
        /// </summary>
        private HeaderTextContainerUIElement _visualContainer;

        #endregion // Members

        #region Constructor

        public SpreadsheetHeaderContentGenerator(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
            : base(rowOrColumn, layerInfo)
        {

        }

        #endregion // Constructor

        #region Base Overrides

        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            // The base pass must run first: it stores the Offset and ClipRect values that child
            // positioning and Region read.
            var result = base.ArrangeOverride(finalSize);

            // HeaderTextUIElements are positioned w/ a parent
            _visualContainer.Rect = new Rectangle(
                Panel.Rect.X,
                Panel.Rect.Y,
                SpreadsheetUtilities.ToSpreadsheetInt(finalSize.Width),
                SpreadsheetUtilities.ToSpreadsheetInt(finalSize.Height));

            // Runs after the container rect is set so the text elements are positioned from the
            // offsets and sizes just computed.
            _visualContainer.VerifyChildElements();
            return result;
        }

        protected override HeaderInfo CreateHeaderInfo()
        {
            // The record keeps the scroll region so its text element can reach the render cache,
            // font and zoom level while drawing.
            return new WinFormHeaderInfo(this.Control);
        }

        protected override HeaderTextUIElement CreateVisual()
        {
            var visual = new HeaderTextUIElement(_visualContainer);
            // Added right away, but PositionChildElements later clears the list and re-adds every
            // visual from Headers.
            _visualContainer.ChildElements.Add(visual);
            return visual;
        }

        protected override void InitializeHeaderInfo(SpreadsheetScrollRegion rowOrColumn, HeaderInfo header, int headerIndex, string headerText)
        {
            // The cast relies on every record having come from this class's CreateHeaderInfo.
            var winHeaderInfo = (WinFormHeaderInfo)header;
            var cache = (WfSpreadsheetRenderCache)rowOrColumn.SheetPaneOwner.RenderCache;
            winHeaderInfo.Index = headerIndex;
            winHeaderInfo.Text = headerText;

            // Visual is null for the base class's reference header, which is measured but never
            // shown.
            if (winHeaderInfo.Visual != null)
            {
                winHeaderInfo.Visual.Header = winHeaderInfo;
            }

            // Row or column, combined with the state, picks the colour key; for example a selected
            // row header resolves RowHeaderSelectedForeground.
            SpreadsheetResourceId foregroundId
                = GetForegroundId(rowOrColumn is SpreadsheetRowScrollRegion, winHeaderInfo.State);

            winHeaderInfo.Foreground = cache.Control.SpreadsheetLook.GetResolvedColor(foregroundId);

            // The base class treats this size as unzoomed and multiplies it by ZoomLevel when
            // measuring and positioning.
            System.Drawing.Size textSize = cache.GetHeaderTextSize(rowOrColumn, headerText);
            header.Height = textSize.Height;
            header.Width = textSize.Width;
        }
        protected override void InvalidateHeaderLayout()
        {
            // Text size changes affect both the desired extent and the header positions, so both
            // passes are invalidated.
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        protected override void InvalidateHeaderRender()
        {
            // Property changes can arrive before the first measure has created the container.
            if (_visualContainer != null)
            {
                _visualContainer.Invalidate();
            }
        }

        protected override void InvalidateSpreadsheetAreaLayout()
        {
            // No-op
        }

        protected internal override Size MeasureOverride(Size availableSize)
        {
            if (_visualContainer == null)
            {
                // Parented to Panel; it is shared by every header text element this generator
                // creates.
                _visualContainer = new HeaderTextContainerUIElement(this, Panel);
            }

            // The Contains check prevents adding the container twice and re-attaches it after
            // OnUnloaded removed it.
            if (!this.Panel.ChildElements.Contains(_visualContainer))
                this.Panel.ChildElements.Add(_visualContainer);

            // Base measure may call CreateVisual, RemoveVisual or RemoveAllVisuals, so the
            // container must already exist here.
            return base.MeasureOverride(availableSize);
        }

        protected override void OnUnloaded()
        {
            if (_visualContainer != null)
            {
                // Only detaches the container; the header records and their elements stay inside
                // it.
                this.Panel.ChildElements.Remove(_visualContainer);
            }

            // _visualContainer must be retained as it's used by children instance Region property.
        }

        protected override void RemoveAllVisuals()
        {
            // Base measure clears the header records right after this call.
            _visualContainer.ChildElements.Clear();
        }

        protected override void RemoveVisual(HeaderTextUIElement visual)
        {
            _visualContainer.ChildElements.Remove(visual);
        }

        #endregion // Base Overrides

        #region WinFormHeaderInfo

        /// <summary>
        /// Per-header record. ClipRect and Offset are in unzoomed units, and ClipRect is relative
        /// to the header's own top-left; both are scaled by zoom only when positioned or clipped.
        /// </summary>
        internal class WinFormHeaderInfo : HeaderInfo
        {
            internal readonly SpreadsheetScrollRegion ScrollRegion;
            internal string Text;
            internal int Index;
            internal RectangleF ClipRect;
            internal Color Foreground;
            internal PointF Offset;

            internal WinFormHeaderInfo(SpreadsheetScrollRegion scrollRegion)
            {
                this.ScrollRegion = scrollRegion;
            }

            internal override void RemoveClip()
            {
                // An empty rect means no clipping: ClipSelf and Region both test IsEmpty.
                ClipRect = Rectangle.Empty;
            }

            internal override void InitializeClip(double x, double y, double width, double height)
            {
                ClipRect = new RectangleF(
                    (float)x,
                    (float)y,
                    (float)width,
                    (float)height);
            }

            internal override void SetOffset(double x, double y)
            {
                Offset = new PointF(
                    (float)x,
                    (float)y);
            }
        }

        #endregion // WinFormHeaderInfo

        #region HeaderTextContainerUIElement

        internal class HeaderTextContainerUIElement : UIElement
        {
            private readonly SpreadsheetHeaderContentGenerator _generator;

            internal HeaderTextContainerUIElement(SpreadsheetHeaderContentGenerator generator, UIElement parent)
                : base(parent)
            {
                _generator = generator;
            }

            /// <summary>
            /// Clips children to the container bounds, so header text cannot paint outside the
            /// header area.
            /// </summary>
            protected override bool ClipSelf
            {
                get { return true; }
            }

            protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
            {
                unchecked
                {
                    // Clearing the flag marks BackColorAlpha as resolved, so the transparent value
                    // set here is kept.
                    requestedProps &= (AppearancePropFlags)~(long)AppearancePropFlags.BackColorAlpha;
                    appearance.BackColorAlpha = Alpha.Transparent;
                }
            }

            protected override void PositionChildElements()
            {
                // Rebuilt from Headers on every pass, so visuals whose records were dropped fall
                // out of the tree.
                this.ChildElements.Clear();

                var zoomLevel = this._generator.Control.ZoomLevel;
                var rectLocation = this.Rect.Location;

                foreach (WinFormHeaderInfo winHeaderInfo in this._generator.Headers)
                {
                    // X is rounded up before conversion, and Y is scaled without rounding. Width
                    // and height round up so text is not cut off: width 30.2 at zoom 1.5 gives
                    // 45.3, which becomes 46.
                    winHeaderInfo.Visual.Rect = new Rectangle(
                        rectLocation.X + SpreadsheetUtilities.ToSpreadsheetInt(Math.Ceiling(winHeaderInfo.Offset.X * zoomLevel)),
                        rectLocation.Y + SpreadsheetUtilities.ToSpreadsheetInt(winHeaderInfo.Offset.Y * zoomLevel),
                        (int)Math.Ceiling(winHeaderInfo.Width * zoomLevel),
                        (int)Math.Ceiling(winHeaderInfo.Height * zoomLevel));

                    this.ChildElements.Add(winHeaderInfo.Visual);
                }
            }
        }

        #endregion // HeaderTextContainerUIElement

        #region HeaderTextUIElement

        internal class HeaderTextUIElement : UIElement
        {
            internal int Index;
            internal WinFormHeaderInfo Header;

            internal HeaderTextUIElement(HeaderTextContainerUIElement parent)
                : base(parent)
            {
            }

            protected override bool ClipSelf
            {
                // Clipping applies only when the arrange pass gave the header a smaller box than
                // its text.
                get { return this.Header != null && !this.Header.ClipRect.IsEmpty; }
            }

            protected override void DrawForeground(ref UIElementDrawParams drawParams)
            {
                if (Header != null)
                {
                    // The pane's render cache supplies the zoom-scaled font and a brush for the
                    // resolved foreground colour.
                    var cache = (WfSpreadsheetRenderCache)Header.ScrollRegion.SheetPaneOwner.RenderCache;
                    Rectangle rect = this.Rect;

                    // Text stays on one unclipped line at near alignment. The element rect already
                    // equals the centred text box, and any cropping is left to Region.
                    StringFormat stringFormat = drawParams.draw.GetCachedStringFormat(StringFormatFlags.NoClip
                        | StringFormatFlags.NoWrap | StringFormatFlags.DisplayFormatControl,
                            StringAlignment.Near,
                            StringAlignment.Near,
                            StringTrimming.None,
                            System.Drawing.Text.HotkeyPrefix.None);

                    var flags = DrawUtility.GetGdiDrawStringFlags(this) | GdiDrawStringFlags.TranslateTabCharToCorrectWidth;

                    DrawStringParameters drawStringParams = new DrawStringParameters(
                        drawParams.Graphics,
                        this.Header.Text,
                        cache.GetScaledHeaderFont(Header.ScrollRegion), //Font
                        cache.GetBrush(this.Header.Foreground), // Brush
                        new RectangleF(rect.X, rect.Y, rect.Width, rect.Height),
                        stringFormat,
                        flags,
                        (TextOrientationInfo)null);
                    DrawUtility.DrawString(ref drawStringParams);
                }
            }

            protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
            {
                if (Header != null)
                {
                    // The colour comes from the state-dependent resource resolved in
                    // InitializeHeaderInfo; clearing the flag keeps it from being overridden.
                    appearance.ForeColor = this.Header.Foreground;
                    unchecked
                    {
                        requestedProps &= (AppearancePropFlags)~(long)AppearancePropFlags.ForeColor;
                    }
                }

                // Align center
                appearance.TextHAlign = HAlign.Center;
                unchecked
                {
                    requestedProps &= (AppearancePropFlags)~(long)AppearancePropFlags.TextHAlign;
                }

                // Align center
                appearance.TextVAlign = VAlign.Middle;
                unchecked
                {
                    requestedProps &= (AppearancePropFlags)~(long)AppearancePropFlags.TextVAlign;
                }

                // The base class fills whichever appearance properties are still requested.
                base.InitAppearance(ref appearance, ref requestedProps);
            }

            public override System.Drawing.Region Region
            {
                get
                {
                    if (Header != null && !Header.ClipRect.IsEmpty)
                    {
                        // ClipRect is unzoomed and header-local, so it is scaled and shifted by
                        // the element position. For example, with the element at X 100, clip X 5,
                        // width 20 and zoom 2, the region spans X 110 to 150.
                        float zoomLevel = (float)this.Header.ScrollRegion.ZoomLevel;

                        RectangleF clipRect = Header.ClipRect;
                        RectangleF newRect;
                        var myRect = this.Rect;

                        newRect = new RectangleF(
                            myRect.X + clipRect.X * zoomLevel,
                            this.Rect.Y + clipRect.Y * zoomLevel,
                            clipRect.Width * zoomLevel,
                            clipRect.Height * zoomLevel);

                        return new System.Drawing.Region(newRect);
                    }

                    // Without a clip the element uses the default region.
                    return base.Region;
                }
            }
        }

        #endregion // HeaderTextUIElement
    }
}
