[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal class UiResources
{
  private static global::System.Resources.ResourceManager resourceMan;

  private static global::System.Globalization.CultureInfo resourceCulture;

  internal UiResources()
  {
  }

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
  internal static global::System.Resources.ResourceManager ResourceManager
  {
    get
    {
      if (object.ReferenceEquals((object) resourceMan, (object) null))
        resourceMan = new global::System.Resources.ResourceManager(Module.cw<string>(573637040U), typeof (UiResources).Assembly);
      return resourceMan;
    }
  }

  [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
  internal static global::System.Globalization.CultureInfo Culture
  {
    get
    {
      return resourceCulture;
    }
    set
    {
      resourceCulture = value;
    }
  }

  internal static global::System.Drawing.Bitmap CheckAll_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(4255196950U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap CheckNone_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(2833657323U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Clear_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(1462048300U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Collapse_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(3095764534U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap CreateMapping_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(3714776269U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap CreateMapping_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(1829046513U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap EmergencyFlash_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(1577399191U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap EmergencyFlash_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(2354958253U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Expand_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.da<string>(1471769986U), resourceCulture);
    }
  }

  internal static string ExplorerBarGroup
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(843121466U), resourceCulture);
    }
  }

  internal static string ExplorerBarItemOpenText
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(916329799U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap ExportToXLS_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cz<string>(4020676049U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Find_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(871697015U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Find_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cz<string>(1000700783U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap FTPManager_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cz<string>(3550853419U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap FTPManager_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(741487392U), resourceCulture);
    }
  }

  internal static string GetSyslogErrorDownload
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(2678446089U), resourceCulture);
    }
  }

  internal static string GetSyslogFilter
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cw<string>(4113662370U), resourceCulture);
    }
  }

  internal static string GetSyslogSuccess
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(665185437U), resourceCulture);
    }
  }

  internal static string GetSyslogTitle
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(2193375434U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap HeaderBackgroundFill
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(2321032609U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Layer_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.da<string>(2933177910U), resourceCulture);
    }
  }

  internal static string LoadPSTDlgFilter
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(3468379622U), resourceCulture);
    }
  }

  internal static string LoadPSTDlgTitle
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.da<string>(3083616961U), resourceCulture);
    }
  }

  internal static string MessageChooseClientID
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(732591943U), resourceCulture);
    }
  }

  internal static string MessageChooseConfigurationFile
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cw<string>(1054314588U), resourceCulture);
    }
  }

  internal static string MessageClearEventLog
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(1392535507U), resourceCulture);
    }
  }

  internal static string MessageConfigFileBin
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.da<string>(2331421706U), resourceCulture);
    }
  }

  internal static string MessageConnectionLost
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(2584004303U), resourceCulture);
    }
  }

  internal static string MessageDataPacketSize
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(902045430U), resourceCulture);
    }
  }

  internal static string MessageDeactivateAutostart
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.da<string>(4136690318U), resourceCulture);
    }
  }

  internal static string MessageDeleteFiles
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(1202245997U), resourceCulture);
    }
  }

  internal static string MessageDeletingFiles
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(2611545311U), resourceCulture);
    }
  }

  internal static string MessageFileLocked
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(4020844625U), resourceCulture);
    }
  }

  internal static string MessageFilesDownload
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cw<string>(2075039561U), resourceCulture);
    }
  }

  internal static string MessageFilesUpload
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(3976997266U), resourceCulture);
    }
  }

  internal static string MessageInsertFirstFilter
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(337064280U), resourceCulture);
    }
  }

  internal static string MessageKillManagement
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.da<string>(3685373165U), resourceCulture);
    }
  }

  internal static string MessageNoFilter
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(932393845U), resourceCulture);
    }
  }

  internal static string MessageRestartServer
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(1065306923U), resourceCulture);
    }
  }

  internal static string MessageShutdownServer
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(1494315089U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap MIL_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(364396773U), resourceCulture);
    }
  }

  internal static string NotDefined
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cz<string>(2746021171U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap PowerboxManager_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cw<string>(2131582301U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Refresh2_16x16
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cz<string>(1303187180U), resourceCulture);
    }
  }

  internal static global::System.Drawing.Bitmap Refresh2_32x32
  {
    get
    {
      return (global::System.Drawing.Bitmap) UiResources.ResourceManager.GetObject(Module.cx<string>(1142882487U), resourceCulture);
    }
  }

  internal static string TextAllElements
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cw<string>(613216958U), resourceCulture);
    }
  }

  internal static string TextDeleteConfig
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cw<string>(358742499U), resourceCulture);
    }
  }

  internal static string TextDownloadConfig
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cy<string>(3387489915U), resourceCulture);
    }
  }

  internal static string ToolTipMILState
  {
    get
    {
      return UiResources.ResourceManager.GetString(Module.cx<string>(1583441960U), resourceCulture);
    }
  }
}
