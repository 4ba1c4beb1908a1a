namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Properties
{
    /// <summary>
    /// Strongly-typed access to the resources of Properties/Resources.resx (blank art where the art is missing).
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture { get; set; }

        public static global::System.Drawing.Bitmap ActionButtonFrame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ActionButtonFrame", Culture);

        public static global::System.Drawing.Bitmap ActionButtonSurface => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ActionButtonSurface", Culture);

        public static global::System.Drawing.Bitmap ArrowDown => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ArrowDown", Culture);

        public static global::System.Drawing.Bitmap ArrowUp => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ArrowUp", Culture);

        public static global::System.Drawing.Bitmap ButtonOff => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonOff", Culture);

        public static global::System.Drawing.Bitmap ButtonOn => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ButtonOn", Culture);

        public static global::System.Drawing.Bitmap CalendarCentury => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CalendarCentury", Culture);

        public static global::System.Drawing.Bitmap CalendarMonth => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CalendarMonth", Culture);

        public static global::System.Drawing.Bitmap CalendarYear => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CalendarYear", Culture);

        public static string CheckBox => ResourceManager.GetString("CheckBox", Culture);

        public static string CheckBoxDefault => ResourceManager.GetString("CheckBoxDefault", Culture);

        public static global::System.Drawing.Bitmap CheckBox_Active => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CheckBox_Active", Culture);

        public static global::System.Drawing.Bitmap CheckBox_Frame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CheckBox_Frame", Culture);

        public static global::System.Drawing.Bitmap Circle => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Circle", Culture);

        public static global::System.Drawing.Bitmap CircleGlow => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CircleGlow", Culture);

        public static global::System.Drawing.Bitmap CircleNormal => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CircleNormal", Culture);

        public static global::System.Drawing.Bitmap CirclePressed => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CirclePressed", Culture);

        public static global::System.Drawing.Bitmap DateTimeFlip => (global::System.Drawing.Bitmap)ResourceManager.GetObject("DateTimeFlip", Culture);

        public static global::System.Drawing.Bitmap Icon_Add_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Add_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_ArrowDown => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_ArrowDown", Culture);

        public static global::System.Drawing.Bitmap Icon_ArrowUp => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_ArrowUp", Culture);

        public static global::System.Drawing.Bitmap Icon_Back_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Back_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Clock_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Clock_64x64", Culture);

        public static global::System.Drawing.Bitmap Icon_Collapse_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Collapse_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Delete_48x48 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Delete_48x48", Culture);

        public static global::System.Drawing.Bitmap Icon_Down_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Down_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Error_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Error_64x64", Culture);

        public static global::System.Drawing.Bitmap Icon_Expand_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Expand_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Antifreeze => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Antifreeze", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Antifreeze_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Antifreeze_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Comfort => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Comfort", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_ComfortPlus => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_ComfortPlus", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_ComfortPlus_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_ComfortPlus_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Comfort_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Comfort_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Economy => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Economy", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Economy_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Economy_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_OutOfHome => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_OutOfHome", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_OutOfHome_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_OutOfHome_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Sleep => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Sleep", Culture);

        public static global::System.Drawing.Bitmap Icon_Heater_Sleep_Small => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Heater_Sleep_Small", Culture);

        public static global::System.Drawing.Bitmap Icon_IndexNotFound => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_IndexNotFound", Culture);

        public static global::System.Drawing.Bitmap Icon_Information_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Information_64x64", Culture);

        public static global::System.Drawing.Bitmap Icon_Light_0 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Light_0", Culture);

        public static global::System.Drawing.Bitmap Icon_Light_100 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Light_100", Culture);

        public static global::System.Drawing.Bitmap Icon_Light_25 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Light_25", Culture);

        public static global::System.Drawing.Bitmap Icon_Light_50 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Light_50", Culture);

        public static global::System.Drawing.Bitmap Icon_Light_75 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Light_75", Culture);

        public static global::System.Drawing.Bitmap Icon_Next_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Next_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Calendar_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Calendar_Background", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Calendar_Color => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Calendar_Color", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Connection_Lost => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Connection_Lost", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Connection_Reconnect => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Connection_Reconnect", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Lock_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Lock_Background", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Lock_Color => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Lock_Color", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Lock_Highlight => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Lock_Highlight", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Server => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Server", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Skin_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Skin_Background", Culture);

        public static global::System.Drawing.Bitmap Icon_Popup_Skin_Color => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Popup_Skin_Color", Culture);

        public static global::System.Drawing.Bitmap Icon_PowerSocket => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_PowerSocket", Culture);

        public static global::System.Drawing.Bitmap Icon_Question_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Question_64x64", Culture);

        public static global::System.Drawing.Bitmap Icon_Radial_Frame_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Radial_Frame_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Ranking => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Ranking", Culture);

        public static global::System.Drawing.Bitmap Icon_Remove_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Remove_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Reset_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Reset_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Tracker => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Tracker", Culture);

        public static global::System.Drawing.Bitmap Icon_Up_35x35 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Up_35x35", Culture);

        public static global::System.Drawing.Bitmap Icon_Warning_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Icon_Warning_64x64", Culture);

        public static global::System.Drawing.Bitmap ProgressBar => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ProgressBar", Culture);

        public static global::System.Drawing.Bitmap RGBControllerBandTracker => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerBandTracker", Culture);

        public static global::System.Drawing.Bitmap RGBControllerBrightness => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerBrightness", Culture);

        public static global::System.Drawing.Bitmap RGBControllerFrame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerFrame", Culture);

        public static global::System.Drawing.Bitmap RGBControllerOn => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerOn", Culture);

        public static global::System.Drawing.Bitmap RGBControllerOnActive => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerOnActive", Culture);

        public static global::System.Drawing.Bitmap RGBControllerRGBW => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerRGBW", Culture);

        public static global::System.Drawing.Bitmap RGBControllerRandom => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerRandom", Culture);

        public static global::System.Drawing.Bitmap RGBControllerRandomActive => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RGBControllerRandomActive", Culture);

        public static global::System.Drawing.Bitmap RadioButton_Active => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RadioButton_Active", Culture);

        public static global::System.Drawing.Bitmap RadioButton_Frame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("RadioButton_Frame", Culture);

        public static global::System.Drawing.Bitmap Raffstore_0_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_0_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_10 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_10", Culture);

        public static global::System.Drawing.Bitmap Raffstore_100 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_100", Culture);

        public static global::System.Drawing.Bitmap Raffstore_10_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_10_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_20 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_20", Culture);

        public static global::System.Drawing.Bitmap Raffstore_20_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_20_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_30 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_30", Culture);

        public static global::System.Drawing.Bitmap Raffstore_30_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_30_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_40 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_40", Culture);

        public static global::System.Drawing.Bitmap Raffstore_40_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_40_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_50 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_50", Culture);

        public static global::System.Drawing.Bitmap Raffstore_50_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_50_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_60 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_60", Culture);

        public static global::System.Drawing.Bitmap Raffstore_60_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_60_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_70 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_70", Culture);

        public static global::System.Drawing.Bitmap Raffstore_70_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_70_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_80 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_80", Culture);

        public static global::System.Drawing.Bitmap Raffstore_80_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_80_Background", Culture);

        public static global::System.Drawing.Bitmap Raffstore_90 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_90", Culture);

        public static global::System.Drawing.Bitmap Raffstore_90_Background => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Raffstore_90_Background", Culture);

        public static global::System.Drawing.Bitmap Ranking => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Ranking", Culture);

        public static global::System.Drawing.Bitmap SensorAirQuality => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SensorAirQuality", Culture);

        public static string SensorBarExAirQuality => ResourceManager.GetString("SensorBarExAirQuality", Culture);

        public static string SensorBarExBrightness => ResourceManager.GetString("SensorBarExBrightness", Culture);

        public static string SensorBarExDewPoint => ResourceManager.GetString("SensorBarExDewPoint", Culture);

        public static string SensorBarExHumidity => ResourceManager.GetString("SensorBarExHumidity", Culture);

        public static string SensorBarExMovement => ResourceManager.GetString("SensorBarExMovement", Culture);

        public static string SensorBarExPressure => ResourceManager.GetString("SensorBarExPressure", Culture);

        public static string SensorBarExTemperature => ResourceManager.GetString("SensorBarExTemperature", Culture);

        public static global::System.Drawing.Bitmap SensorBrightness => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SensorBrightness", Culture);

        public static global::System.Drawing.Bitmap SensorDewPoint => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SensorDewPoint", Culture);

        public static global::System.Drawing.Bitmap SensorHumidity => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SensorHumidity", Culture);

        public static global::System.Drawing.Bitmap SensorMovement => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SensorMovement", Culture);

        public static global::System.Drawing.Bitmap StateButtonDefault => (global::System.Drawing.Bitmap)ResourceManager.GetObject("StateButtonDefault", Culture);

        public static global::System.Drawing.Bitmap SunBlind_0_Degrees => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SunBlind_0_Degrees", Culture);

        public static global::System.Drawing.Bitmap SunBlind_135_Degrees => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SunBlind_135_Degrees", Culture);

        public static global::System.Drawing.Bitmap SunBlind_45_Degrees => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SunBlind_45_Degrees", Culture);

        public static global::System.Drawing.Bitmap SunBlind_90_Degrees => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SunBlind_90_Degrees", Culture);

        public static global::System.Drawing.Bitmap SunBlind_Auto => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SunBlind_Auto", Culture);

        public static global::System.Drawing.Bitmap TabControlFrame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("TabControlFrame", Culture);

        public static global::System.Drawing.Bitmap TabControlSurface => (global::System.Drawing.Bitmap)ResourceManager.GetObject("TabControlSurface", Culture);

        public static global::System.Drawing.Bitmap ThermometerFrame => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ThermometerFrame", Culture);

        public static global::System.Drawing.Bitmap TimeSwitch_64x64 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("TimeSwitch_64x64", Culture);

        public static global::System.Drawing.Bitmap weather_windrose => (global::System.Drawing.Bitmap)ResourceManager.GetObject("weather_windrose", Culture);

        public static global::System.IO.UnmanagedMemoryStream Click => ResourceManager.GetStream("Click", Culture);

        public static string COMMON_CONTROLELEMENT_CAPTION => ResourceManager.GetString("COMMON_CONTROLELEMENT_CAPTION", Culture);

        public static string COMMON_CONTROLELEMENT_VALUE => ResourceManager.GetString("COMMON_CONTROLELEMENT_VALUE", Culture);

        public static string COMMON_DESCRIPTION_CAPTION => ResourceManager.GetString("COMMON_DESCRIPTION_CAPTION", Culture);

        public static string COMMON_DESCRIPTION_VALUE => ResourceManager.GetString("COMMON_DESCRIPTION_VALUE", Culture);

        public static string BACKGROUNDCOLOR_CONTROLELEMENT => ResourceManager.GetString("BACKGROUNDCOLOR_CONTROLELEMENT", Culture);

        public static string BACKGROUNDCOLOR_DESCRIPTION => ResourceManager.GetString("BACKGROUNDCOLOR_DESCRIPTION", Culture);

        public static string FORECOLOR_CONTROLELEMENT => ResourceManager.GetString("FORECOLOR_CONTROLELEMENT", Culture);

        public static string FORECOLOR_DESCRIPTION => ResourceManager.GetString("FORECOLOR_DESCRIPTION", Culture);

        public static string MaximumExceptionText_1 => ResourceManager.GetString("MaximumExceptionText_1", Culture);

        public static string MinimumExceptionText_1 => ResourceManager.GetString("MinimumExceptionText_1", Culture);
    }
}
