namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// An interface enabled the specified item to fade.
    /// </summary>
    public interface IFading
    {
        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        float FadingOpacity { get; set; }

    }
}
