namespace NORREFEN.SelraTor.Data
{
    public enum PasteMode
    {
        /// <summary>
        /// Value 3 covers the case where both internal and external links are pasted.
        /// </summary>
        DesignItems = 0,
        DesignItemsInternalLinks = 1,
        DesignItemsExternalLinks = 2,
        DesignItemsInternalExternalLinks = 3,

        // Names the editors use (same values): a plain paste, and a paste that keeps the links
        // between the pasted blocks.
        Default = DesignItems,
        Insert = DesignItemsInternalLinks,
    }
}
