namespace SelraTor.StructureEditor.Data.Properties
{
    /// <summary>
    /// Toolbar icons of the rich-text notes editor (blank art where the art is missing).
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("SelraTor.StructureEditor.Data.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap Open_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Open_16x16", Culture);

        internal static global::System.Drawing.Bitmap Save_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save_16x16", Culture);

        internal static global::System.Drawing.Bitmap Undo_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Undo_16x16", Culture);

        internal static global::System.Drawing.Bitmap Redo_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Redo_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontBold_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontBold_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontItalic_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontItalic_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontUnderline_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontUnderline_16x16", Culture);

        internal static global::System.Drawing.Bitmap Copy_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Copy_16x16", Culture);

        internal static global::System.Drawing.Bitmap Paste_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Paste_16x16", Culture);

        internal static global::System.Drawing.Bitmap Cut_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Cut_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontAlignLeft_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontAlignLeft_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontAlignCenter_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontAlignCenter_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontAlignRight_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontAlignRight_16x16", Culture);

        internal static global::System.Drawing.Bitmap FontAlignJustify_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("FontAlignJustify_16x16", Culture);

        internal static global::System.Drawing.Bitmap IndentDecrease_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IndentDecrease_16x16", Culture);

        internal static global::System.Drawing.Bitmap IndentIncrease_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("IndentIncrease_16x16", Culture);

        internal static global::System.Drawing.Bitmap ListBullets_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ListBullets_16x16", Culture);

        internal static global::System.Drawing.Bitmap ListNumbers_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ListNumbers_16x16", Culture);
    }
}
