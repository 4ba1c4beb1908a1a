/*
 * Binds a core SpreadsheetScrollRegion to a layer container element in the same way the pane
 * element does. The region's external object becomes the primary context, and a
 * SpreadsheetScrollRegionLayerContainer built from the region handles input.
 */
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Interactions;
using Infragistics.Controls.Primitives;
using Infragistics.Portable;
using Infragistics.Portable.Primitives;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	internal class SpreadsheetScrollRegionUIElement : SpreadsheetLayerContainerUIElement<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion>
	{
		internal SpreadsheetScrollRegionUIElement(SpreadsheetAreaUIElement parent, Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion scrollRegion)
			: base(parent, scrollRegion)
		{
			// Uses the scroll region's external wrapper as the element's context, so context
			// lookups see that wrapper object.
			this.PrimaryContext = ((Infragistics.Portable.Runtime.IWidgetInternalObject)scrollRegion).ExternalObject;
		}

		internal override SpreadsheetLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion> CreateContainerHelper()
		{
			return new SpreadsheetScrollRegionLayerContainer(View, this);
		}
	}
}
