using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;

namespace NORREFEN.SelraTor.PowerboxManager.Properties
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
  internal sealed class Settings : ApplicationSettingsBase
  {
    private static Settings defaultInstance = (Settings) SettingsBase.Synchronized((SettingsBase) new Settings());

    public static Settings Default
    {
      get
      {
        return Settings.defaultInstance;
      }
    }

    [DebuggerNonUserCode]
    [UserScopedSetting]
    public StringCollection Filters
    {
      get
      {
        return (StringCollection) this[Module.cx<string>(3886100533U)];
      }
      set
      {
        this[Module.cx<string>(3886100533U)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("")]
    public string SelectedFilter
    {
      get
      {
        return (string) this[Module.cy<string>(1422386985U)];
      }
      set
      {
        this[Module.cw<string>(1619806246U)] = (object) value;
      }
    }
  }
}
