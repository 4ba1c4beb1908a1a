using System.Configuration;
using System.Diagnostics;

namespace NORREFEN.Data.PowerboxManagement.Properties
{
    /// <summary>
    /// User settings of the Powerbox management dialogs: the address of the device last chosen in
    /// FormConnectionDetails.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastDeviceAddress
        {
            get { return (string)this[nameof(LastDeviceAddress)]; }
            set { this[nameof(LastDeviceAddress)] = value; }
        }
    }
}
