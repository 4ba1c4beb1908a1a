/*
 * Keeps one HeaderInfo record for each visible row or column of a SpreadsheetScrollRegion, and
 * turns those records into a measured header extent and per-header layout; visuals and drawing are
 * left to subclasses through abstract hooks. MeasureOverride reconciles the records with
 * ActualItemPositions by item index, recycles visuals of dropped items, and initializes text, size
 * and colour through InitializeHeaderInfo. It then returns the largest zoomed size plus padding
 * and pushes it to PreferredHeaderExtent. ArrangeOverride centres each record in its slot and sets
 * an optional clip. A listener on the scroll region maps property changes to layout or render
 * invalidation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Infragistics.Collections;
using Infragistics.Controls.Primitives;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpreadsheet;
using Rect = Infragistics.Portable.Rect;
using Size = Infragistics.Portable.Size;

namespace Infragistics.Controls.Grids.Core
{
    internal abstract class SpreadsheetHeaderContentGeneratorBase<TVisual> : LayerContentGenerator<SpreadsheetScrollRegion>
        where TVisual : class
    {
        #region Members

        /// <summary>
        /// Registered on the scroll region in the constructor and kept for the generator's
        /// lifetime.
        /// </summary>
        private IPropertyChangeListener _listener;
        /// <summary>
        /// Keyed by row or column index and rebuilt on every measure; ArrangeOverride looks records
        /// up here.
        /// </summary>
        private Dictionary<int, HeaderInfo> _headers;
        /// <summary>
        /// The last extent pushed to the scroll region; it starts at 0, so the first non-zero
        /// extent is always pushed.
        /// </summary>
        private double _previousDesiredExtent;
        /// <summary>
        /// A reference header that sets a floor on the extent even when no items are visible.
        /// Setting it to null also forces the next measure to re-initialize every record.
        /// </summary>
        private HeaderInfo _measureHeaderInfo;

        #endregion // Members

        #region Constructor

        internal SpreadsheetHeaderContentGeneratorBase(SpreadsheetScrollRegion rowOrColumn, ElementLayerInfo layerInfo)
            : base(rowOrColumn, layerInfo)
        {
            _headers = new Dictionary<int, HeaderInfo>();
            _listener = new PropertyChangeListener<SpreadsheetHeaderContentGeneratorBase<TVisual>>(this, OnSubObjectPropertyChanged, false);
            SpreadsheetUtilities.AddListener(rowOrColumn, _listener, true);
        }

        #endregion // Constructor

        #region Base Overrides

        /// <summary>
        /// Width and Height hold the unzoomed text size. IsVerified is set once an arrange pass has
        /// laid the record out for its current state, and Visual is null only for the reference
        /// header.
        /// </summary>
        internal abstract class HeaderInfo
        {
            internal double Width, Height;
            internal bool IsVerified;
            internal SpreadsheetHeaderState State;
            internal TVisual Visual;

            internal abstract void RemoveClip();
            internal abstract void InitializeClip(double x, double y, double width, double height);
            internal abstract void SetOffset(double x, double y);
        }

        protected abstract HeaderInfo CreateHeaderInfo();
        protected abstract TVisual CreateVisual();
        protected abstract void InitializeHeaderInfo(SpreadsheetScrollRegion scrollRegion, HeaderInfo header, int headerIndex, string headerText);
        protected abstract void InvalidateHeaderRender();
        protected abstract void InvalidateHeaderLayout();
        protected abstract void InvalidateSpreadsheetAreaLayout();
        protected abstract void RemoveAllVisuals();
        protected abstract void RemoveVisual(TVisual visual);

        protected internal override Rect ArrangeOverride(Size finalSize)
        {
            Rect renderRect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            var scrollRegion = Control;
            var zoomLevel = scrollRegion.ZoomLevel;
            bool isRowHeader = scrollRegion is SpreadsheetRowScrollRegion;
            // Bounds are converted to unzoomed units; for example, a final width of 200 at zoom 2
            // gives right = 100.
            double nextX = 0, nextY = 0, right = finalSize.Width / zoomLevel, bottom = finalSize.Height / zoomLevel;
            var positions = scrollRegion.GetRelativeItemPositions(false, true);
            // The loop stops at Length - 1 so item i can read its end from positions[i + 1]; with
            // n boundaries, n - 1 headers are laid out.
            int positionsMax = positions.Length - 1;
            var items = scrollRegion.ActualItemPositions;
            bool isActive = scrollRegion.HasAnyVisibleSelection();
            var resourceProvider = scrollRegion.ResourceProvider;
            double availableWidth = Math.Max(right - nextX, 0);
            double availableHeight = Math.Max(bottom - nextY - 1, 0); // 1 to leave room for the grid line

            for (int i = 0; i < positionsMax; i++)
            {
                double headerPosition = positions[i];
                double headerEndPosition = positions[i + 1];
                var item = items[i];
                // Throws if measure did not build a record for this item, so a measure must
                // precede the arrange.
                HeaderInfo headerInfo = _headers[item.Index];

                // Row headers take their vertical slot from the positions and keep the full width;
                // column headers do the opposite. For example, row boundaries 20 and 40 give nextY
                // 20 and availableHeight 19.
                if (isRowHeader)
                {
                    nextY = headerPosition;
                    bottom = headerEndPosition;
                    availableHeight = Math.Max(bottom - nextY - 1, 0); // 1 to leave room for the grid line
                }
                else
                {
                    nextX = headerPosition;
                    right = headerEndPosition;
                    availableWidth = Math.Max(right - nextX, 0);
                }

                #region Initialize Header Info

                SpreadsheetHeaderState state = scrollRegion.GetHeaderState(item.Index);

                // Records already arranged are re-initialized when their state changes, which
                // refreshes state-dependent values such as the foreground. Records not yet
                // arranged just take the current state.
                if (headerInfo.IsVerified)
                {
                    if (headerInfo.State != state)
                    {
                        headerInfo.IsVerified = false;
                        headerInfo.State = state;
                        this.InitializeHeaderInfo(scrollRegion, headerInfo, item.Index, scrollRegion.GetHeaderText(item.Index));
                    }
                }
                else
                {
                    headerInfo.State = state;
                }

                #endregion // Initialize Header Info

                #region Prepare Clip

                // Text larger than its slot gets a clip centred in header-local coordinates. For
                // example, a width of 50 in a 30-wide slot gives clipWidth 30 and clip X 10,
                // showing the middle 30 units.
                if (headerInfo.Width > availableWidth || headerInfo.Height > availableHeight)
                {
                    double clipWidth = Math.Min(availableWidth, headerInfo.Width);
                    double clipHeight = Math.Min(availableHeight, headerInfo.Height);

                    headerInfo.InitializeClip(
                        headerInfo.Width / 2 - clipWidth / 2,
                        headerInfo.Height / 2 - clipHeight / 2,
                        clipWidth,
                        clipHeight);
                }
                else
                {
                    headerInfo.RemoveClip();
                }
                #endregion // Prepare Clip

                #region Preapre Rect

                // The text box is centred in the slot. For example, nextX 100, availableWidth 30
                // and width 50 give offset 90; with clip X 10, the visible part spans 100 to 130.
                headerInfo.SetOffset(
                    nextX + availableWidth / 2 - headerInfo.Width / 2,
                    nextY + availableHeight / 2 - headerInfo.Height / 2);
                #endregion

                headerInfo.IsVerified = true;
            }

            // The full final size is returned whatever the headers need.
            return renderRect;
        }

        protected internal override Size MeasureOverride(Size availableSize)
        {
            var scrollRegion = Control;
            Size panelDesiredSize = new Size();
            bool isRowHeader = scrollRegion is SpreadsheetRowScrollRegion;
            double zoomLevel = scrollRegion.ZoomLevel;

            //Reset
            if (scrollRegion == null || scrollRegion.ActualItemPositions.Count == 0)
            {
                // With no visible items, every visual and record is discarded.
                RemoveAllVisuals();
                _headers.Clear();
            }
            else
            {
                // Migrate any current header info to a dictionary that will be used to determine if there are any headers that should be removed.
                var previousHeaders = new Dictionary<int, HeaderInfo>(_headers);
                _headers.Clear();
                HeaderInfo headerInfo;

                // The first pass keeps records for indexes that are still visible; whatever
                // remains in previousHeaders was scrolled out.
                foreach (var item in scrollRegion.ActualItemPositions)
                {
                    if (previousHeaders.TryGetValue(item.Index, out headerInfo))
                    {
                        _headers.Add(item.Index, headerInfo);
                        previousHeaders.Remove(item.Index);
                    }
                }

                // Visuals of dropped records are kept for reuse instead of being destroyed.
                var availableVisuals = previousHeaders.Values.Select(h => h.Visual).ToList();
                previousHeaders.Clear();

                HeaderInfo header;
                // Visuals are taken from the end of the list so RemoveAt does not shift the other
                // elements.
                int visualCount = availableVisuals.Count - 1;

                foreach (var item in scrollRegion.ActualItemPositions)
                {
                    // Entered for indexes without a record (header is then null through the out
                    // parameter), and for every index when the reference header was reset.
                    if (!_headers.TryGetValue(item.Index, out header) || _measureHeaderInfo == null)
                    {
                        if (header == null)
                        {
                            // A new record reuses a recycled visual when one is left, and only
                            // otherwise asks the subclass for a new one.
                            _headers[item.Index] = header = CreateHeaderInfo();

                            if (visualCount >= 0)
                            {
                                header.Visual = availableVisuals[visualCount];
                                availableVisuals.RemoveAt(visualCount--);
                            }
                            else
                            {
                                header.Visual = this.CreateVisual();
                            }
                        }

                        int itemIndex = item.Index;
                        header.IsVerified = false;
                        this.InitializeHeaderInfo(scrollRegion, header, itemIndex, scrollRegion.GetHeaderText(itemIndex));
                    }

                    // This measure happens regardless of whether the header was re-initialized.
                    if (isRowHeader)
                    {
                        // Extent takes the largest zoomed size; for example, width 40 at zoom 1.25
                        // contributes 50.
                        double width = header.Width * zoomLevel;
                        if (width > panelDesiredSize.Width)
                            panelDesiredSize.Width = width;
                    }
                    else if (!isRowHeader)
                    {
                        double height = header.Height * zoomLevel;
                        if (height > panelDesiredSize.Height)
                            panelDesiredSize.Height = height;
                    }
                }

                // Remove any remaining visuals
                for (int i = 0, c = availableVisuals.Count; i < c; i++)
                {
                    // Visuals not claimed by new records are handed back to the subclass for
                    // removal.
                    this.RemoveVisual(availableVisuals[i]);
                }
            }

            if (_measureHeaderInfo == null)
            {
                // This is a fallback code that we should keep so that if we don't have any rendered visual
                // we'll use a this measure item as reference for calculating the row or column header length.
                _measureHeaderInfo = this.CreateHeaderInfo();
                // The header text for index 100 serves as the reference sample; the header's size
                // sets a minimum extent.
                this.InitializeHeaderInfo(scrollRegion, _measureHeaderInfo, 100, scrollRegion.GetHeaderText(100));
            }

            if (isRowHeader)
            {
                double width = _measureHeaderInfo.Width * zoomLevel;
                if (width > panelDesiredSize.Width)
                    panelDesiredSize.Width = width;
            }
            else if (!isRowHeader)
            {
                double height = _measureHeaderInfo.Height * zoomLevel;
                if (height > panelDesiredSize.Height)
                    panelDesiredSize.Height = height;
            }

            if (isRowHeader)
            {
                // The padding is expressed in device-independent units; it is 3 at 96 DPI and 2 at
                // 144 DPI.
                panelDesiredSize.Width += 3.0 * (96.0 / scrollRegion.DpiX);
            }
            else
            {
                panelDesiredSize.Height += 3.0 * (96.0 / scrollRegion.DpiY);
            }


            // Add the 'cell' margins to the header size.
            if (isRowHeader)
            {
                // Together with the padding above, this totals 4 units at 96 DPI.
                panelDesiredSize.Width += 96.0 / scrollRegion.DpiX;
            }
            else
            {
                panelDesiredSize.Height += 96.0 / scrollRegion.DpiY;
            }

            double desiredExtent = isRowHeader ? panelDesiredSize.Width : panelDesiredSize.Height;
            // The extent is pushed only when it changes, so an unchanged measure does not trigger
            // more spreadsheet layout.
            if (desiredExtent != _previousDesiredExtent)
            {
                _previousDesiredExtent = desiredExtent;

                if (scrollRegion != null)
                    scrollRegion.PreferredHeaderExtent = desiredExtent;

                this.InvalidateSpreadsheetAreaLayout();
            }

            return panelDesiredSize;
        }

        /// <summary>
        /// A live view of the records, read by subclasses to position their visuals; the order
        /// follows the dictionary.
        /// </summary>
        protected IEnumerable<HeaderInfo> Headers
        {
            get { return _headers.Values; }
        }

        /// <summary>
        /// Any state not listed falls to the default branch and uses the Normal colour keys.
        /// </summary>
        protected static SpreadsheetResourceId GetForegroundId(bool isRowHeader, SpreadsheetHeaderState state)
        {
            SpreadsheetResourceId foregroundId;

            switch (state)
            {
                default:
                case SpreadsheetHeaderState.Normal:
                    foregroundId = isRowHeader ? SpreadsheetResourceId.RowHeaderForeground : SpreadsheetResourceId.ColumnHeaderForeground;
                    break;

                case SpreadsheetHeaderState.IsSelected:
                    foregroundId = isRowHeader ? SpreadsheetResourceId.RowHeaderSelectedForeground : SpreadsheetResourceId.ColumnHeaderSelectedForeground;
                    break;

                case SpreadsheetHeaderState.HasCellsWithSelection:
                    foregroundId = isRowHeader ? SpreadsheetResourceId.RowHeaderWithinSelectionForeground : SpreadsheetResourceId.ColumnHeaderWithinSelectionForeground;
                    break;

                case SpreadsheetHeaderState.IsHotTracked:
                    foregroundId = isRowHeader ? SpreadsheetResourceId.RowHeaderActiveForeground : SpreadsheetResourceId.ColumnHeaderActiveForeground;
                    break;

                case SpreadsheetHeaderState.IsHotTrackedSelected:
                    foregroundId = isRowHeader ? SpreadsheetResourceId.RowHeaderActiveSelectedForeground : SpreadsheetResourceId.ColumnHeaderActiveSelectedForeground;
                    break;
            }

            return foregroundId;
        }

        private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
        {
            bool invalidatesLayout = false;
            bool invalidatesRender = false;

            // A collection change on ActualItemPositions affects layout. Changes in any other list
            // of ranges only need a redraw.
            if (extraInfo is NotifyCollectionChangedEventArgs)
            {
                if (sender == Control.ActualItemPositions)
                {
                    invalidatesRender = invalidatesLayout = true;
                }
                else if (sender is IList<Range<int>>)
                {
                    invalidatesRender = true;
                }
            }
            else
            {
                if (sender is SpreadsheetScrollRegion)
                {
                    switch (property)
                    {
                        case "ZoomLevel":

                            invalidatesRender = invalidatesLayout = true;
                            this.InvalidateSpreadsheetAreaLayout();

                            // The reference header is dropped only when the render cache reports
                            // that zooming changes measured sizes.
                            if (Control.SheetPaneOwner.RenderCache.ShouldRemeasureAfterZoomLevelChanged)
                            {
                                _measureHeaderInfo = null;
                            }

                            break;

                        case "HeaderFont":
                        case "GetHeaderText":
                        case "ResourceProvider":

                            // Text, font or resource changes alter header sizes, so the reference
                            // is reset, which also re-initializes every record on the next
                            // measure.
                            _measureHeaderInfo = null;
                            invalidatesRender = invalidatesLayout = true;
                            break;

                        case "ActualItemPositions":

                            invalidatesRender = invalidatesLayout = true;
                            break;
                        case "HotTrackedIndex":
                        case "SelectionMode":
                            // These changes alter colours only, not sizes, so only a redraw is
                            // requested.
                            invalidatesRender = true;
                            break;
                    }
                }
                else if (sender is ISpreadsheetResourceProvider && property == "ResourceVersion")
                {
                    _measureHeaderInfo = null;
                    invalidatesRender = invalidatesLayout = true;
                }
            }

            // Layout is invalidated before render when both apply.
            if (invalidatesLayout)
            {
                this.InvalidateHeaderLayout();
            }

            if (invalidatesRender)
            {
                this.InvalidateHeaderRender();
            }
        }

        private static void OnSubObjectPropertyChanged(SpreadsheetHeaderContentGeneratorBase<TVisual> panel, object sender, string property, object extraInfo)
        {
            panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
        }

        #endregion // Base Overrides
    }
}
