using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace SelraTor.ScreenDesigner.ControlsStandard.Properties
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all resource lookups using this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DialogResultAbort
        {
            get { return ResourceManager.GetString("DialogResultAbort", resourceCulture); }
        }

        internal static string DialogResultCancel
        {
            get { return ResourceManager.GetString("DialogResultCancel", resourceCulture); }
        }

        internal static string DialogResultIgnore
        {
            get { return ResourceManager.GetString("DialogResultIgnore", resourceCulture); }
        }

        internal static string DialogResultNo
        {
            get { return ResourceManager.GetString("DialogResultNo", resourceCulture); }
        }

        internal static string DialogResultOK
        {
            get { return ResourceManager.GetString("DialogResultOK", resourceCulture); }
        }

        internal static string DialogResultRetry
        {
            get { return ResourceManager.GetString("DialogResultRetry", resourceCulture); }
        }

        internal static string DialogResultYes
        {
            get { return ResourceManager.GetString("DialogResultYes", resourceCulture); }
        }

        internal static string PopupConnectionEstablishedHeadline1
        {
            get { return ResourceManager.GetString("PopupConnectionEstablishedHeadline1", resourceCulture); }
        }

        internal static string PopupConnectionEstablishedHeadline2
        {
            get { return ResourceManager.GetString("PopupConnectionEstablishedHeadline2", resourceCulture); }
        }

        internal static string PopupConnectionEstablishedMessage
        {
            get { return ResourceManager.GetString("PopupConnectionEstablishedMessage", resourceCulture); }
        }

        internal static string PopupConnectionLostHeadline1
        {
            get { return ResourceManager.GetString("PopupConnectionLostHeadline1", resourceCulture); }
        }

        internal static string PopupConnectionLostHeadline2
        {
            get { return ResourceManager.GetString("PopupConnectionLostHeadline2", resourceCulture); }
        }

        internal static string PopupConnectionLostMessage
        {
            get { return ResourceManager.GetString("PopupConnectionLostMessage", resourceCulture); }
        }

        internal static string PopupPasswordHeadline1
        {
            get { return ResourceManager.GetString("PopupPasswordHeadline1", resourceCulture); }
        }

        internal static string PopupPasswordHeadline2
        {
            get { return ResourceManager.GetString("PopupPasswordHeadline2", resourceCulture); }
        }

        internal static string PopupPasswordUserHeadline1
        {
            get { return ResourceManager.GetString("PopupPasswordUserHeadline1", resourceCulture); }
        }

        internal static string PopupSkinHeadline1
        {
            get { return ResourceManager.GetString("PopupSkinHeadline1", resourceCulture); }
        }

        internal static string PopupSkinHeadline2
        {
            get { return ResourceManager.GetString("PopupSkinHeadline2", resourceCulture); }
        }

        internal static string PopupSkinNoSkinsAvaiable
        {
            get { return ResourceManager.GetString("PopupSkinNoSkinsAvaiable", resourceCulture); }
        }

        internal static string RGBControllerBrightness
        {
            get { return ResourceManager.GetString("RGBControllerBrightness", resourceCulture); }
        }

        internal static string RGBControllerColor
        {
            get { return ResourceManager.GetString("RGBControllerColor", resourceCulture); }
        }

        internal static string RGBControllerColorBand
        {
            get { return ResourceManager.GetString("RGBControllerColorBand", resourceCulture); }
        }

        internal static string RGBControllerColoring
        {
            get { return ResourceManager.GetString("RGBControllerColoring", resourceCulture); }
        }

        internal static string RGBControllerTimeInterval
        {
            get { return ResourceManager.GetString("RGBControllerTimeInterval", resourceCulture); }
        }

        internal static string SensorBarAirQuality
        {
            get { return ResourceManager.GetString("SensorBarAirQuality", resourceCulture); }
        }

        internal static string SensorBarBrightness
        {
            get { return ResourceManager.GetString("SensorBarBrightness", resourceCulture); }
        }

        internal static string SensorBarDewPoint
        {
            get { return ResourceManager.GetString("SensorBarDewPoint", resourceCulture); }
        }

        internal static string SensorBarExAirQuality
        {
            get { return ResourceManager.GetString("SensorBarExAirQuality", resourceCulture); }
        }

        internal static string SensorBarExBrightness
        {
            get { return ResourceManager.GetString("SensorBarExBrightness", resourceCulture); }
        }

        internal static string SensorBarExDewPoint
        {
            get { return ResourceManager.GetString("SensorBarExDewPoint", resourceCulture); }
        }

        internal static string SensorBarExHumidity
        {
            get { return ResourceManager.GetString("SensorBarExHumidity", resourceCulture); }
        }

        internal static string SensorBarExMovement
        {
            get { return ResourceManager.GetString("SensorBarExMovement", resourceCulture); }
        }

        internal static string SensorBarExPressure
        {
            get { return ResourceManager.GetString("SensorBarExPressure", resourceCulture); }
        }

        internal static string SensorBarExRankingAirQuality0
        {
            get { return ResourceManager.GetString("SensorBarExRankingAirQuality0", resourceCulture); }
        }

        internal static string SensorBarExRankingAirQuality1
        {
            get { return ResourceManager.GetString("SensorBarExRankingAirQuality1", resourceCulture); }
        }

        internal static string SensorBarExRankingAirQuality2
        {
            get { return ResourceManager.GetString("SensorBarExRankingAirQuality2", resourceCulture); }
        }

        internal static string SensorBarExRankingAirQuality3
        {
            get { return ResourceManager.GetString("SensorBarExRankingAirQuality3", resourceCulture); }
        }

        internal static string SensorBarExRankingAirQuality4
        {
            get { return ResourceManager.GetString("SensorBarExRankingAirQuality4", resourceCulture); }
        }

        internal static string SensorBarExRankingBrightness0
        {
            get { return ResourceManager.GetString("SensorBarExRankingBrightness0", resourceCulture); }
        }

        internal static string SensorBarExRankingBrightness1
        {
            get { return ResourceManager.GetString("SensorBarExRankingBrightness1", resourceCulture); }
        }

        internal static string SensorBarExRankingBrightness2
        {
            get { return ResourceManager.GetString("SensorBarExRankingBrightness2", resourceCulture); }
        }

        internal static string SensorBarExRankingBrightness3
        {
            get { return ResourceManager.GetString("SensorBarExRankingBrightness3", resourceCulture); }
        }

        internal static string SensorBarExRankingBrightness4
        {
            get { return ResourceManager.GetString("SensorBarExRankingBrightness4", resourceCulture); }
        }

        internal static string SensorBarExRankingDewPoint0
        {
            get { return ResourceManager.GetString("SensorBarExRankingDewPoint0", resourceCulture); }
        }

        internal static string SensorBarExRankingDewPoint1
        {
            get { return ResourceManager.GetString("SensorBarExRankingDewPoint1", resourceCulture); }
        }

        internal static string SensorBarExRankingDewPoint2
        {
            get { return ResourceManager.GetString("SensorBarExRankingDewPoint2", resourceCulture); }
        }

        internal static string SensorBarExRankingDewPoint3
        {
            get { return ResourceManager.GetString("SensorBarExRankingDewPoint3", resourceCulture); }
        }

        internal static string SensorBarExRankingDewPoint4
        {
            get { return ResourceManager.GetString("SensorBarExRankingDewPoint4", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity0Minus
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity0Minus", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity0Plus
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity0Plus", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity1Minus
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity1Minus", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity1Plus
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity1Plus", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity2
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity2", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity3
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity3", resourceCulture); }
        }

        internal static string SensorBarExRankingHumidity4
        {
            get { return ResourceManager.GetString("SensorBarExRankingHumidity4", resourceCulture); }
        }

        internal static string SensorBarExRankingMovement0
        {
            get { return ResourceManager.GetString("SensorBarExRankingMovement0", resourceCulture); }
        }

        internal static string SensorBarExRankingMovement1
        {
            get { return ResourceManager.GetString("SensorBarExRankingMovement1", resourceCulture); }
        }

        internal static string SensorBarExRankingMovement2
        {
            get { return ResourceManager.GetString("SensorBarExRankingMovement2", resourceCulture); }
        }

        internal static string SensorBarExRankingMovement3
        {
            get { return ResourceManager.GetString("SensorBarExRankingMovement3", resourceCulture); }
        }

        internal static string SensorBarExRankingMovement4
        {
            get { return ResourceManager.GetString("SensorBarExRankingMovement4", resourceCulture); }
        }

        internal static string SensorBarExRankingPressure0
        {
            get { return ResourceManager.GetString("SensorBarExRankingPressure0", resourceCulture); }
        }

        internal static string SensorBarExRankingPressure1
        {
            get { return ResourceManager.GetString("SensorBarExRankingPressure1", resourceCulture); }
        }

        internal static string SensorBarExRankingPressure2
        {
            get { return ResourceManager.GetString("SensorBarExRankingPressure2", resourceCulture); }
        }

        internal static string SensorBarExRankingPressure3
        {
            get { return ResourceManager.GetString("SensorBarExRankingPressure3", resourceCulture); }
        }

        internal static string SensorBarExRankingPressure4
        {
            get { return ResourceManager.GetString("SensorBarExRankingPressure4", resourceCulture); }
        }

        internal static string SensorBarExRankingTemperature0
        {
            get { return ResourceManager.GetString("SensorBarExRankingTemperature0", resourceCulture); }
        }

        internal static string SensorBarExRankingTemperature1
        {
            get { return ResourceManager.GetString("SensorBarExRankingTemperature1", resourceCulture); }
        }

        internal static string SensorBarExRankingTemperature2
        {
            get { return ResourceManager.GetString("SensorBarExRankingTemperature2", resourceCulture); }
        }

        internal static string SensorBarExRankingTemperature3
        {
            get { return ResourceManager.GetString("SensorBarExRankingTemperature3", resourceCulture); }
        }

        internal static string SensorBarExRankingTemperature4
        {
            get { return ResourceManager.GetString("SensorBarExRankingTemperature4", resourceCulture); }
        }

        internal static string SensorBarExTemperature
        {
            get { return ResourceManager.GetString("SensorBarExTemperature", resourceCulture); }
        }

        internal static string SensorBarHumidity
        {
            get { return ResourceManager.GetString("SensorBarHumidity", resourceCulture); }
        }

        internal static string TemperatureExCurrent
        {
            get { return ResourceManager.GetString("TemperatureExCurrent", resourceCulture); }
        }

        internal static string TemperatureExMode
        {
            get { return ResourceManager.GetString("TemperatureExMode", resourceCulture); }
        }

        internal static string TemperatureExPopupHeadline1
        {
            get { return ResourceManager.GetString("TemperatureExPopupHeadline1", resourceCulture); }
        }

        internal static string TemperatureExPopupHeadline2
        {
            get { return ResourceManager.GetString("TemperatureExPopupHeadline2", resourceCulture); }
        }

        internal static string TemperatureExPopupMode
        {
            get { return ResourceManager.GetString("TemperatureExPopupMode", resourceCulture); }
        }

        internal static string TemperatureExPopupSetting
        {
            get { return ResourceManager.GetString("TemperatureExPopupSetting", resourceCulture); }
        }

        internal static string TemperatureExTarget
        {
            get { return ResourceManager.GetString("TemperatureExTarget", resourceCulture); }
        }

        internal static string TemperatureExTimeSwitch
        {
            get { return ResourceManager.GetString("TemperatureExTimeSwitch", resourceCulture); }
        }

        internal static string TemperatureExTimeSwitchOff
        {
            get { return ResourceManager.GetString("TemperatureExTimeSwitchOff", resourceCulture); }
        }

        internal static string TemperatureExTimeSwitchOn
        {
            get { return ResourceManager.GetString("TemperatureExTimeSwitchOn", resourceCulture); }
        }
    }
}
