using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;

using System;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Interface which is defined by all AXControl..Controls.
    /// </summary>
    public interface IControlInterface
    {
        /// <summary>
        /// Event is fired when a control value has changed.
        /// <para>
        /// The connection value e.g. RichTextBox1.Value has changed
        /// the connection value must be set to the other depending controls.
        /// Implicit, if the connection value contains a counter at the end e.g.
        /// ...LValue1, ...LValue2 then the new value is set to the item
        /// with the same counter e.g. the value from FitBox1{...LValue1}
        /// is set to FitBox2{...LValue2}.
        /// </para>
        /// </summary>
        event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>
        /// Gets a string connection to another design and test helper.
        /// In design and test mode the connection has to establish by this
        /// helper in a <see cref="DragDrop.DragDropItem"/>.
        /// <para>
        /// For more information see <see cref="T:DragDrop.DragDropItem"/>.
        /// Afterwards this wizard has to call <see cref="SetConnectionParameters"/>.
        /// </para>
        /// </summary>
        /// <value>The name of the drag drop wizard class.</value>
        /// <seealso cref="NORREFEN.SelraTor.ScreenDesigner.DragDrop.DragDropItem"/>
        string DragDropWizard { get; }


        /// <summary>
        /// Sets the design/test mode.
        /// <para>
        /// If its the design mode a generated <see cref="DragDrop.ConnectionProperty"/>
        /// is bound to this control and a properties field is added to the control.
        /// </para>
        /// <para>
        /// This parameters are add in the sub/user/control-design. So the default structure
        /// of the control is not changed.
        /// </para>
        /// </summary>
        /// <param name="isTestMode">if set to <c>true</c> control is in test mode and not in design mode.</param>
        void SetDesignAndTestMode(bool isTestMode);


        /// <summary>
        /// Sets the value, which is defined by the connection value.
        /// <para>
        /// E.g. a FitBox has a RValue (ReportValue)... when this value is changed, then
        /// all following programming elements are called/executed. After this execution
        /// a return value must be written back to a GUI element e.g. DecimalField.
        /// This method must set the value to the GUI element.
        /// </para>
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelraTor.Data.SelraTorEventArgs"/> instance containing the event data.</param>
        void SetValue(object sender, SelraTorEventArgs e);


        /// <summary>
        /// Resets the control. All values are set to null.
        /// </summary>
        void Reset();

        // The following signatures are used to get a custom
        // property "Connection" in the Property Control...
        // see also "PropertyHook.cs" for version 1.0.0.0 and
        // "NORREFENDesignerControlDesigner.cs" for version 2.0.0.0.
        // Those "property hooks" are created only for the controls
        // in which the additional parameters are defined.
        // => override ConnectionProperties in all additional parameter controls.

        /// <summary>
        /// IMPORTANT: The following signatures are used to get a custom
        /// property "Connection" in the Property Control...
        /// see also "PropertyHook.cs" for version 1.0.0.0 and
        /// "NORREFENDesignerControlDesigner.cs" for version 2.0.0.0.
        /// 
        /// Those "property hooks" are created only for the controls
        /// in which the additional parameters are defined.
        /// => override ConnectionProperties in all additional parameter controls.
        /// <para>
        /// A collection of ConnectionProperty, which defines methods and their
        /// input and output parameters.
        /// </para>
        /// </summary>
        /// <value>The connection properties.</value>
        ConnectionPropertyCollection ConnectionProperties { get; set; }


        /// <summary>
        /// Returns a collection of ConnectionProperty or null if it is not supported (e.g. controls without custom parameters)
        /// <para>
        /// A collection of <see cref="ConnectionProperty"/>, which defines methods and their
        /// input and output parameters.
        /// </para>
        /// </summary>
        ConnectionPropertyCollection GetConnectionProperties();


        /// <summary>
        /// Clears the connections, cancels all events and stops the timer.
        /// </summary>
        void ClearConnections();


        /// <summary>
        /// Sets the connection parameters.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="dragDropItem">The dragDrop sets up the connection e.g. to set a WEventValue an NORREFENButton and to set an RValue a NORREFENLabel helper.</param>
        /// <exception cref="System.Exception">The specifed connection was not found: " + propertyName);</exception>
        void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem);

    }
}
