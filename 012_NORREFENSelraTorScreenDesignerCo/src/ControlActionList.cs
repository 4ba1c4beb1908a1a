/*
 * Builds a designer action list for a control's component, fetching the action UI service and a
 * property grid through the component's site and starting with no items.
 */
using System.ComponentModel.Design;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        private readonly ControlDesigner                  designer;
        private readonly DesignerActionUIService          _designerActionSvc;
        private readonly PropertyGridEx                   property_tabs;
        private readonly DesignerActionItemCollection     items;


        public ControlActionList( ControlDesigner designer ) : base( designer.Component )
        {
            this.designer      = designer;
            // With no site, or a service of another type, the as-cast leaves these fields null.
            _designerActionSvc = GetService( typeof( DesignerActionUIService ) ) as DesignerActionUIService;
            property_tabs      = GetService( typeof( PropertyGridEx ) )          as PropertyGridEx;
            items              = new DesignerActionItemCollection();
        }
    }
}
