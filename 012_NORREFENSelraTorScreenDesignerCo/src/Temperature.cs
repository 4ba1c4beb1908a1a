/*
 * Shows a temperature as a number and a thermometer on a fixed 180 by 130 pixel control, with up
 * and down arrows for choosing a setpoint. SetValue takes values from data connections, or in test
 * mode reads a number as a percentage of the range, and clamps them to Minimum..Maximum. Three
 * cached bitmaps (arrows, value with thermometer, bracketed background) are rebuilt in OnPaint
 * only when their flag is set. An arrow press starts a repeating Step thread. Releasing it starts
 * ResetArrows, then Spinner, which sends the setpoint through ControlValueChanged and starts
 * Engine to show the engine value again. Background threads write the shared fields directly and
 * repaint only through InvalidateControls.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using Convert = System.Convert;
    using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
    #region used Assemblies

    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
    using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// Temperature class
    /// </summary>
    [ToolboxBitmap(typeof(Temperature), "Temperature.ico")]
    [Category("General")]
    [Serializable]
    [Designer(typeof(ControlDesigner))]
    public class Temperature : BaseSkinControl, IControlInterface
    {
        #region Construction and Destruction

        /// <summary>
        /// Temperature class
        /// </summary>
        public Temperature()
        {
            // Name, fixed size, font and colours come from the skin settings, so a new control
            // looks right before any property is set.
            Initialize();
        }

        #endregion

        #region Skin

        /// <summary>
        /// Raises the SkinChangeFinished event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // A skin change can alter every colour and image, so all three cached layers are
            // marked for rebuilding before the base class finishes the change and repaints.
            this.m_IsRefresh = true;
            this.m_IsInvalidateArrows = true;
            this.m_IsInvalidate = true;

            base.OnSkinChangeFinished(sender, e);
        }

        #endregion

        #region Design and Test Mode

        /// <summary>
        /// Sets the design and test mode.
        /// </summary>
        /// <param name="isTestMode">if set to <c>true</c> the control is in test mode; otherwise the control is in design
        /// mode.</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Only the flag is stored here. It changes how SetValue reads incoming numbers and
            // stops CurrentValueChanged from sending anything while the control is in test mode.
            if (this.m_IsTestMode != isTestMode)
            {
                this.m_IsTestMode = isTestMode;
            }
        }

        #endregion

        #region Control Specific Events

        /// <summary>
        /// Occurs when control value changed.
        /// </summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>
        /// Sets the control's value.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NORREFEN.SelraTor.Data.SelraTorEventArgs" /> instance containing the event data.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Events without a usable value are dropped before m_IsSettingValue is raised, so the
            // flag is never left set by this early return.
            if (!this.HasValue(e))
            {
                return;
            }

            // While this flag is set, CurrentValueChanged sends nothing, so a value applied from a
            // connection is not echoed back out through ControlValueChanged. It is cleared again
            // at the end of the method.
            this.m_IsSettingValue = true;

            if (this.m_IsTestMode)
            {
                #region Test Mode

                // In test mode a numeric input is a percentage of the range and not a temperature.
                // With Minimum 0 and Maximum 50, an input of 40 gives 50 * 40 / 100 + 0 = 20. An
                // input of 150 gives 75, which is clamped to 50. Booleans and other types are
                // ignored in test mode.
                if (e.Value is double || e.Value is long || e.Value is int || e.Value is short || e.Value is byte)
                {
                    var testValue = (this.mMaximum - this.mMinimum) * Convert.ToDouble(e.Value, CultureInfo.InvariantCulture) / 100d + this.mMinimum;

                    // Comparing with the stored value avoids a rebuild and repaint when the same
                    // value arrives again. Clamping is applied only after a change has been seen.
                    if (this.m_Value != testValue)
                    {
                        this.m_Value = testValue;

                        if (this.m_Value > this.mMaximum)
                        {
                            this.m_Value = this.mMaximum;
                        }
                        else if (this.m_Value < this.mMinimum)
                        {
                            this.m_Value = this.mMinimum;
                        }

                        this.m_IsInvalidate = true;
                        this.Invalidate();
                    }

                    // mCounter starts at 0, so the first numeric test value and every tenth one
                    // after it toggle both heating and flip. This lets the heating colour be seen
                    // cycling during a test without any bound connection.
                    if (this.mCounter % 10 == 0)
                    {
                        this.m_IsHeating = !this.m_IsHeating;
                        this.m_IsFlip = !this.m_IsFlip;
                        this.m_IsInvalidate = true;
                        this.Invalidate();
                    }

                    this.mCounter++;
                }

                #endregion
            }
            else if (!this.m_UnbindControls && this.mConnectionProperties != null && this.mConnectionProperties.Count > 0)
            {
                // Outside test mode, a value counts only while Reset is not running and
                // connections exist. Numbers are routed to slots 0 and 1 and booleans to slots 2
                // to 4, by comparing the sender's connection string with each slot's string,
                // ignoring case. Slot indexes must stay in step with the order built in
                // GetConnectionProperties.
                if (e.Value is double || e.Value is long || e.Value is int || e.Value is short || e.Value is byte)
                {
                    #region Value

                    // Slot 0 carries the measured value shown when the control is not active. A
                    // value outside the range is clamped, so 60 with Maximum 50 is shown as 50.
                    if (string.Compare(this.mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        var newValue = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                        if (this.m_Value != newValue)
                        {
                            this.m_Value = newValue;

                            if (this.m_Value > this.mMaximum)
                            {
                                this.m_Value = this.mMaximum;
                            }
                            else if (this.m_Value < this.mMinimum)
                            {
                                this.m_Value = this.mMinimum;
                            }

                            this.m_IsInvalidate = true;
                            this.Invalidate();
                        }
                    }

                    #endregion

                    #region Temperature

                    else if (string.Compare(this.mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // A value on slot 1 replaces the engine value. A pending Engine thread is
                        // aborted first because this branch already copies the new value into the
                        // setpoint and ends the active state itself.
                        var engineValue = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);

                        if (this.m_ThreadEngine != null)
                        {
                            this.m_ThreadEngine.Abort();
                            this.m_ThreadEngine = null;
                        }

                        // The setpoint m_ValueCurrent is overwritten only when the engine value
                        // really changes, and is clamped the same way as the measured value.
                        if (this.m_ValueEngine != engineValue)
                        {
                            this.m_ValueEngine = engineValue;

                            if (this.m_ValueEngine > this.mMaximum)
                            {
                                this.m_ValueEngine = this.mMaximum;
                            }
                            else if (this.m_ValueEngine < this.mMinimum)
                            {
                                this.m_ValueEngine = this.mMinimum;
                            }

                            this.m_ValueCurrent = this.m_ValueEngine;
                        }

                        // Clearing m_IsActive switches the display back to the measured value and
                        // the inactive bracket colour. m_IsRefresh is needed because the
                        // background depends on the active state.
                        this.m_IsActive = false;
                        this.m_IsRefresh = true;
                        this.m_IsInvalidate = true;
                        this.Invalidate();
                    }

                    #endregion
                }
                else if (e.Value is bool isSet)
                {
                    #region Heating

                    // Slot 2 turns the heating state on or off. When not active, this changes the
                    // colours used for the number and the thermometer.
                    if (string.Compare(this.mConnectionProperties[2].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.m_IsHeating = isSet;
                        this.m_IsInvalidate = true;
                        this.Invalidate();
                    }

                    #endregion

                    #region Flip

                    else if (string.Compare(this.mConnectionProperties[3].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Slot 3 stores the flip state and forces a rebuild of the value layer.
                        this.m_IsFlip = isSet;
                        this.m_IsInvalidate = true;
                        this.Invalidate();
                    }

                    #endregion

                    #region Enabled

                    else if (string.Compare(this.mConnectionProperties[4].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Slot 4 drives Enabled, which makes the paint code draw disabled versions
                        // of the cached images once they are rebuilt.
                        this.Enabled = isSet;
                    }

                    #endregion
                }
            }

            // Cleared on every path that passed the HasValue check, so later arrow sends are not
            // blocked.
            this.m_IsSettingValue = false;
        }

        /// <summary>
        /// Resets the control's value.
        /// </summary>
        public void Reset()
        {
            // m_UnbindControls is held for the whole reset, so SetValue ignores connection values
            // and CurrentValueChanged sends nothing while the values are being set back. All three
            // values return to Minimum, heating and flip are cleared and every layer except the
            // arrows is rebuilt.
            this.m_UnbindControls = true;
            this.m_Value = this.mMinimum;
            this.m_ValueCurrent = this.mMinimum;
            this.m_ValueEngine = this.mMinimum;
            this.m_IsHeating = false;
            this.m_IsFlip = false;
            this.m_IsRefresh = true;
            this.m_IsInvalidate = true;
            this.Invalidate();
            this.m_UnbindControls = false;
        }
        
        #endregion

        #region Connection

        /// <summary>
        /// Gets or sets the connection properties.
        /// </summary>
        [Browsable(false)]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Setting null or an empty collection is allowed; the next get replaces it with the
            // default set of connections.
            set => mConnectionProperties = value;
            // Reading the property goes through GetConnectionProperties, so even the designer's
            // first read creates the default entries.
            get => GetConnectionProperties();
        }

        /// <summary>
        /// Returns the connection properties.
        /// </summary>
        /// <returns>ConnectionPropertyCollection</returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            #region Get current Collection

            // The defaults are built only when there is no collection or it is empty, so a
            // deserialized collection with entries is kept as it is. Six entries are added in a
            // fixed order, and both SetValue (indexes 0 to 4) and CurrentValueChanged (the last
            // entry) depend on that order.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection();

                // Each entry starts with an empty connection string, which means unbound.
                // ControlElement joins the runtime type name with the element name, for example
                // "Temperature.Value".
                var con = new ConnectionProperty()
                {
                    ConnectionString = string.Empty,
                    IsInput = false,
                    Description = "Value",
                    ControlElement = base.GetType().Name + ".Value"
                };
                con.SupportedDataTypes.Add(SelraTorDataType.Int64); // Int64
                con.SupportedDataTypes.Add(SelraTorDataType.Float64); // Double
                mConnectionProperties.Add(con);

                con = new ConnectionProperty()
                {
                    ConnectionString = string.Empty,
                    IsInput = false,
                    Description = "Minimum",
                    ControlElement = base.GetType().Name + ".Minimum"
                };
                con.SupportedDataTypes.Add(SelraTorDataType.Int64); // Int64
                con.SupportedDataTypes.Add(SelraTorDataType.Float64); // Double
                mConnectionProperties.Add(con);

                // These entries accept only Boolean values.
                con = new ConnectionProperty() { ConnectionString = string.Empty, IsInput = false, Description = "Maximum", ControlElement = base.GetType().Name + ".Maximum" };
                con.SupportedDataTypes.Add(SelraTorDataType.Boolean); // Boolean
                mConnectionProperties.Add(con);

                con = new ConnectionProperty() { ConnectionString = string.Empty, IsInput = false, Description = "Active", ControlElement = base.GetType().Name + ".Active" };
                con.SupportedDataTypes.Add(SelraTorDataType.Boolean); // Boolean
                mConnectionProperties.Add(con);

                con = new ConnectionProperty() { ConnectionString = string.Empty, IsInput = false, Description = "Reset", ControlElement = base.GetType().Name + ".Reset" };
                con.SupportedDataTypes.Add(SelraTorDataType.Boolean); // Boolean
                mConnectionProperties.Add(con);

                // The last entry is the only one marked IsInput. CurrentValueChanged always reads
                // the entry at Count - 1, so this must stay the last one added.
                con = new ConnectionProperty() { ConnectionString = string.Empty, Description = "Temperature", IsInput = true, ControlElement = base.GetType().Name + ".Temperature" };
                con.SupportedDataTypes.Add(SelraTorDataType.Int64); // Int64
                con.SupportedDataTypes.Add(SelraTorDataType.Float64); // Double
                mConnectionProperties.Add(con);
            }

            #endregion

            // The stored instance itself is returned, so changes a caller makes to the entries are
            // seen by SetValue and CurrentValueChanged.
            return mConnectionProperties;
        }

        /// <summary>
        /// Clears all control's connections.
        /// </summary>
        public void ClearConnections()
        {
            // Clear Connection String
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        /// <summary>
        /// Sets the parameters of Control Connection.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="dragDropItem">The drag drop item.</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            // A missing property or drag-drop item leaves the connection unchanged and no
            // exception is thrown.
            if (property == null || dragDropItem == null)
            {
                return;
            }

            // The property copies what it needs from the dragged item; this control does nothing
            // else with it.
            property.SetParameters(dragDropItem);
        }

        #endregion

        #region Values for Event

        /// <summary>
        /// Sends the control's current value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void CurrentValueChanged(double value)
        {
            // Nothing is sent in test mode, during Reset, while a connection value is being
            // applied, or when the last entry has no connection string. This stops a setpoint from
            // being sent before it is bound, or sent back to the source it just came from.
            if (this.m_IsTestMode || this.m_UnbindControls || this.m_IsSettingValue || mConnectionProperties == null || mConnectionProperties.Count == 0 || string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString))
            {
                return;
            }

            string str;

            // The entry's current data type decides the payload. For "System.Double" the value is
            // sent as is. For "System.Int64" it is cast, which truncates toward zero, so 21.5 is
            // sent as 21. Any other type sends nothing.
            switch ((str = mConnectionProperties[mConnectionProperties.Count - 1].CurrentDataType.ToString()))
            {
                case @"System.Double":
                    ControlValueChanged?.Invoke(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, value));
                    return;

                case @"System.Int64":
                    ControlValueChanged?.Invoke(this, new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, (long)value));
                    return;
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Raises the <see cref="MouseDown" /> event.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left-button press that is not already part of a held arrow is handled. This
            // also means m_IsArrowPushed can only be true at the sound check below if this press
            // hit an arrow.
            if (e.Button != MouseButtons.Left || this.m_IsArrowPushed)
            {
                return;
            }

            // The hit area of each arrow is the size of its built-in icon moved to the arrow's
            // drawing location. With a 24 by 24 icon, the up area covers x 142 to 165 and y 30 to
            // 53, and the down area starts at y 32 plus the skin arrow height.
            var controlRectangle = WebArrowUpLocation;
            var arrowUpRectangle = new Rectangle(Point.Empty, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Size);
            arrowUpRectangle.Offset(controlRectangle);
            var arrowUp = arrowUpRectangle.Contains(e.Location);

            controlRectangle = WebArrowDownLocation;
            var arrowDownRectangle = new Rectangle(Point.Empty, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Size);
            arrowDownRectangle.Offset(controlRectangle);
            var arrowDown = arrowDownRectangle.Contains(e.Location);

            #region Arrow Up

            // Every pending thread is stopped so a release timer, an earlier send or an engine
            // revert cannot fire in the middle of the new interaction. Stopping m_ThreadSpin here
            // is why rapid clicks send only the last setpoint.
            if (arrowUp)
            {
                if (this.m_ThreadArrows != null)
                {
                    this.m_ThreadArrows.Abort();
                    this.m_ThreadArrows = null;
                }

                if (this.m_ThreadSpin != null)
                {
                    this.m_ThreadSpin.Abort();
                    this.m_ThreadSpin = null;
                }

                if (this.m_ThreadEngine != null)
                {
                    this.m_ThreadEngine.Abort();
                    this.m_ThreadEngine = null;
                }

                // The first press only switches to active mode and shows the current setpoint
                // unchanged. Only presses made while already active change it. From 20 with
                // Increment 0.5, a press gives 20.5, clamped to Maximum.
                if (this.m_IsActive)
                {
                    this.m_ValueCurrent += this.mIncrement;
                    this.m_ValueCurrent = Boundaries(this.mMinimum, this.mMaximum, this.m_ValueCurrent);
                }

                this.m_IsArrowPushed = true;
                this.m_IsArrowUpPushed = true;
                this.m_IsArrowDownPushed = false;
                this.m_IsInvalidateArrows = true;
                this.m_IsRefresh = true;
                this.m_IsInvalidate = true;
                this.m_IsActive = true;
                // A new stepping thread is started on every press. OnMouseUp aborts it, so holding
                // the arrow keeps stepping until release.
                this.StartStep();
                this.Invalidate();
            }

            #endregion

            #region Arrow Down

            else if (arrowDown)
            {
                // Same thread clean-up as for the up arrow, for the same reason.
                if (this.m_ThreadArrows != null)
                {
                    this.m_ThreadArrows.Abort();
                    this.m_ThreadArrows = null;
                }

                if (this.m_ThreadSpin != null)
                {
                    this.m_ThreadSpin.Abort();
                    this.m_ThreadSpin = null;
                }

                if (this.m_ThreadEngine != null)
                {
                    this.m_ThreadEngine.Abort();
                    this.m_ThreadEngine = null;
                }

                // As with the up arrow, the setpoint changes only if the control was already
                // active; from 20 with Increment 0.5 it becomes 19.5, clamped to Minimum.
                if (this.m_IsActive)
                {
                    this.m_ValueCurrent -= this.mIncrement;
                    this.m_ValueCurrent = Boundaries(this.mMinimum, this.mMaximum, this.m_ValueCurrent);
                }

                this.m_IsArrowPushed = true;
                this.m_IsArrowUpPushed = false;
                this.m_IsArrowDownPushed = true;
                this.m_IsInvalidateArrows = true;
                this.m_IsRefresh = true;
                this.m_IsInvalidate = true;
                this.m_IsActive = true;
                this.StartStep();
                this.Invalidate();
            }

            #endregion

            // The click sound plays only when this press hit one of the arrows.
            if (this.m_IsArrowPushed && this.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }
        }

        /// <summary>
        /// Limits the value to the range between minimum and maximum.
        /// </summary>
        /// <param name="minimum">The minimum.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="value">The value.</param>
        /// <returns>The limited value.</returns>
        private double Boundaries(double minimum, double maximum, double value)
        {
            // Clamps one value; if minimum is greater than maximum, a value above maximum is
            // returned as maximum. For example, 52 with range 0 to 50 gives 50 and -1 gives 0.
            if (value > maximum)
            {
                value = maximum;
            }
            else if (value < minimum)
            {
                value = minimum;
            }

            return value;
        }

        /// <summary>
        /// Raises the <see cref="MouseUp" /> event.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The stepping thread is stopped on any mouse release, before the button and arrow
            // checks, so a release can never leave it running.
            if (this.m_Thread != null)
            {
                this.m_Thread.Abort();
                this.m_Thread = null;
            }

            if (e.Button != MouseButtons.Left || !this.m_IsArrowPushed)
            {
                return;
            }

            // Clearing this lets the next press be handled. The pushed-arrow images stay until
            // ResetArrows clears their flags.
            this.m_IsArrowPushed = false;

            // A separate thread clears the pushed arrow images after a short delay, so the press
            // can be seen even after a quick click.
            this.m_ThreadArrows = new Thread(this.ResetArrows);
            this.m_ThreadArrows.Name = "Temperature Arrows " + base.Name;
            this.m_ThreadArrows.Start();

            // A send already waiting is not restarted. OnMouseDown normally clears m_ThreadSpin,
            // so this only skips when no new press came in between.
            if (this.m_ThreadSpin != null)
            {
                return;
            }

            // The send is delayed on its own thread so the UI thread is not blocked while waiting.
            this.m_ThreadSpin = new Thread(this.Spinner);
            this.m_ThreadSpin.Name = "Temperature Spin " + base.Name;
            this.m_ThreadSpin.Start();
        }

        /// <summary>
        /// Releases the pushed arrows after a short delay.
        /// </summary>
        private void ResetArrows()
        {
            // The 200 ms pause keeps the pushed image visible. Only the arrow layer is marked, and
            // the repaint goes through InvalidateControls because this runs off the UI thread.
            Thread.Sleep(200);

            this.m_IsArrowDownPushed = false;
            this.m_IsArrowUpPushed = false;
            this.m_IsInvalidateArrows = true;
            InvalidateControls();
        }

        /// <summary>
        /// Sends the temperature point after a delay and starts the engine.
        /// </summary>
        private void Spinner()
        {
            // After 2000 ms with no new press (a press aborts this thread), the final setpoint is
            // sent. Three quick clicks of 0.5 from 20 therefore send one value, 21.5, not three.
            Thread.Sleep(2000);

            this.CurrentValueChanged(this.m_ValueCurrent);

            // Engine is started only after the send, and it is stored in m_ThreadEngine so a later
            // press or a slot 1 value can abort it.
            this.m_ThreadEngine = new Thread(this.Engine);
            this.m_ThreadEngine.Name = "Temperature Engine " + base.Name;
            this.m_ThreadEngine.Start();
        }

        /// <summary>
        /// Engine to set current value.
        /// </summary>
        private void Engine()
        {
            // After EngineResultWaitTime (1000 ms) the display leaves active mode and shows the
            // engine value as the setpoint. If no new engine value has arrived by then, the
            // setpoint jumps back to the last one received on slot 1.
            Thread.Sleep(EngineResultWaitTime);
            this.m_ValueCurrent = this.m_ValueEngine;
            this.m_IsActive = false;
            this.m_IsRefresh = true;
            this.m_IsInvalidate = true;
            InvalidateControls();
        }

        /// <summary>
        /// Starts the thread that steps the temperature point while an arrow is held.
        /// </summary>
        private void StartStep()
        {
            // Each press gets a new thread stored in m_Thread; OnMouseUp and Dispose abort it
            // through this field.
            this.m_Thread = new Thread(this.Step);
            this.m_Thread.Name = "Temperature Step " + base.Name;
            this.m_Thread.Start();
        }

        /// <summary>
        /// Steps the temperature point while an arrow is held.
        /// </summary>
        private void Step()
        {
            // The 1000 ms wait before repeating means a short click changes the setpoint only
            // once, in OnMouseDown. After that it changes every 200 ms, so holding for 3 seconds
            // adds about 10 steps, which is 5 degrees at 0.5.
            Thread.Sleep(EngineResultWaitTime);

            // The loop has no exit of its own. It ends only when the thread is aborted, as
            // OnMouseUp and Dispose do.
            while (true)
            {
                // The down flag is checked first. If neither flag is set, the value is still
                // clamped and the value layer still repainted.
                if (this.m_IsArrowDownPushed)
                {
                    this.m_ValueCurrent -= this.mIncrement;
                }
                else if (this.m_IsArrowUpPushed)
                {
                    this.m_ValueCurrent += this.mIncrement;
                }

                // Every step is clamped, so holding an arrow at a limit keeps the setpoint at that
                // limit.
                this.m_ValueCurrent = Boundaries(this.mMinimum, this.mMaximum, this.m_ValueCurrent);
                this.m_IsInvalidate = true;
                InvalidateControls();
                Thread.Sleep(200);
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Raises the <see cref="EnabledChanged" /> event.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Forced redraws happen here only in design mode. At run time, Enabled changes show up
            // the next time each layer is rebuilt.
            if (this.DesignMode)
            {
                this.m_IsRefresh = true;
                this.m_IsInvalidateArrows = true;
                this.m_IsInvalidate = true;
                this.Invalidate();
            }

            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Refreshes the control, also from other threads.
        /// </summary>
        private void InvalidateControls()
        {
            // Stepping, release and engine threads call this method. BeginInvoke queues the call
            // on the UI thread and returns at once. Refresh then paints synchronously on the UI
            // thread.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(this.InvalidateControls));
                return;
            }

            Refresh();
        }

        /// <summary>
        /// Raises the <see cref="Resize" /> event.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Whatever size is asked for, the control snaps back to 180 by 130, the size of every
            // cached bitmap.
            this.Size = new Size(SegmentWidth, SegmentHeight);
        }

        /// <summary>
        /// Raises the <see cref="Paint" /> event.
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // No drawing happens while the skin is changing or when there is no area; the cached
            // layers and flags are left alone until the next paint.
            if (base.SkinChanging || base.Width <= 0 || base.Height <= 0)
            {
                return;
            }

            var graphics = e.Graphics;

            #region Arrows

            // Layers are drawn in order: arrows, then value with thermometer, then background,
            // each over the last. The arrow bitmap is built only when it is missing or marked, and
            // only while arrows are shown.
            if ((this.m_Arrows == null || this.m_IsInvalidateArrows) && this.m_ShowArrows)
            {
                this.InitializeArrows();
                this.m_IsInvalidateArrows = false;
            }

            if (this.m_Arrows != null && this.m_ShowArrows)
            {
                graphics.DrawImage(this.m_Arrows, 0, 0, this.m_Arrows.Width, this.m_Arrows.Height);
            }

            #endregion

            #region Temperature

            // The value layer is rebuilt when missing or when m_IsInvalidate is set, which
            // stepping, SetValue and most appearance setters do. The flag is cleared right after
            // the rebuild.
            if (this.m_ImageTemperatureFrame == null || this.m_IsInvalidate)
            {
                this.InitializeTemperatureFrame();
                this.m_IsInvalidate = false;
            }

            if (this.m_ImageTemperatureFrame != null)
            {
                graphics.DrawImage(this.m_ImageTemperatureFrame, 0, 0, this.m_ImageTemperatureFrame.Width, this.m_ImageTemperatureFrame.Height);
            }

            #endregion

            #region Frame

            // The old background is disposed before it is replaced, since InitializeBackground
            // returns a new bitmap each time. The active state chooses the bracket colour.
            if (this.m_BackgroundFrame == null || this.m_IsRefresh)
            {
                this.m_BackgroundFrame?.Dispose();
                this.m_BackgroundFrame = this.InitializeBackground(this.m_IsActive);
            }

            if (this.m_BackgroundFrame != null)
            {
                graphics.DrawImage(this.m_BackgroundFrame, 0, 0, this.m_BackgroundFrame.Width, this.m_BackgroundFrame.Height);
            }

            // m_IsRefresh is cleared at the end of every full paint, even if the background was
            // not rebuilt.
            this.m_IsRefresh = false;

            #endregion
        }

        /// <summary>
        /// Gets the web arrows.
        /// </summary>
        private void InitializeArrows()
        {
            // The earlier arrow bitmap is disposed before a new one is created, so each rebuild
            // keeps one bitmap.
            var valid = this.m_Arrows != null;

            if (valid)
            {
                this.m_Arrows.Dispose();
            }

            // The bitmap matches SegmentWidth by SegmentHeight, so it can be drawn at 0,0 over the
            // whole control.
            this.m_Arrows = new Bitmap(180, 130, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var graphics = Graphics.FromImage(this.m_Arrows);

            try
            {
                graphics.SmoothingMode = base.DrawingMode;

                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Each arrow is drawn as pushed or normal from its own flag. Up and down can
                // therefore show different states, which they do while stepping.
                if (this.m_IsArrowUpPushed)
                {
                    // The image from the property is disposed right after drawing, so no skin
                    // image is kept between rebuilds.
                    Image wArrowUpActive = this.WebArrowUpActive;
                    try
                    {
                        graphics.DrawImage(wArrowUpActive, this.WebArrowUpLocation.X, this.WebArrowUpLocation.Y);
                    }
                    finally
                    {
                        wArrowUpActive?.Dispose();
                    }
                }

                else
                {
                    Image wArrowUp = this.WebArrowUp;
                    try
                    {
                        graphics.DrawImage(wArrowUp, this.WebArrowUpLocation.X, this.WebArrowUpLocation.Y);
                    }
                    finally
                    {
                        wArrowUp?.Dispose();
                    }
                }

                if (this.m_IsArrowDownPushed)
                {
                    Image wArrowDownActive = this.WebArrowDownActive;
                    try
                    {
                        graphics.DrawImage(wArrowDownActive, this.WebArrowDownLocation.X, this.WebArrowDownLocation.Y);
                    }
                    finally
                    {
                        wArrowDownActive?.Dispose();
                    }
                }

                else
                {
                    Image wArrowDown = this.WebArrowDown;

                    try
                    {
                        graphics.DrawImage(wArrowDown, this.WebArrowDownLocation.X, this.WebArrowDownLocation.Y);
                    }

                    finally
                    {
                        wArrowDown?.Dispose();
                    }
                }
            }

            finally
            {
                graphics?.Dispose();
            }

            // When disabled, the finished bitmap is replaced with the result of
            // Drawing.GetImageDisabled.
            if (!Enabled)
            {
                this.m_Arrows = Drawing.GetImageDisabled(this.m_Arrows);
            }
        }

        /// <summary>
        /// Calculates the image of current value and thermometer.
        /// </summary>
        private void InitializeTemperatureFrame()
        {
            // As with the arrows, the earlier value bitmap is disposed before a new one is made.
            var valid = this.m_ImageTemperatureFrame != null;

            if (valid)
            {
                this.m_ImageTemperatureFrame.Dispose();
            }

            this.m_ImageTemperatureFrame = new Bitmap(180, 130, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var graphics = Graphics.FromImage(this.m_ImageTemperatureFrame);

            try
            {
                graphics.SmoothingMode = base.DrawingMode;

                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                #region Value

                // There are three cases. Active shows the setpoint in the active colour with the
                // active outline. Inactive with heating shows the measured value in the active
                // colour with the heating colour on the thermometer. Otherwise the measured value
                // uses the normal fore colours, and the thermometer keeps the active colour.
                var color = base.ForeColor;
                var colorOutline = base.ForeColorOutline;
                var thermometerColor = WebColorActive;
                double number;

                if (this.m_IsActive)
                {
                    color = WebColorActive;
                    colorOutline = cForeColorOutlineActive;
                    number = m_ValueCurrent;
                }
                else
                {
                    if (this.m_IsHeating)
                    {
                        color = WebColorActive;
                        colorOutline = cForeColorOutlineActive;
                        thermometerColor = WebColorHeating;
                    }

                    number = m_Value;
                }

                // The number is drawn with 1U and the "°C" unit into WebRectangleTemperature, with
                // glow taken from ShowGlow.
                Drawing.DrawNumberWithSubscriptDecimalPlaces(graphics, number, 1U, "°C", this.WebFontTemperature, color, colorOutline, this.WebRectangleTemperature, base.ShowGlow);

                // The thermometer is drawn for the same number as the text, scaled between Minimum
                // and Maximum, at the skin's thermometer location.
                Drawing.DrawThermometer(graphics, number, this.mMinimum, this.mMaximum, thermometerColor, ResourceManager.DrawingSettings.Temperature.Inactive, this.WebTemperatureFrameLocation);

                #endregion
            }
            finally
            {
                graphics?.Dispose();
            }

            #region Disabled

            // The disabled look is applied after the Graphics is disposed, so the drawing is
            // finished before the image is converted.
            if (!Enabled)
            {
                this.m_ImageTemperatureFrame = Drawing.GetImageDisabled(this.m_ImageTemperatureFrame);
            }

            #endregion
        }

        /// <summary>
        /// Returns a background image of control.
        /// </summary>
        /// <param name="isActive">if set to <c>true</c> [is active].</param>
        /// <returns>Web Image</returns>
        private Image InitializeBackground(bool isActive)
        {
            // A new bitmap is made on every call. The caller owns it: OnPaint disposes the earlier
            // one, and WebImage and WebImageActive hand a new one to their reader on every read.
            Image bitmap = new Bitmap(180, 130, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            var graphics = Graphics.FromImage(bitmap);

            try
            {
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = base.DrawingMode;
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                // The bracket covers 180 by 125 pixels, 5 fewer in height than the control. The
                // active state uses the skin's General.Active1 colour, and the inactive state uses
                // LineColor.
                if (isActive)
                {
                    Drawing.DrawBracket(graphics, this.Caption, this.Font, base.ForeColor, base.ForeColorOutline, new Rectangle(0, 0, 180, 125), ResourceManager.DrawingSettings.General.Active1, 81, false);
                }
                else
                {
                    Drawing.DrawBracket(graphics, this.Caption, this.Font, base.ForeColor, base.ForeColorOutline, new Rectangle(0, 0, 180, 125), this.cLineColor, 81, false);
                }
            }

            finally
            {
                graphics?.Dispose();
            }

            // Base Enabled decides the disabled look here, as Enabled does for the other layers.
            if (!base.Enabled)
            {
                bitmap = Drawing.GetImageDisabled(bitmap);
            }

            return bitmap;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Releases unmanaged and optionally managed resources.
        /// </summary>
        /// <param name="disposing"><see langword="true" /> to release both managed and unmanaged resources;
        /// <see langword="false" /> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Clean-up runs once, only for an explicit dispose. The event handlers are dropped and
            // all four threads are aborted before the bitmaps are released, so none of them
            // changes values or queues a repaint after this point.
            var disposed = IsDisposed;

            if (disposing && (disposed == false))
            {
                this.ControlValueChanged = null;

                if (this.m_ThreadArrows != null)
                {
                    this.m_ThreadArrows.Abort();
                    this.m_ThreadArrows = null;
                }

                if (this.m_Thread != null)
                {
                    this.m_Thread.Abort();
                    this.m_Thread = null;
                }

                if (this.m_ThreadSpin != null)
                {
                    this.m_ThreadSpin.Abort();
                    this.m_ThreadSpin = null;
                }

                if (this.m_ThreadEngine != null)
                {
                    this.m_ThreadEngine.Abort();
                    this.m_ThreadEngine = null;
                }

                // Each cached layer is disposed and set to null; OnPaint would rebuild a null
                // layer if it were called again.
                var valid = m_Arrows != null;

                if (valid)
                {
                    this.m_Arrows.Dispose();
                    this.m_Arrows = null;
                }

                valid = m_BackgroundFrame != null;

                if (valid)
                {
                    this.m_BackgroundFrame.Dispose();
                    this.m_BackgroundFrame = null;
                }

                valid = m_ImageTemperatureFrame != null;

                if (valid)
                {
                    this.m_ImageTemperatureFrame.Dispose();
                    this.m_ImageTemperatureFrame = null;
                }
            }

            // The base class is always called, even when already disposed or when finalizing.
            base.Dispose(disposing);
        }

        #endregion

        #region Deserialization

        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void Initialize()
        {
            // Layout is suspended while name, size, font and colours are set, so each change does
            // not trigger its own layout pass.
            this.SuspendLayout();

            /* -- Control -- */
            this.Name = "Temperature";
            // The size is set once here; OnResize then keeps it fixed.
            this.Size = new Size(SegmentWidth, SegmentHeight);

            this.Font = ResourceManager.DrawingSettings.Temperature.Font;
            this.ForeColor = ResourceManager.DrawingSettings.Temperature.ForeColor;
            this.ForeColorOutline = ResourceManager.DrawingSettings.Temperature.ForeColorOutline;

            this.ResumeLayout(false);
        }

        #endregion

        #region Properties

        #region ControlUserMode

        /// <summary>
        /// Get or sets drawing mode.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [ControlUserModeAttribute(ControlUserModes.DesignOnly)]
        public override SmoothingMode DrawingMode
        {
            set
            {
                #region DrawingMode

                // The smoothing mode is used by all three layers, so a change marks every one for
                // rebuilding. Setting the same mode again does nothing.
                if (base.DrawingMode != value)
                {
                    this.m_IsRefresh = true;
                    this.m_IsInvalidate = true;
                    base.DrawingMode = value;
                    this.m_IsInvalidateArrows = true;
                }

                #endregion
            }
            get => base.DrawingMode;
        }

        /// <summary>
        /// Get or sets the caption.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the caption.")]
        [DefaultValue(typeof(string), "Caption")]
        [ControlUserModeAttribute(ControlUserModes.DesignOnly)]
        public string Caption
        {
            set
            {
                // The caption is drawn only into the background, so the setter marks that layer.
                // It also repaints when the text is unchanged.
                if (!(string.Compare(mCaption, value, StringComparison.Ordinal) == 0))
                {
                    mCaption = value;
                }

                this.m_IsRefresh = true;
                this.Invalidate();
            }
            get => mCaption;
        }

        /// <summary>
        /// Get or sets the color of line.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the color of line.")]
        [DefaultValueEx(typeof(Color), "Temperature.Line")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndSupervisor)]
        public Color LineColor
        {
            set
            {
                #region LineColor

                // The line colour appears only in the inactive background bracket, so only
                // m_IsRefresh is set.
                if (cLineColor != value)
                {
                    cLineColor = value;
                }

                this.m_IsRefresh = true;
                this.Invalidate();
                #endregion
            }
            get => cLineColor;
        }

        /// <summary>
        /// Get or sets the visibility of temperature arrows.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the visibility of temperature arrows.")]
        [DefaultValue(typeof(bool), "True")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndUser)]
        public bool ShowArrows
        {
            set
            {
                #region ShowArrows

                // Only the arrow layer is marked. When hidden, OnPaint neither builds nor draws
                // it, and the arrow hit areas in OnMouseDown still respond.
                if (m_ShowArrows != value)
                {
                    m_ShowArrows = value;
                }

                this.m_IsInvalidateArrows = true;
                this.Invalidate();
                #endregion
            }
            get => m_ShowArrows;
        }

        /// <summary>
        /// Get or sets the glow effect of font style.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the glow effect of font style.")]
        [DefaultValue(typeof(bool), "False")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndSupervisor)]
        public override bool ShowGlow
        {
            set
            {
                #region ShowGlow

                // Glow affects only the number drawing, so just the value layer is rebuilt, and
                // nothing repaints until the next Invalidate.
                if (base.ShowGlow != value)
                {
                    this.m_IsInvalidate = true;
                    base.ShowGlow = value;
                }

                #endregion
            }
            get => base.ShowGlow;
        }

        /// <summary>
        /// Get or sets the maximum of temperature.
        /// </summary>
        [Category("Data")]
        [Description("Get or sets the maximum of temperature.")]
        [DefaultValue(typeof(float), "50.0")]
        [ControlUserModeAttribute(ControlUserModes.DesignOnly)]
        public float Maximum
        {
            set
            {
                #region Maximum

                // Setting the same value does nothing. Once initialization has finished, a maximum
                // at or below Minimum is rejected, so with Minimum 0 setting 0 throws. During
                // deserialization the check is skipped, so Maximum and Minimum can be loaded in
                // either order.
                if (mMaximum == value)
                {
                    return;
                }

                if (value <= this.mMinimum && base.InitializeFinished)
                {
                    throw new ArgumentException(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.MaximumExceptionText_1);
                }

                mMaximum = value;
                // After a new range limit, the measured value is set to the new maximum and the
                // value layer is redrawn.
                this.m_Value = this.mMaximum;
                this.m_IsInvalidate = true;
                this.Invalidate();

                #endregion
            }
            get => mMaximum;
        }

        /// <summary>
        /// Get or sets the minimum of temperature.
        /// </summary>
        [Category("Data")]
        [Description("Get or sets the minimum of temperature.")]
        [DefaultValue(typeof(float), "0.0")]
        [ControlUserModeAttribute(ControlUserModes.DesignOnly)]
        public float Minimum
        {
            set
            {
                #region Minimum

                if (mMinimum == value)
                {
                    return;
                }

                // The check mirrors the one for Maximum. With Maximum 50, a minimum of 50 or above
                // throws once initialization has finished, and is accepted while loading.
                if (this.mMaximum <= value && base.InitializeFinished)
                {
                    throw new ArgumentException(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.MinimumExceptionText_1);
                }

                mMinimum = value;

                this.m_Value = this.mMaximum;
                this.m_IsInvalidate = true;
                this.Invalidate();
                #endregion
            }
            get => mMinimum;
        }

        /// <summary>
        /// Get or sets the offset by click.
        /// </summary>
        [Category("Data")]
        [Description("Get or sets the offset by click.")]
        [DefaultValue(typeof(float), "0.5")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndUser)]
        public float Increment
        {
            set
            {
                #region Increment

                // Zero and negative steps are ignored without an error, so stepping always moves
                // the setpoint in the arrow's direction.
                var valid = value > 0;

                if (!valid)
                {
                    return;
                }

                if (mIncrement != value)
                {
                    mIncrement = value;
                }
                #endregion
            }
            get => mIncrement;
        }

        /// <summary>
        /// Get or sets the font of caption.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the font of caption.")]
        [DefaultValueEx(typeof(Font), "Temperature.Font")]
        [ControlUserModeAttribute(ControlUserModes.DesignOnly)]
        public override Font Font
        {
            set
            {
                // The font is used for the caption in the background and is passed into the value
                // layer's drawing, so both layers are marked even if the font is unchanged.
                if (base.Font != value)
                {
                    base.Font = value;
                }
                this.m_IsInvalidate = true;
                this.m_IsRefresh = true;
                this.Invalidate();
            }
            get => base.Font;
        }

        /// <summary>
        /// Get or sets the color of the font style.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the color of the font style.")]
        [DefaultValueEx(typeof(Color), "Temperature.ForeColor")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndSupervisor)]
        public override Color ForeColor
        {
            set
            {
                #region ForeColor

                // The value layer is rebuilt only on a real change. The background is refreshed on
                // every set.
                if (base.ForeColor != value)
                {
                    this.m_IsInvalidate = true;
                    base.ForeColor = value;
                }

                this.m_IsRefresh = true;
                this.Invalidate();
                #endregion
            }
            get => base.ForeColor;
        }

        /// <summary>
        /// Get or sets the forecolor of outline.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the forecolor of outline.")]
        [DefaultValueEx(typeof(Color), "Temperature.ForeColorOutline")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndSupervisor)]
        public override Color ForeColorOutline
        {
            set
            {
                #region ForeColorOutline

                // Unlike ForeColor, nothing is marked or repainted unless the outline colour
                // really changes.
                if (base.ForeColorOutline != value)
                {
                    this.m_IsRefresh = true;
                    this.m_IsInvalidate = true;
                    base.ForeColorOutline = value;
                }

                #endregion
            }
            get => base.ForeColorOutline;
        }

        /// <summary>
        /// Get or sets the active forecolor of outline.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the active forecolor of outline.")]
        [DefaultValueEx(typeof(Color), "Temperature.ForeColorOutlineActive")]
        [ControlUserModeAttribute(ControlUserModes.DesignAndSupervisor)]
        public Color ForeColorOutlineActive
        {
            set
            {
                #region ForeColorOutlineActive

                // This outline is used only in active or heating mode, but the background is
                // refreshed on every set as well.
                if (cForeColorOutlineActive != value)
                {
                    this.m_IsInvalidate = true;
                    cForeColorOutlineActive = value;
                }

                this.m_IsRefresh = true;
                this.Invalidate();
                #endregion
            }
            get => cForeColorOutlineActive;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Gets the web font of temperature.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web font of temperature.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Font WebFontTemperature => ResourceManager.DrawingSettings.Temperature.FontNumber;

        /// <summary>
        /// Gets the web rectangle of current value.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web rectangle of current value.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Rectangle WebRectangleTemperature => Drawing.NumberRectangle;

        /// <summary>
        /// Gets the web image of background.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web image of background.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebImage => this.InitializeBackground(false);

        /// <summary>
        /// Gets the active web image of background.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the active web image of background.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebImageActive => this.InitializeBackground(true);

        /// <summary>
        /// Gets the web arrow up image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up image.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebArrowUp
        {
            get
            {
                // The skin arrow is recoloured with the inactive TemperatureEx colour in place of
                // General.Replace, and the source image is disposed in finally. The caller
                // disposes the returned image, as InitializeArrows and WebArrowDownLocation do.
                var img = ResourceManager.DrawingSettings.GeneralImages.ArrowUp;

                try
                {
                    return Drawing.GetColorSubstitution(img, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.TemperatureEx.Inactive, false);
                }
                finally
                {
                    img?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow up active image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up active image.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebArrowUpActive
        {
            get
            {
                // Same as WebArrowUp but with the active TemperatureEx colour, used while the up
                // arrow is pushed.
                var img = ResourceManager.DrawingSettings.GeneralImages.ArrowUp;

                try
                {
                    return Drawing.GetColorSubstitution(img, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.TemperatureEx.Active, false);
                }
                finally
                {
                    img?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow down image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down image.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebArrowDown
        {
            get
            {
                // Down arrow in the inactive colour, built the same way as WebArrowUp.
                var img = ResourceManager.DrawingSettings.GeneralImages.ArrowDown;

                try
                {
                    return Drawing.GetColorSubstitution(img, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.TemperatureEx.Inactive, false);
                }
                finally
                {
                    img?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow down active image.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down active image.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebArrowDownActive
        {
            get
            {
                // Down arrow in the active colour, used while the down arrow is pushed.
                var img = ResourceManager.DrawingSettings.GeneralImages.ArrowDown;

                try
                {
                    return Drawing.GetColorSubstitution(img, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.TemperatureEx.Active, false);
                }
                finally
                {
                    img?.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets the web arrow up location.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow up location.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point WebArrowUpLocation => new Point(142, 30);

        /// <summary>
        /// Gets the web arrow down location.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web arrow down location.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point WebArrowDownLocation
        {
            get
            {
                // The down arrow sits 2 pixels below the skin up arrow. With an up arrow 24 pixels
                // high it is placed at (142, 56). The temporary image is disposed by the using
                // block.
                using (var img = this.WebArrowUp)
                {
                    return new Point(142, 32 + img.Height);
                }
            }
        }

        /// <summary>
        /// Gets the web color of active mode.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web color of active mode.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color WebColorActive => ResourceManager.DrawingSettings.Temperature.ForeColorActive;

        /// <summary>
        /// Gets the web color of heating mode.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web color of heating mode.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color WebColorHeating => ResourceManager.DrawingSettings.Temperature.Heating;

        /// <summary>
        /// Gets the web temperature frame.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web temperature frame.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Image WebTemperatureFrame
        {
            get
            {
                // If the skin has no thermometer frame, null is returned and nothing is
                // recoloured. Unlike the arrow images, this call passes true as the last argument.
                var img = ResourceManager.DrawingSettings.GeneralImages.ThermometerFrame;

                if (img != null)
                {
                    try
                    {
                        return Drawing.GetColorSubstitution(img, ResourceManager.DrawingSettings.General.Replace, ResourceManager.DrawingSettings.Temperature.Inactive, true);
                    }

                    finally
                    {
                        img?.Dispose();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the web temperature frame location.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web temperature frame location.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Point WebTemperatureFrameLocation => ResourceManager.DrawingSettings.Temperature.LocationThermometer;

        /// <summary>
        /// Gets the web segment width.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web segment width.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WebSegmentWidth => SegmentWidth;

        /// <summary>
        /// Gets the web segment height.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets the web segment height.")]
        [Browsable(false)]
        [Serialization(SerializationMode.ForDesignAndRunMode)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int WebSegmentHeight => SegmentHeight;

        #endregion

        #region Framework

        /// <summary>
        /// Gets the drag-drop wizard.
        /// </summary>
        /// <value>The <see cref="string" />.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard => null;

        #endregion

        #endregion

        #region Variables

        /// <summary>
        /// The segment width
        /// </summary>
        private const int SegmentWidth = 180;
        /// <summary>
        /// The segment height
        /// </summary>
        private const int SegmentHeight = 130;
        /// <summary>
        /// The bracket height.
        /// </summary>
        private const int BracketHeight = 125;
        /// <summary>
        /// Engine result wait time
        /// </summary>
        private const int EngineResultWaitTime = 1000;

        /// <summary>
        /// Set when the background must be redrawn
        /// </summary>
        [NonSerialized]
        private bool m_IsRefresh;
        /// <summary>
        /// Set when the value and thermometer must be redrawn
        /// </summary>
        [NonSerialized]
        private bool m_IsInvalidate;
        /// <summary>
        /// Set when the arrows must be redrawn
        /// </summary>
        [NonSerialized]
        private bool m_IsInvalidateArrows;
        /// <summary>
        /// The unbind controls
        /// </summary>
        [NonSerialized]
        private bool m_UnbindControls;
        /// <summary>
        /// Set while a value from a connection is applied
        /// </summary>
        [NonSerialized]
        private bool m_IsSettingValue;
        /// <summary>
        /// The measured value
        /// </summary>
        [NonSerialized]
        private double m_Value;
        /// <summary>
        /// The temperature point received from the connection
        /// </summary>
        [NonSerialized]
        private double m_ValueEngine;
        /// <summary>
        /// The heating state
        /// </summary>
        [NonSerialized]
        private bool m_IsHeating;
        /// <summary>
        /// The is flip
        /// </summary>
        [NonSerialized]
        private bool m_IsFlip;
        /// <summary>
        /// The background frame
        /// </summary>
        [NonSerialized]
        private Image m_BackgroundFrame;
        /// <summary>
        /// The image frame
        /// </summary>
        [NonSerialized]
        private Image m_ImageTemperatureFrame;
        /// <summary>
        /// The arrows
        /// </summary>
        [NonSerialized]
        private Image m_Arrows;
        /// <summary>
        /// Set when arrow up is pushed
        /// </summary>
        [NonSerialized]
        private bool m_IsArrowUpPushed;
        /// <summary>
        /// Set when arrow down is pushed
        /// </summary>
        [NonSerialized]
        private bool m_IsArrowDownPushed;
        /// <summary>
        /// The is active
        /// </summary>
        [NonSerialized]
        private bool m_IsActive;
        /// <summary>
        /// The minimum
        /// </summary>
        private float mMinimum;
        /// <summary>
        /// The test mode
        /// </summary>
        [NonSerialized]
        private bool m_IsTestMode;
        /// <summary>
        /// The counter of test values
        /// </summary>
        private int mCounter;
        /// <summary>
        /// The connection properties
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;
        /// <summary>
        /// Set while an arrow is pushed
        /// </summary>
        [NonSerialized]
        private bool m_IsArrowPushed;
        /// <summary>
        /// The thread to step the temperature point
        /// </summary>
        [NonSerialized]
        private Thread m_Thread;
        /// <summary>
        /// The thread to send the temperature point
        /// </summary>
        [NonSerialized]
        private Thread m_ThreadSpin;
        /// <summary>
        /// The thread to take over the engine value
        /// </summary>
        [NonSerialized]
        private Thread m_ThreadEngine;
        /// <summary>
        /// The thread to release the arrows
        /// </summary>
        [NonSerialized]
        private Thread m_ThreadArrows;
        /// <summary>
        /// The temperature point
        /// </summary>
        [NonSerialized]
        private double m_ValueCurrent;
        /// <summary>
        /// The visibility of arrows
        /// </summary>
        [NonSerialized]
        private bool m_ShowArrows = true;
        /// <summary>
        /// The caption
        /// </summary>
        private string mCaption = "Caption";
        /// <summary>
        /// The line color
        /// </summary>
        private Color cLineColor = ResourceManager.DrawingSettings.Temperature.Line;
        /// <summary>
        /// The maximum
        /// </summary>
        private float mMaximum = 50f;
        /// <summary>
        /// The increment
        /// </summary>
        private float mIncrement = 0.5f;
        /// <summary>
        /// The <see cref="cForeColorOutlineActive" />
        /// </summary>
        private Color cForeColorOutlineActive = ResourceManager.DrawingSettings.Temperature.ForeColorOutlineActive;

        #endregion
    }
}
