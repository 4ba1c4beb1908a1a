// Resources of NORREFEN.SelraTor.Data (Resources.resx). Values the code does not show are their own names.
namespace NORREFEN.SelraTor.Data
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("NORREFEN.SelraTor.Data.Resources", typeof(Resources).Assembly);

                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string Appearance => ResourceManager.GetString("Appearance", resourceCulture);

        internal static string ArgumentCannotBeNull => ResourceManager.GetString("ArgumentCannotBeNull", resourceCulture);

        internal static string ArgumentException_CryptoKeyLength => ResourceManager.GetString("ArgumentException_CryptoKeyLength", resourceCulture);

        internal static string ArgumentException_CryptoVectorLength => ResourceManager.GetString("ArgumentException_CryptoVectorLength", resourceCulture);

        internal static string ArgumentException_StartPositionLastIndex => ResourceManager.GetString("ArgumentException_StartPositionLastIndex", resourceCulture);

        internal static string ArgumentException_StartPositionLesserZero => ResourceManager.GetString("ArgumentException_StartPositionLesserZero", resourceCulture);

        internal static string ArgumentOutOfRangeException_Parameter => ResourceManager.GetString("ArgumentOutOfRangeException_Parameter", resourceCulture);

        internal static string ArgumentQuote => ResourceManager.GetString("ArgumentQuote", resourceCulture);

        internal static string ArgumentQuote2 => ResourceManager.GetString("ArgumentQuote2", resourceCulture);

        internal static string ArgumentQuote3 => ResourceManager.GetString("ArgumentQuote3", resourceCulture);

        internal static string ArgumentQuote4 => ResourceManager.GetString("ArgumentQuote4", resourceCulture);

        internal static string ArgumentSeparator => ResourceManager.GetString("ArgumentSeparator", resourceCulture);

        internal static string ArgumentSeparator2 => ResourceManager.GetString("ArgumentSeparator2", resourceCulture);

        internal static string ArgumentSeparator3 => ResourceManager.GetString("ArgumentSeparator3", resourceCulture);

        internal static string ArgumentSeparator4 => ResourceManager.GetString("ArgumentSeparator4", resourceCulture);

        internal static string ArgumentSeparator5 => ResourceManager.GetString("ArgumentSeparator5", resourceCulture);

        internal static string ContainsCantCheckOnNull => ResourceManager.GetString("ContainsCantCheckOnNull", resourceCulture);

        internal static string CreateLicenseMethodName => ResourceManager.GetString("CreateLicenseMethodName", resourceCulture);

        internal static string Data => ResourceManager.GetString("Data", resourceCulture);

        internal static string DefaultRootSpecifier => ResourceManager.GetString("DefaultRootSpecifier", resourceCulture);

        internal static string ErrorInvalidConnectorName => ResourceManager.GetString("ErrorInvalidConnectorName", resourceCulture);

        internal static string FileNotFoundException => ResourceManager.GetString("FileNotFoundException", resourceCulture);

        internal static string GetHardwareIDMethodName => ResourceManager.GetString("GetHardwareIDMethodName", resourceCulture);

        internal static string GetLicenseStateMethodName => ResourceManager.GetString("GetLicenseStateMethodName", resourceCulture);

        internal static string Layout => ResourceManager.GetString("Layout", resourceCulture);

        internal static string LicenseTypeKey => ResourceManager.GetString("LicenseTypeKey", resourceCulture);

        internal static string LicenseTypeKey2 => ResourceManager.GetString("LicenseTypeKey2", resourceCulture);

        internal static string LicensingApplication => ResourceManager.GetString("LicensingApplication", resourceCulture);

        internal static string LicensingClassName => ResourceManager.GetString("LicensingClassName", resourceCulture);

        internal static string LicensingClassName2 => ResourceManager.GetString("LicensingClassName2", resourceCulture);

        internal static string LicensingContact => ResourceManager.GetString("LicensingContact", resourceCulture);

        internal static string LicensingContact2 => ResourceManager.GetString("LicensingContact2", resourceCulture);

        internal static string LicensingErrorFormat => ResourceManager.GetString("LicensingErrorFormat", resourceCulture);

        internal static string LicensingErrorFormat2 => ResourceManager.GetString("LicensingErrorFormat2", resourceCulture);

        internal static string LicensingGuid => ResourceManager.GetString("LicensingGuid", resourceCulture);

        internal static string LicensingMessage => ResourceManager.GetString("LicensingMessage", resourceCulture);

        internal static string LicensingMessage1 => ResourceManager.GetString("LicensingMessage1", resourceCulture);

        internal static string LicensingMessage2 => ResourceManager.GetString("LicensingMessage2", resourceCulture);

        internal static string LicensingMessage3 => ResourceManager.GetString("LicensingMessage3", resourceCulture);

        internal static string LicensingMessage4 => ResourceManager.GetString("LicensingMessage4", resourceCulture);

        internal static string LicensingMessage5 => ResourceManager.GetString("LicensingMessage5", resourceCulture);

        internal static string LicensingMessage6 => ResourceManager.GetString("LicensingMessage6", resourceCulture);

        internal static string LicensingMessageApplicationTrial => ResourceManager.GetString("LicensingMessageApplicationTrial", resourceCulture);

        internal static string LicensingMessageCreate => ResourceManager.GetString("LicensingMessageCreate", resourceCulture);

        internal static string LicensingMessageCreateError => ResourceManager.GetString("LicensingMessageCreateError", resourceCulture);

        internal static string LicensingMessageDefect => ResourceManager.GetString("LicensingMessageDefect", resourceCulture);

        internal static string LicensingMessageError => ResourceManager.GetString("LicensingMessageError", resourceCulture);

        internal static string LicensingMessageImplicitCast => ResourceManager.GetString("LicensingMessageImplicitCast", resourceCulture);

        internal static string LicensingMessageInvalidJsonStringCharacter => ResourceManager.GetString("LicensingMessageInvalidJsonStringCharacter", resourceCulture);

        internal static string LicensingMessageInvalidOperation => ResourceManager.GetString("LicensingMessageInvalidOperation", resourceCulture);

        internal static string LicensingMessageInvalidPort => ResourceManager.GetString("LicensingMessageInvalidPort", resourceCulture);

        internal static string LicensingMessageJavaScriptError2 => ResourceManager.GetString("LicensingMessageJavaScriptError2", resourceCulture);

        internal static string LicensingMessageKeyName => ResourceManager.GetString("LicensingMessageKeyName", resourceCulture);

        internal static string LicensingMessageLicenseKeyCode => ResourceManager.GetString("LicensingMessageLicenseKeyCode", resourceCulture);

        internal static string LicensingMessageLicenseValid => ResourceManager.GetString("LicensingMessageLicenseValid", resourceCulture);

        internal static string LicensingMessageManagerError => ResourceManager.GetString("LicensingMessageManagerError", resourceCulture);

        internal static string LicensingMessageNoResult => ResourceManager.GetString("LicensingMessageNoResult", resourceCulture);

        internal static string LicensingMessageNonSerializableValue => ResourceManager.GetString("LicensingMessageNonSerializableValue", resourceCulture);

        internal static string LicensingMessageNotSupportedAssembly => ResourceManager.GetString("LicensingMessageNotSupportedAssembly", resourceCulture);

        internal static string LicensingMessageProcessStartFailed => ResourceManager.GetString("LicensingMessageProcessStartFailed", resourceCulture);

        internal static string LicensingMessageRegisterError => ResourceManager.GetString("LicensingMessageRegisterError", resourceCulture);

        internal static string LicensingMessageSystemError => ResourceManager.GetString("LicensingMessageSystemError", resourceCulture);

        internal static string LicensingServiceFlag => ResourceManager.GetString("LicensingServiceFlag", resourceCulture);

        internal static string LicensingServiceMode => ResourceManager.GetString("LicensingServiceMode", resourceCulture);

        internal static string PoolingUnknownMode => ResourceManager.GetString("PoolingUnknownMode", resourceCulture);

        internal static string ProxyDomainSetting => ResourceManager.GetString("ProxyDomainSetting", resourceCulture);

        internal static string ProxyDomainSettingCheck => ResourceManager.GetString("ProxyDomainSettingCheck", resourceCulture);

        internal static string ProxyPasswordSetting => ResourceManager.GetString("ProxyPasswordSetting", resourceCulture);

        internal static string ProxyPasswordSettingCheck => ResourceManager.GetString("ProxyPasswordSettingCheck", resourceCulture);

        internal static string ProxyPasswordSettingValue => ResourceManager.GetString("ProxyPasswordSettingValue", resourceCulture);

        internal static string ProxyPortSetting => ResourceManager.GetString("ProxyPortSetting", resourceCulture);

        internal static string ProxyPortSettingValue => ResourceManager.GetString("ProxyPortSettingValue", resourceCulture);

        internal static string ProxyServerSetting => ResourceManager.GetString("ProxyServerSetting", resourceCulture);

        internal static string ProxyServerSettingCheck => ResourceManager.GetString("ProxyServerSettingCheck", resourceCulture);

        internal static string ProxyUsernameSetting => ResourceManager.GetString("ProxyUsernameSetting", resourceCulture);

        internal static string ProxyUsernameSettingCheck => ResourceManager.GetString("ProxyUsernameSettingCheck", resourceCulture);

        internal static string ProxyUsernameSettingValue => ResourceManager.GetString("ProxyUsernameSettingValue", resourceCulture);
    }
}
