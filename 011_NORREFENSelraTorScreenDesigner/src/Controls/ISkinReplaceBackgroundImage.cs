namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    /// A control whose background image the skin manager replaces by the skin's image of the same key.
    /// </summary>
    public interface ISkinReplaceBackgroundImage
    {
        string ImageKey { get; }

        System.Drawing.Image BackgroundImage { get; set; }
    }
}
