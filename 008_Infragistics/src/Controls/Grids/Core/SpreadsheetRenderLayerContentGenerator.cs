/*
 * Base for spreadsheet render layers hosted in WinForms. Its renderer wraps each paint pass's
 * Graphics in an ISpreadsheetGraphics that uses the render cache each subclass supplies.
 */
using Infragistics.Controls.Primitives;
using Infragistics.Win.UltraWinSpreadsheet;
using Infragistics.Win;

namespace Infragistics.Controls.Grids.Core
{
    internal abstract class SpreadsheetRenderLayerContentGenerator<TControl> : RenderLayerContentGenerator<TControl, ISpreadsheetGraphics>
        where TControl : class
    {
        #region Constructor

        protected SpreadsheetRenderLayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
            : base(control, layerInfo)
        {

        }

        #endregion // Constructor

        #region Base Overrides

        protected internal class SpreadsheetRenderer : RenderLayerContentGenerator<TControl, ISpreadsheetGraphics>.Renderer
        {
            protected SpreadsheetRenderer(RenderLayerContentGenerator<TControl, ISpreadsheetGraphics> owner)
                : base(owner)
            {
            }

            protected override ISpreadsheetGraphics CreateGraphics(ref UIElementDrawParams drawParams)
            {
                var cache = ((SpreadsheetRenderLayerContentGenerator<TControl>)Owner).RenderCache;
                // The short-term cache is registered with the draw params, so it is disposed along
                // with the paint pass's other resources.
                drawParams.draw.AddDisposableResource(cache.GetShortTermDisposableCache());
                return new WinFormsSpreadsheetGraphics(drawParams.Graphics, (WfSpreadsheetRenderCache)cache);
            }
        }

        /// <summary>
        /// Must return a WfSpreadsheetRenderCache; CreateGraphics casts to it.
        /// </summary>
        protected abstract SpreadsheetRenderCache RenderCache { get; }

        #endregion // Base Overrides
    }
}
