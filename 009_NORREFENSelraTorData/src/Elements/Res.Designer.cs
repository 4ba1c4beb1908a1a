// Messages of the catalogue import and delete (Res.resx).
namespace NORREFEN.SelraTor.Data.Elements
{
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Res
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        internal Res()
        {
        }

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("NORREFEN.SelraTor.Data.Elements.Res", typeof(Res).Assembly);

                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string str006 => ResourceManager.GetString("str006", resourceCulture);

        internal static string str007 => ResourceManager.GetString("str007", resourceCulture);

        internal static string str008 => ResourceManager.GetString("str008", resourceCulture);
    }
}
