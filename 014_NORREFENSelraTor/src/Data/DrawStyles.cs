namespace NORREFEN.SelraTor.Data;

public enum DrawStyles
{
    /// <summary>
    /// Members after All count up from zero, so inserting one renumbers every later style.
    /// </summary>
    All = 0,
    Center,
    Filter,
    Actual,
    Selected,
    Layer
}
