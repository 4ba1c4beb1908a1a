namespace NORREFEN.SelraTor.Data;

/// <summary>
/// What ConfigEditor.DrawElements draws. Three versions of the editor named the same six styles
/// differently (this file: All ... Layer; the editor: DrawAll ... DrawFiltered and the names its
/// commands pass; the main window: Default, FilterActive, DrawingSettings); the names of one style
/// share its value, so every caller reaches the style it means.
/// </summary>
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
    Layer,

    /// <summary>Every item of the shown container (also after a container change or new options).</summary>
    DrawAll = All,
    Default = All,
    Draw = All,
    DrawingSettings = All,

    /// <summary>The selected items and the blocks linked to them.</summary>
    DrawDependant = Center,
    Attached = Center,

    /// <summary>The items that pass the filter.</summary>
    DrawFiltered = Filter,
    FilterActive = Filter,

    /// <summary>The items already shown, drawn again (e.g. after names changed).</summary>
    DrawCurrent = Actual,
    Show = Actual,
    NamingOnly = Actual,

    /// <summary>The selected items.</summary>
    DrawSelected = Selected,
    SelectedBlocks = Selected,

    /// <summary>The items of the chosen layers.</summary>
    DrawLayers = Layer,
    Hierarchy = Layer
}
