/*
 * Displays weather in a skinned screen control. RefreshData copies the location and proxy settings
 * onto the weather service and asks it for an update. Clicks can send the screen viewer to a
 * destination screen and play a sound. Runtime values come in through SetValue: in test mode a
 * numeric value only turns the wind rose, and otherwise a matching output connection either
 * switches Enabled or passes a string to ParseWeatherData. Redraw flags plus Invalidate or
 * PerformUpdate trigger repainting.
 */
using Convert = System.Convert;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Windows.Forms;


namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  public partial class Weather : BaseSkinControl, IControlInterface, IDisposable
  {
    public void RefreshData()
    {
      // The settings are copied onto weatherService before weatherService.RequestUpdate() runs, so
      // it works with the current location and proxy values; when weatherService is null nothing
      // happens.
      if (weatherService != null)
      {
        weatherService.Country = mCountry;
        weatherService.City = mCity;
        weatherService.ZipCode = mZipCode;
        weatherService.ProxyServer = mProxyServer;
        weatherService.ProxyPort = mProxyPort;
        weatherService.ProxyDomain = mProxyDomain;
        weatherService.ProxyUsername = mProxyUsername;
        weatherService.ProxyPassword = mProxyPassword;
        weatherService.RequestUpdate();
      }
    }

    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);
      // The flag is read first, and the sound plays only after any navigation request.
      Boolean playSound = PlayAudioOnClick;
      if (!String.IsNullOrEmpty(mDestinationScreen))
      {
        // Navigation is skipped when there is no screen viewer, but the sound can still play.
        var screenViewer = ScreenViewer;
        if (screenViewer != null)
          screenViewer.SetScreenDestination(mDestinationScreen);
      }
      if (playSound)
        Sound.PlaySound();
    }

    #region IControlInterface
    public void SetDesignAndTestMode(Boolean isTestMode)
    {
      // inTestMode holds the test-mode flag that SetValue checks first.
      if (isTestMode != inTestMode)
        inTestMode = isTestMode;
    }
    // CONNECTIONS
    /// <summary>
    /// Called when the runtime data queue has new data for this control
    /// </summary>
    /// <param name="e">New values</param>
    public void SetValue(Object sender, SelraTorEventArgs e)
    {
      #region Statics
      // When HasValue reports no data, the event is ignored before any other check.
      Boolean hasData = this.HasValue(e);
      if (!hasData)
        return;
      #endregion

      #region Test Value
      if (inTestMode)
      {
        // Only these numeric types are used. Any other value in test mode is dropped by the return
        // below.
        if (e.Value is Byte || e.Value is Int16 || e.Value is Int32 || e.Value is Int64 || e.Value is Double)
        {
          Double val = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);
          // The value is read as a percentage of a full turn and truncated to whole degrees. For
          // example, 50 gives 180, 25 gives 90, and 33 gives 118.8, which becomes 118.
          testWindDirection = (int)((360.0 * val) / 100.0);
          redrawWindRose = true;
          Invalidate();
        }
        return;
      }
      #endregion

      // This reads the field directly, not through GetConnectionProperties. A null or empty
      // collection is not rebuilt here and just ends the call.
      Boolean mHasData = (mConnectionProperties != null && mConnectionProperties.Count > 0);
      if (!mHasData)
        return;

      #region Enabled Value
      // A value has one runtime type, so at most one of the Boolean and string blocks runs per
      // event.
      if (e.Value is Boolean)
      {
        Boolean value = (Boolean)e.Value;
        // Only output connections count, and names are matched without regard to case. The first
        // match applies the value.
        foreach (ConnectionProperty property in mConnectionProperties)
          if (!property.IsInput && String.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
          {
            Enabled = value;
            break;
          }
      }
      #endregion

      #region Weather Data
      String dataAsString = e.Value as String;
      Boolean hasStringData = dataAsString != null;
      if (hasStringData)
      {
        foreach (ConnectionProperty property in mConnectionProperties)
          if (!property.IsInput && String.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
          {
            ParseWeatherData(dataAsString);
            break;
          }
      }
      #endregion
    }
    /// <summary>
    /// Reset control to its state pre runtime or design
    /// </summary>
    public void Reset()
    {
      // Both flags are set so that the next paint rebuilds the weather image and the wind rose.
      redrawWeather = true;
      redrawWindRose = true;
      Invalidate();
    }
    // CONNECTIONS
    /// <summary>
    /// Add or Remove/Change connections using collection editor
    /// </summary>
    [Category("Data")]
    [Browsable(false)]
    [Editor(typeof(CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public ConnectionPropertyCollection ConnectionProperties { get { return GetConnectionProperties(); } set { mConnectionProperties = value; } }
    /// <summary>
    /// Get collection of connections
    /// </summary>
    /// <returns>Collection of connection properties</returns>
    public ConnectionPropertyCollection GetConnectionProperties()
    {
      // Defaults are created lazily. If the setter stores null or an empty collection, the next
      // read replaces it with these two output connections.
      if (mConnectionProperties == null || mConnectionProperties.Count == 0)
      {
        mConnectionProperties = new ConnectionPropertyCollection();
        ConnectionProperty property = new ConnectionProperty();
        property.IsInput = false;
        property.ConnectionString = string.Empty;
        property.Description = global::Module.ao<string>(3358037709u);
        // ControlElement is the runtime type name plus a looked-up suffix, so a subclass gets its
        // own name here.
        property.ControlElement = GetType().Name + global::Module.ap<string>(2394379063u);
        // The first default connection takes Byte values. The second takes String values, which
        // SetValue parses as weather data.
        property.SupportedDataTypes.Add(SelraTorDataType.Byte);
        mConnectionProperties.Add(property);
        property = new ConnectionProperty();
        property.IsInput = false;
        property.ConnectionString = string.Empty;
        property.Description = global::Module.ao<string>(2660041874u);
        property.ControlElement = GetType().Name + global::Module.am<string>(3966391556u);
        property.SupportedDataTypes.Add(SelraTorDataType.String);
        mConnectionProperties.Add(property);
      }
      return mConnectionProperties;
    }
    public void ClearConnections()
    {
      // The work is done by the collection's static helper, which gets the field as it is,
      // possibly null.
      ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
    }
    public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
    {
      // If either argument is null, the property is left unchanged.
      if (property != null)
      {
        Boolean valid = dragDropItem != null;
        if (valid)
          property.SetParameters(dragDropItem);
      }
    }
    #endregion

    /// <summary>
    /// Occurs when the Enabled property value changes.
    /// </summary>
    protected override void OnEnabledChanged(EventArgs e)
    {
      // The forced redraw happens only in the designer. At runtime a change to Enabled relies on
      // the base class alone.
      if (DesignMode)
      {
        redrawWeather = true;
        redrawWindRose = true;
        Invalidate();
      }
      base.OnEnabledChanged(e);
    }

    #region Threadsave
    private void PerformUpdate()
    {
      // Without a window handle, BeginInvoke cannot marshal a call, so the update is skipped.
      if (!IsHandleCreated)
        return;
      Boolean mustInvoke = InvokeRequired;
      // From another thread, the method queues itself on the UI thread without waiting and then
      // runs Refresh there, which repaints at once.
      if (mustInvoke)
        BeginInvoke(new System.Action(PerformUpdate));
      else
        Refresh();
    }
    #endregion
  }
}
