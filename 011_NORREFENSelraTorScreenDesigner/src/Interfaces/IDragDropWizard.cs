using NORREFEN.SelraTor.ScreenDesigner.DragDrop;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Interface for a passiv arrived screen event.
    /// <para>
    /// A passiv arrived screen event is an event which changes it's behavior
    /// or/and its protocol details (e.g. ...UpdateRValue) on its drag drop action.
    /// </para>
    /// <para>
    /// Think of a SipCall element as an example. On its first drag drop action,
    /// a destination SelraTor database must be selected or created... on the second
    /// drag drop action its possible to select which action should be processed.
    /// For the first drag drop action the SipMsg must be asigned to a new name,
    /// e.g. OnOutboundCallReceived, on the second action we also selected that
    /// the camera app should start, so a SipCallCameraBehavior (a wizard) is used
    /// and should configure that camera app.
    /// </para>
    /// All depending controls are located in the assembly ...DragDropControls.
    /// 
    /// <seealso cref="NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionProperty"/>
    /// </summary>
    public interface IDragDropWizard
    {
        /// <summary>
        /// Initializes the wizard with the drag drop item and the control.
        /// </summary>
        /// <param name="dragDropItem">The <see cref="DragDropItem"/> which sets up the connection.</param>
        /// <param name="control">The AXControl..Control e.g. <see cref="NORREFEN.SelraTor.ScreenDesigner.Controls.NORREFENButton"/></param>
        void Initialize(DragDropItem dragDropItem, IControlInterface control);
    }
}
