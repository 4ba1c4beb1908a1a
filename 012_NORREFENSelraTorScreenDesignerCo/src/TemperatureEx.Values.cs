/*
 * Turns incoming data-point updates into the temperature control's state and flags which parts
 * need repainting. SetValue matches the event's connection string against the connection property
 * collection by position: slot 0 is the current temperature, 1 the target, 2 the heater mode, 3
 * heating, 4 cooling, 5 the time switch, 6 enabled and 7 a mode text. Numeric values pass through
 * LimitToRange before they are stored. Each change sets redraw flags and calls Invalidate, so
 * painting can redo only the flagged parts. Reset restores the defaults and flags every part.
 */
using Convert = System.Convert;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Globalization;

using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;

using static System.Convert;


namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>Temperature Entry Control</summary>
    public partial class TemperatureEx : BaseSkinControl
    {
        /// <summary>Gets or sets the connection properties.</summary>
        [Browsable(false)]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get { return GetConnectionProperties(); }
            // SetValue indexes this field directly by slot number, up to slot 7, so an assigned
            // collection must hold an entry for each slot that incoming events can reach.
            set { mConnectionProperties = value; }
        }

        // **************************************************************

        /// <summary>Sets the value / update the display.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelraTorEventArgs"/> instance containing the event data.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            if (!ConnectionPropertyExtension.HasValue(this, e))
                return;

            // In test mode the connection strings are not compared, so any numeric value drives
            // the display.
            if (inTestMode)
            {
                if ((e.Value is double) || (e.Value is int) || (e.Value is long) ||
                    (e.Value is short) || (e.Value is byte))
                {
                    // The value is read as a percentage of the range. With minimum 10 and maximum
                    // 30, an input of 50 gives 20 * 50 / 100 + 10 = 20, and an input of 150 gives
                    // 40, which is clamped to 30.
                    var newValue = LimitToRange(mMinimum, mMaximum, (mMaximum - mMinimum) * ToDouble(e.Value, CultureInfo.InvariantCulture) / 100d + mMinimum);
                    if (currentTemperature != newValue)
                    {
                        // Setting target and current together makes both readings show the same
                        // test value.
                        targetTemperature = currentTemperature = newValue;
                        hasValue = true;
                        redrawBackground = true;
                        redrawSegment = true;
                        Invalidate();
                    }

                    // The counter is checked before it is incremented, so the states flip on the
                    // first numeric update and then on every tenth one (0, 10, 20 and so on).
                    if (testUpdateCounter % 10 == 0)
                    {
                        IsHeating = !IsHeating;
                        IsCooling = !IsCooling;
                        timeSwitchActive = !timeSwitchActive;
                        redrawTimeSwitch = true;
                        redrawSegment = true;
                        Invalidate();
                    }

                    testUpdateCounter++;
                }
                return;
            }

            // Outside test mode nothing is done until at least one connection property exists.
            if (mConnectionProperties == null || mConnectionProperties.Count <= 0)
                return;

            if ((e.Value is double) || (e.Value is int) || (e.Value is long) ||
                (e.Value is short) || (e.Value is byte))
            {
                // Slots are tried in order and the first match wins, so if two slots share a
                // connection string only the lower slot is served. The comparison ignores case.
                if (string.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Here the value is the temperature itself, only clamped: with maximum 30, an
                    // input of 35 is stored as 30.
                    var newValue = LimitToRange(mMinimum, mMaximum, ToDouble(e.Value, CultureInfo.InvariantCulture));
                    if (currentTemperature != newValue)
                    {
                        currentTemperature = newValue;
                        hasValue = true;
                        // The popup is shared, so it is updated only while this control owns it.
                        if (PopupInstance.Owner == this)
                            PopupInstance.CurrentValue = currentTemperature;

                        redrawBackground = true;
                        redrawSegment = true;
                        Invalidate();
                    }
                }
                else if (string.Compare(mConnectionProperties[1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    var targetValue = LimitToRange(mMinimum, mMaximum, ToDouble(e.Value, CultureInfo.InvariantCulture));
                    // A target arriving from the connection ends any running selectModeThread and
                    // clears the reference, so a later update does not try to abort it again.
                    if (selectModeThread != null)
                    {
                        selectModeThread.Abort();
                        selectModeThread = null;
                    }

                    if (targetTemperature != targetValue)
                    {
                        targetTemperature = targetValue;
                        redrawSegment = true;
                    }

                    // The mode area is redrawn even when the target is unchanged, because the
                    // aborted selection may still be showing.
                    redrawMode = true;
                    Invalidate();
                }
                else if (string.Compare(mConnectionProperties[2].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Setting both the selected and the active mode and clearing isSelectingMode
                    // discards any selection the user has not finished.
                    selectedHeaterMode = activeHeaterMode = Convert.ToInt32(e.Value, CultureInfo.InvariantCulture);
                    isSelectingMode = false;
                    redrawMode = true;
                    Invalidate();
                }
                return;
            }

            // Boolean values are matched only against slots 3 to 6.
            if (e.Value is bool boolValue)
            {
                if (string.Compare(mConnectionProperties[3].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsHeating = boolValue;
                    if (PopupInstance.Owner == this)
                        PopupInstance.IsHeating = IsHeating;

                    redrawSegment = true;
                    Invalidate();
                }
                else if (string.Compare(mConnectionProperties[4].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsCooling = boolValue;
                    if (PopupInstance.Owner == this)
                        PopupInstance.IsCooling = IsCooling;

                    redrawSegment = true;
                    Invalidate();
                }
                else if (string.Compare(mConnectionProperties[5].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    timeSwitchActive = boolValue;
                    redrawTimeSwitch = true;
                    Invalidate();
                }
                else if (string.Compare(mConnectionProperties[6].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    Enabled = (bool)e.Value;
                }
                return;
            }

            string text;
            // A string value is accepted only when it comes from slot 7, and it is stored as
            // given.
            if ((text = e.Value as string) != null &&
                string.Compare(mConnectionProperties[7].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                heaterModesTemperature = text;
            }
        }

        /// <summary>Wraps a heater task mode index into the valid range.</summary>
        /// <param name="mode">The mode index.</param>
        /// <returns>The wrapped mode index.</returns>
        private int WrapHeaterMode(int mode)
        {
            // Wraps by one step only. With N mode names, -1 and -3 both become N - 1, while N and
            // N + 5 both become 0.
            if (mode < 0)
            {
                mode = Enum.GetNames(typeof(HeaterTaskModes)).Length - 1;
            }
            else if (mode >= Enum.GetNames(typeof(HeaterTaskModes)).Length)
            {
                mode = 0;
            }

            return mode;
        }

        /// <summary>This function restricts the value to the range passed in</summary>
        /// <param name="minimum">Minimum in range</param>
        /// <param name="maximum">Maximum in range</param>
        /// <param name="value">The input value.</param>
        /// <returns>The restricted value.</returns>
        internal static double LimitToRange(double minimum, double maximum, double value)
        {
            // Maximum is checked first, and the code assumes minimum <= maximum. With 10 and 30,
            // 35 gives 30, 5 gives 10 and 20 stays 20. NaN fails both comparisons and is returned
            // unchanged.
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

        /// <summary>Resets the control to initial values.</summary>
        public void Reset()
        {
            // Current and target both fall back to the minimum. hasValue is set to false, so the
            // display can tell that no reading has arrived yet.
            selectedHeaterMode = activeHeaterMode = 0;
            currentTemperature = mMinimum;
            hasValue = false;
            targetTemperature = mMinimum;
            IsHeating = false;
            IsCooling = false;
            timeSwitchActive = false;

            // Every redraw flag, including the arrows, is set so that the whole control is
            // repainted from the reset state.
            redrawBackground = true;
            redrawArrows = true;
            redrawTimeSwitch = true;
            redrawMode = true;
            redrawSegment = true;
            Invalidate();
        }
    }
}
