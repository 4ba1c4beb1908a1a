using System;
using System.Collections.Generic;
using System.Drawing;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// The missing piece of the split TemperatureEx: the redraw flags, the layout rectangles, the
    /// shared popup, the connection slots (0 measured, 1 target, 2 mode, 3 heating, 4 cooling,
    /// 5 time switch, 6 enabled, 7 temperatures of the modes) and the writes that go out through them.
    /// </summary>
    public partial class TemperatureEx
    {
        // Redraw flags of the background, mode, arrows, segment and time switch.
        [NonSerialized] private Boolean redrawBackground = true;
        [NonSerialized] private Boolean redrawMode = true;
        [NonSerialized] private Boolean redrawArrows = true;
        [NonSerialized] private Boolean redrawSegment = true;
        [NonSerialized] private Boolean redrawTimeSwitch = true;

        /// <summary>Temperatures of the heater modes, one per mode separated by '#'.</summary>
        [NonSerialized] private String heaterModesTemperature = String.Empty;

        // Tiles of the current temperature, target, mode and time switch.
        [NonSerialized] private Rectangle currentTemperatureArea;
        [NonSerialized] private Rectangle targetTemperatureArea;
        [NonSerialized] private Rectangle modeArea;
        [NonSerialized] private Rectangle timeSwitchArea;

        /// <summary>Sorted copy of the colour segments.</summary>
        [NonSerialized] private readonly List<ColorSegment> sortedColorSegments = new List<ColorSegment>();

        /// <summary>Location of the clock inside the time-switch tile.</summary>
        private static readonly Point ClockLocation = new Point(58, 20);

        private static TemperaturePopup popupInstance;

        /// <summary>One popup is shared by every TemperatureEx and created on first use.</summary>
        internal static TemperaturePopup PopupInstance
        {
            get
            {
                if (popupInstance == null || popupInstance.IsDisposed)
                {
                    popupInstance = new TemperaturePopup();
                    CreatePopupTemperature = true;
                }

                return popupInstance;
            }
        }

        public ConnectionPropertyCollection GetConnectionProperties()
        {
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                mConnectionProperties = new ConnectionPropertyCollection();
                AddConnection("Value", false, SelraTorDataType.Int64, SelraTorDataType.Float64);
                AddConnection("Target", false, SelraTorDataType.Int64, SelraTorDataType.Float64);
                AddConnection("Mode", true, SelraTorDataType.Int64);
                AddConnection("Heating", false, SelraTorDataType.Boolean);
                AddConnection("Cooling", false, SelraTorDataType.Boolean);
                AddConnection("TimeSwitch", true, SelraTorDataType.Boolean);
                AddConnection("Enabled", false, SelraTorDataType.Boolean);
                AddConnection("TemperatureOfModes", true, SelraTorDataType.String);
            }

            return mConnectionProperties;
        }

        private void AddConnection(string name, bool isInput, params SelraTorDataType[] types)
        {
            var con = new ConnectionProperty() { ConnectionString = string.Empty, IsInput = isInput, Description = name, ControlElement = GetType().Name + "." + name };
            foreach (var type in types)
                con.SupportedDataTypes.Add(type);
            mConnectionProperties.Add(con);
        }

        public void ClearConnections()
        {
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }

        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            if (property != null && dragDropItem != null)
                property.SetParameters(dragDropItem);
        }

        private void SendValue(int slot, object value)
        {
            var properties = GetConnectionProperties();
            if (properties.Count > slot && !String.IsNullOrWhiteSpace(properties[slot].ConnectionString))
                ControlValueChanged?.Invoke(this, new SelraTorEventArgs(properties[slot].ConnectionString, value));
        }

        /// <summary>Sends the chosen heater mode.</summary>
        private void SendHeaterMode(int mode) => SendValue(2, (long)mode);

        /// <summary>Sends the time-switch state.</summary>
        private void SendTimeSwitch(bool active) => SendValue(5, active);

        /// <summary>Sends the temperatures of the heater modes.</summary>
        private void SendHeaterModesTemperature(string temperatureOfModes) => SendValue(7, temperatureOfModes);

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Name = "TemperatureEx";
            this.Size = new System.Drawing.Size(SegmentWidth, SegmentHeight);
            this.Font = NORREFEN.SelraTor.Controls.ResourceManager.DrawingSettings.General.FontRegular;
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                ControlValueChanged = null;
                updateEngineThread?.Abort();
                selectModeThread?.Abort();
                resetStateThread?.Abort();
                updateEngineThread = selectModeThread = resetStateThread = null;
                foreach (var image in new[] { segmentImage, backgroundImage, heaterModeImage, timeSwitchImage, arrowsImage })
                    image?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
