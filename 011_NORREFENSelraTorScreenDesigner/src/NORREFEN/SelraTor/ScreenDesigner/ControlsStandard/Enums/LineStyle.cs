namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums
{
    /// <summary>
    /// How a line is drawn (Drawing.DrawLine): solid, or fading out to the left, to the right or to
    /// both ends. It lives here, beside the drawing helpers, because both libraries use it.
    /// </summary>
    public enum LineStyle
    {
        Solid,
        GradientLeft,
        GradientRight,
        GradientMiddle,
        Header1
    }
}
