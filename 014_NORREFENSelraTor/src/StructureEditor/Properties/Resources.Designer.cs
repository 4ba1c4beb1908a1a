namespace NORREFEN.SelraTor.StructureEditor.Properties
{
    /// <summary>
    /// Resources of the diagram layer: pooling-mode images, copy/paste icons and messages (blank art where the art is missing).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.StructureEditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap PoolingModeAnd => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeAnd", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeAvg => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeAvg", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeMax => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeMax", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeOr => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeOr", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeNOr => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeNOr", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeConCat => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeConCat", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeSum => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeSum", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeSequence => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeSequence", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeNot => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeNot", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeAny => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeAny", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeMin => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeMin", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeNAnd => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeNAnd", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeInternal => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeInternal", Culture);

        internal static global::System.Drawing.Bitmap PoolingModeUnknown => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PoolingModeUnknown", Culture);

        internal static global::System.Drawing.Bitmap Copy_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Copy_16x16", Culture);

        internal static global::System.Drawing.Bitmap Paste_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Paste_16x16", Culture);

        internal static string MessageEmptyConfigValues => ResourceManager.GetString("MessageEmptyConfigValues", Culture);

        internal static string MessageReservedSystemIdentifier => ResourceManager.GetString("MessageReservedSystemIdentifier", Culture);
    }
}
