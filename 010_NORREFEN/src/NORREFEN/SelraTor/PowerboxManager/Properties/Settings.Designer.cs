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
    // Where the cluster and the discovery are reached. The defaults keep what the code names (the
    // discovery group and port of DeviceDiscovery.Discover; the VCC port and broadcast address
    // that the Communicator uses when none is set); tries and tests point them at this machine.
    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("9841")]
    public int VccPort
    {
      get
      {
        return (int) this[nameof(VccPort)];
      }
      set
      {
        this[nameof(VccPort)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("255.255.255.255")]
    public string BroadcastAddress
    {
      get
      {
        return (string) this[nameof(BroadcastAddress)];
      }
      set
      {
        this[nameof(BroadcastAddress)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("230.1.2.3")]
    public string DiscoveryGroup
    {
      get
      {
        return (string) this[nameof(DiscoveryGroup)];
      }
      set
      {
        this[nameof(DiscoveryGroup)] = (object) value;
      }
    }

    [UserScopedSetting]
    [DebuggerNonUserCode]
    [DefaultSettingValue("9840")]
    public int DiscoveryPort
    {
      get
      {
        return (int) this[nameof(DiscoveryPort)];
      }
      set
      {
        this[nameof(DiscoveryPort)] = (object) value;
      }
    }
  }
}
