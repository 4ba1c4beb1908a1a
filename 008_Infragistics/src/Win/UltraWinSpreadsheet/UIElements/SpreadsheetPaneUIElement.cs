/*
 * Binds a core SpreadsheetPane to a layer container element: the pane's external object becomes
 * the element's primary context, and a SpreadsheetPaneLayerContainer built from the pane handles
 * its input.
 */
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using Infragistics.Portable;
using Infragistics.Portable.Primitives;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	internal class SpreadsheetPaneUIElement : SpreadsheetLayerContainerUIElement<Infragistics.Controls.Grids.Core.SpreadsheetPane>
	{
		internal SpreadsheetPaneUIElement(SpreadsheetAreaUIElement parent, Infragistics.Controls.Grids.Core.SpreadsheetPane pane)
			: base(parent, pane)
		{
			// Exposes the pane's external wrapper, not the internal pane, as the element's
			// context.
			this.PrimaryContext = ((Infragistics.Portable.Runtime.IWidgetInternalObject)pane).ExternalObject;
		}

		internal override SpreadsheetLayerContainer<Infragistics.Controls.Grids.Core.SpreadsheetPane> CreateContainerHelper()
		{
			return new SpreadsheetPaneLayerContainer(View, this);
		}
	}
}
