// Messages of NORREFEN.SelraTor (SelraTor/Resources.resx).
namespace NORREFEN.SelraTor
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
                    resourceMan = new System.Resources.ResourceManager("NORREFEN.SelraTor.Resources", typeof(Resources).Assembly);

                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string FoundPlottingAreaInMetaComponents => ResourceManager.GetString("FoundPlottingAreaInMetaComponents", resourceCulture);
    }
}
