namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Properties
{
    /// <summary>
    /// Strongly-typed access to the resources of Properties/Language.resx (blank art where the art is missing).
    /// </summary>
    internal class Language
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Language", typeof(Language).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string HeaterAntifreeze => ResourceManager.GetString("HeaterAntifreeze", Culture);

        internal static string HeaterComfort => ResourceManager.GetString("HeaterComfort", Culture);

        internal static string HeaterComfortPlus => ResourceManager.GetString("HeaterComfortPlus", Culture);

        internal static string HeaterEconomy => ResourceManager.GetString("HeaterEconomy", Culture);

        internal static string HeaterOutOfHome => ResourceManager.GetString("HeaterOutOfHome", Culture);

        internal static string HeaterSleep => ResourceManager.GetString("HeaterSleep", Culture);

        internal static string Light0Percent => ResourceManager.GetString("Light0Percent", Culture);

        internal static string Light100Percent => ResourceManager.GetString("Light100Percent", Culture);

        internal static string Light25Percent => ResourceManager.GetString("Light25Percent", Culture);

        internal static string Light50Percent => ResourceManager.GetString("Light50Percent", Culture);

        internal static string Light75Percent => ResourceManager.GetString("Light75Percent", Culture);

        internal static string LightAuto => ResourceManager.GetString("LightAuto", Culture);

        internal static string PowerSocketAuto => ResourceManager.GetString("PowerSocketAuto", Culture);

        internal static string PowerSocketOff => ResourceManager.GetString("PowerSocketOff", Culture);

        internal static string PowerSocketOn => ResourceManager.GetString("PowerSocketOn", Culture);

        internal static string SunBlind0Degrees => ResourceManager.GetString("SunBlind0Degrees", Culture);

        internal static string SunBlind0Percent => ResourceManager.GetString("SunBlind0Percent", Culture);

        internal static string SunBlind100Percent => ResourceManager.GetString("SunBlind100Percent", Culture);

        internal static string SunBlind135Degrees => ResourceManager.GetString("SunBlind135Degrees", Culture);

        internal static string SunBlind25Percent => ResourceManager.GetString("SunBlind25Percent", Culture);

        internal static string SunBlind45Degrees => ResourceManager.GetString("SunBlind45Degrees", Culture);

        internal static string SunBlind50Percent => ResourceManager.GetString("SunBlind50Percent", Culture);

        internal static string SunBlind75Percent => ResourceManager.GetString("SunBlind75Percent", Culture);

        internal static string SunBlind90Degrees => ResourceManager.GetString("SunBlind90Degrees", Culture);

        internal static string SunBlindAutoDegrees => ResourceManager.GetString("SunBlindAutoDegrees", Culture);

        internal static string Ventilator0Percent => ResourceManager.GetString("Ventilator0Percent", Culture);

        internal static string Ventilator100Percent => ResourceManager.GetString("Ventilator100Percent", Culture);

        internal static string Ventilator20Percent => ResourceManager.GetString("Ventilator20Percent", Culture);

        internal static string Ventilator40Percent => ResourceManager.GetString("Ventilator40Percent", Culture);

        internal static string Ventilator60Percent => ResourceManager.GetString("Ventilator60Percent", Culture);

        internal static string Ventilator80Percent => ResourceManager.GetString("Ventilator80Percent", Culture);

        internal static string VentilatorAuto => ResourceManager.GetString("VentilatorAuto", Culture);
    }
}
