namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>Names of the control elements that the connections are bound to.</summary>
    internal static class Definitions
    {
        internal static class ControlElement
        {
            internal const string Enable = ".Enable";
            internal const string OutputFeedback = ".OutputFeedback";
        }
    }

    /// <summary>Names of the designer elements of the controls.</summary>
    internal static class EnumDesignerElements
    {
        internal const string COMBOBOX = "ComboBox";
        internal const string ENGINERESULT = ".EngineResult";
        internal const string VALUE = ".Value";
    }

    /// <summary>Descriptions of the item connections.</summary>
    internal static class ConnectionExtension
    {
        internal const string ConnectionDescriptionItemCounter = "Item counter";
        internal const string ConnectionDescriptionItemImpulse = "Item impulse";
        internal const string ConnectionDescriptionItemIndex = "Item index";
        internal const string ConnectionDescriptionItemVisible = "Item visible";
    }

    /// <summary>Texts of the weather conditions.</summary>
    internal static class ControlsResourceStrings
    {
        internal static string ClearDay => "Clear sky";
        internal static string ClearNight => "Clear night";
        internal static string FewCloudsDay => "Few clouds";
        internal static string FewCloudsNight => "Few clouds";
        internal static string Mist => "Mist";
        internal static string OvercastClouds => "Overcast clouds";
        internal static string RainDay => "Rain";
        internal static string RainNight => "Rain";
        internal static string ScatteredClouds => "Scattered clouds";
        internal static string ShowerRainDay => "Shower rain";
        internal static string ShowerRainNight => "Shower rain";
        internal static string Snow => "Snow";
        internal static string Thunderstorm => "Thunderstorm";
    }

    /// <summary>Texts of the temperature popup.</summary>
    internal static class PopupTexts
    {
        internal static string TemperatureExCurrent => "Current";
        internal static string TemperatureExPopupHeadline1 => "Temperature";
        internal static string TemperatureExPopupHeadline2 => "Settings";
        internal static string TemperatureExPopupMode => "Mode";
        internal static string TemperatureExPopupSetting => "Setting";
        internal static string TemperatureExTarget => "Target";
    }

    /// <summary>Texts of the label, the overview chart and its series.</summary>
    internal static class CultureSettings
    {
        internal static string Label_GetConnectionProperties_Payload => "Payload";
        internal static string OverviewChartSeries_Cooler_Name => "Cooler";
        internal static string OverviewChartSeries_Generator_Name => "Generator";
        internal static string OverviewChartSeries_Heater_Name => "Heater";
        internal static string OverviewChartSeries_OverviewChartSeries => "Series ";
        internal static string OverviewChartSeries_OverviewChartSeries2 => string.Empty;
        internal static string OverviewChartSeries_OverviewChartSeries3 => "Series";
        internal static string OverviewChart_Maximum_Maximum_has_to_be_greater_than_minimum => "Maximum has to be greater than minimum";
        internal static string OverviewChart_Minimum_Minimum_has_to_be_less_than_maximum => "Minimum has to be less than maximum";
        internal static string OverviewChart_mCaption_Caption => "Caption";
    }
}

/// <summary>Captions of the RGB controller.</summary>
internal static class ControlTexts
{
    internal static string RGBControllerBrightness => "Brightness";
    internal static string RGBControllerColor => "Color";
    internal static string RGBControllerColorBand => "Color band";
    internal static string RGBControllerColoring => "Coloring";
    internal static string RGBControllerTimeInterval => "Time interval";
}

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>Exception texts of the control properties.</summary>
    internal static class Resource
    {
        internal const string MustBeGreaterThan0 = "Must be greater than 0.";
        internal const string ValueMustBeGreaterThan0 = "Value must be greater than 0.";
    }

    /// <summary>Texts of the designer's action panel.</summary>
    internal static class Strings
    {
        internal const string WizardStateButtonTitle = "State Button Wizard";
    }

    /// <summary>Default texts of the UI elements.</summary>
    internal static class EnumUIElements
    {
        internal const string CAPTION = "Caption";
    }

    /// <summary>Keys of the localized connection descriptions.</summary>
    internal enum EnumResourceLocalizationStrings
    {
        VALUE,
        ENGINERESULT
    }

    /// <summary>Connection descriptions by key (the key's own name where no translation is present).</summary>
    internal static class LocalizationBasis
    {
        internal static string Get(EnumResourceLocalizationStrings key)
        {
            switch (key)
            {
                case EnumResourceLocalizationStrings.VALUE: return "Value";
                case EnumResourceLocalizationStrings.ENGINERESULT: return "Engine result";
                default: return key.ToString();
            }
        }
    }
}
