/*
 * Draws spreadsheet cell content, borders, grid lines, ellipses and fills onto a GDI+ Graphics
 * surface. Each drawing method turns its double coordinates into a Rectangle, gets a brush and,
 * when needed, a pen, draws, and then disposes whatever was not taken from the render cache.
 * Single-colour brushes, pattern fill brushes and any pens made from them are cached in the shared
 * render cache. Two-colour brushes are built for the exact rectangle being drawn and disposed
 * after each call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win.UltraWinSpreadsheet;

namespace Infragistics.Controls.Grids.Core
{
    /// <summary>
    /// An implementation of the ISpreadsheetGraphics that renders with GDI+ for the WinForms spreadsheet (UltraWinSpreadsheet)
    /// </summary>
    internal class WinFormsSpreadsheetGraphics : ISpreadsheetGraphics
    {
        /// <summary>
        /// Surface all drawing goes to; it is stored as given and this class never disposes it.
        /// </summary>
        private readonly Graphics _g;
        /// <summary>
        /// Shared cache of brushes and pens, and the route to the control's SpreadsheetLook for
        /// colours and brush creation.
        /// </summary>
        private readonly Infragistics.Win.UltraWinSpreadsheet.WfSpreadsheetRenderCache _renderCache;

        internal WinFormsSpreadsheetGraphics( Graphics g, WfSpreadsheetRenderCache renderCache )
        {
            _g = g; 
            _renderCache = renderCache;
        }

        #region Implementation of ISpreadsheetGraphics

        public void DrawEllipse( double penWidth, SpreadsheetResourceId id, double dpi, double x, double y, double width, double height )
        {
            // The integer rectangle is used only to build the brush; the ellipse itself is drawn
            // with the float coordinates.
            Rectangle renderRectangle = new Rectangle( x.ToSpreadsheetInt(), y.ToSpreadsheetInt(), width.ToSpreadsheetInt(), height.ToSpreadsheetInt() );

            bool isBrushCached;
            Brush brush = this.GetBrush( id, renderRectangle, out isBrushCached );
            // The brush's cached state is passed as canCache, so a pen is cached only when its
            // brush is cached, and both are disposed together otherwise.
            Pen pen = this.GetPen( (float)penWidth, brush, dpi, isBrushCached );

            // The previous smoothing mode is restored after drawing, so anti-aliasing does not
            // carry over to later drawing on the same Graphics.
            SmoothingMode priorMode = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
            _g.DrawEllipse( pen, (float)x, (float)y, (float)width, (float)height );
            _g.SmoothingMode = priorMode;

            if (!isBrushCached)
            {
                brush.Dispose();
                pen.Dispose();
            }
        }

        public void DrawLine( CellBorderPen pen, SpreadsheetResourceId id, double dpi, double x1, double y1, double x2, double y2 )
        {
            // The brush area is the box spanned by the endpoints, so a horizontal line from (0,5)
            // to (100,5) gives width 100 and height 0.
            Rectangle renderRectangle = Rectangle.FromLTRB( x1.ToSpreadsheetInt(), y1.ToSpreadsheetInt(), x2.ToSpreadsheetInt(), y2.ToSpreadsheetInt() );

            bool isBrushCached;
            Brush brush = this.GetBrush( id, renderRectangle, out isBrushCached );
            Pen renderPen = this.GetPen( pen, brush, dpi, isBrushCached );
            _g.DrawLine( renderPen, (float)x1, (float)y1, (float)x2, (float)y2 );

            if (!isBrushCached)
            {
                brush.Dispose();
                renderPen.Dispose();
            }
        }

        public void DrawLine( CellBorderPen pen, Color color, double dpi, double x1, double y1, double x2, double y2 )
        {
            // Colour brushes always come from the cache, so the pen can always be cached and
            // nothing is disposed here.
            SolidBrush brush = _renderCache.GetBrush( color );

            Pen renderPen = this.GetPen( pen, brush, dpi, canCache: true );
            _g.DrawLine( renderPen, (float)x1, (float)y1, (float)x2, (float)y2 );
        }

        public void DrawLine( double penWidth, System.Drawing.Color color, double dpi, double x1, double y1, double x2, double y2 )
        {
            SolidBrush brush = _renderCache.GetBrush( color );

            Pen renderPen = this.GetPen( (float)penWidth, brush, dpi, canCache: true );
            _g.DrawLine( renderPen, (float)x1, (float)y1, (float)x2, (float)y2 );
        }

        public void DrawLine( SpreadsheetGridLinePen gridLinePen, double dpi, double x1, double y1, double x2, double y2 )
        {
            // With no explicit colour, the line falls back to the resolved automatic gridline
            // colour.
            var color = gridLinePen.Color ?? _renderCache.Control.SpreadsheetLook.GetResolvedColor( SpreadsheetResourceId.AutomaticGridline, false );
            // A line with an explicit colour gets the Automatic border pen, and one without gets
            // Custom_1px.
            var pen = gridLinePen.Color.HasValue ? CellBorderPen.Automatic : CellBorderPen.Custom_1px;

            this.DrawLine( pen, color, dpi, x1, y1, x2, y2 );
        }

        public void DrawRectangle( CellBorderPen pen, SpreadsheetResourceId id, double dpi, double x, double y, double width, double height )
        {
            Rectangle renderRectangle = new Rectangle( x.ToSpreadsheetInt(), y.ToSpreadsheetInt(), width.ToSpreadsheetInt(), height.ToSpreadsheetInt() );

            bool isBrushCached;
            Brush brush = this.GetBrush( id, renderRectangle, out isBrushCached );
            Pen renderPen = this.GetPen( pen, brush, dpi, isBrushCached );
            _g.DrawRectangle( renderPen, (float)x, (float)y, (float)width, (float)height );

            if (!isBrushCached)
            {
                brush.Dispose();
                renderPen.Dispose();
            }
        }

        /// <summary>
        /// Fills the rectangle determined by the specified parameters
        /// </summary>
        /// <param name="fill">The <see cref="CellFill"/>resource to use</param>
        /// <param name="x">The x-coordinate, in pixels.</param>
        /// <param name="y">The y-coordinate, in pixels.</param>
        /// <param name="width">The width of the rectangle, in pixels.</param>
        /// <param name="height">The height of the rectangle, in pixels.</param>
        public void FillRectangle( CellFill fill, double x, double y, double width, double height )
        {
            var rect = new Rectangle( x.ToSpreadsheetInt(), y.ToSpreadsheetInt(), width.ToSpreadsheetInt(), height.ToSpreadsheetInt() );
            // Only CellFillPattern brushes are cached, keyed by the fill object. Other fills get a
            // new brush for this rectangle, which is disposed after the fill.
            bool isRect = fill is CellFillPattern;
            Brush brush = !isRect
                ? SpreadsheetUtilities.CreateBrush( fill, rect ) 
                : ( _renderCache.GetCachedResource<Brush>( cacheResults: true, cacheKeyObject: fill ) ?? _renderCache.CacheResource<Brush>( cacheResults: true, resource: SpreadsheetUtilities.CreateBrush( fill, rect ), cacheKeyObject: fill ) );

            // When CreateBrush returns null, nothing is drawn.
            if (brush != null)
            {
                _g.FillRectangle( brush, rect );

                if (!isRect)
                {
                    brush.Dispose();
                }
            }
        }

        public void FillRectangle( SpreadsheetResourceId id, double x, double y, double width, double height )
        {
            Rectangle renderRectangle = new Rectangle( x.ToSpreadsheetInt(), y.ToSpreadsheetInt(), width.ToSpreadsheetInt(), height.ToSpreadsheetInt() );

            bool isBrushCached;
            Brush brush = this.GetBrush( id, renderRectangle, out isBrushCached );
            _g.FillRectangle( brush, renderRectangle );

            if (!isBrushCached)
            {
                brush.Dispose();
            }
        }

        public void FillRectangle( SpreadsheetResourceId id, double x, double y, double width, double height, double innerClipX, double innerClipY, double innerClipWidth, double innerClipHeight )
        {
            Rectangle renderRectangle = new Rectangle( x.ToSpreadsheetInt(), y.ToSpreadsheetInt(), width.ToSpreadsheetInt(), height.ToSpreadsheetInt() );
            Rectangle clipRect = new Rectangle( innerClipX.ToSpreadsheetInt(), innerClipY.ToSpreadsheetInt(), innerClipWidth.ToSpreadsheetInt(), innerClipHeight.ToSpreadsheetInt() );
            // The clip is first reduced to its overlap with the fill area. If there is no overlap,
            // the result is empty and the whole rectangle is filled.
            clipRect.Intersect( renderRectangle );

            bool isBrushCached;
            Brush brush = this.GetBrush( id, renderRectangle, out isBrushCached );
            if (clipRect.IsEmpty)
            {
                _g.FillRectangle( brush, renderRectangle );
            }
            else
            {
                // Fill entire rectangle, excluding the clipping rect
                var path = new System.Drawing.Drawing2D.GraphicsPath();
                path.AddRectangle( renderRectangle );
                path.AddRectangle( clipRect );

                _g.FillPath( brush, path );
            }

            if (!isBrushCached)
            {
                brush.Dispose();
            }
        }
        #endregion //Implementation of ISpreadsheetGraphics

        #region Private methods

        private Brush GetBrush( SpreadsheetResourceId id, Rectangle rect, out bool isCached )
        {
            // Only brushes for ids where HasTwoColors is false are cached, keyed by id alone, since
            // a single-colour brush does not depend on the rectangle. Other
            // ids get a fresh brush for this rectangle, which the caller must dispose.
            isCached = !SpreadsheetLook.HasTwoColors( id );

            if (!isCached)
            {
                // A two-colour brush depends on the rectangle, so it is never shared between
                // calls.
                return _renderCache.Control.SpreadsheetLook.CreateBrush( rect, id );
            }

            // On a cache miss, the brush is created with the current rectangle and stored. Later
            // calls with the same id reuse it, whatever their rectangle.
            return _renderCache.GetCachedResource<Brush>( cacheResults: true, cacheKeyObject: id ) ?? _renderCache.CacheResource<Brush>( cacheResults: true, resource: _renderCache.Control.SpreadsheetLook.CreateBrush( rect, id ), cacheKeyObject: id );
        }

        private Pen GetPen( CellBorderPen pen, Brush brush, double dpi, bool canCache )
        {
            if (canCache)
            {
                // The key pairs the border style with the brush instance, so each cached brush
                // gets its own pen for each style.
                var key = Tuple.Create( pen, brush );
                return _renderCache.GetCachedResource<Pen>( cacheResults: true, cacheKeyObject: key ) ?? _renderCache.CacheResource<Pen>( cacheResults: true, resource: SpreadsheetUtilities.CreateBorderPen( pen, brush, dpi ), cacheKeyObject: key );
            }
            else
            {
                // This uncached pen is owned by the caller, which disposes it along with the
                // uncached brush.
                return SpreadsheetUtilities.CreateBorderPen( pen, brush, dpi );
            }
        }

        private Pen GetPen( float penWidth, Brush brush, double dpi, bool canCache )
        {
            if (canCache)
            {
                var key = Tuple.Create( penWidth, brush );
                // The key pairs the float width with the brush, so the same brush drawn at widths
                // 1 and 2 gets two cached pens.
                return _renderCache.GetCachedResource<Pen>( cacheResults: true, cacheKeyObject: key ) ?? _renderCache.CacheResource<Pen>( cacheResults: true, resource: new Pen( brush, penWidth ), cacheKeyObject: key );
            }
            else
            {
                return new Pen( brush, penWidth );
            }
        }
        #endregion //Private methods

        public double GetFarPixelAdjustment( Infragistics.PixelConverter dpi )
        {
            // Returns half of the logical-to-device pixel factor. For example, a factor of 1.5
            // gives 0.75.
            return dpi.LogicalToDevicePixelFactor / 2.0;
        }
    }
}
