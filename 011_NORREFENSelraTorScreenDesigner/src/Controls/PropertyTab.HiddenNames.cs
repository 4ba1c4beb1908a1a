namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    // The property tabs hide properties by name with nameof(Type.Member), also for control types that
    // are not in this library. These declarations name those members for the tabs; they hold nothing
    // else and no control implements them.

    internal interface ControlWithEncosureAndPictureBox
    {
        object Content { get; }
        object ContentLocalizationText { get; }
        object Encosure { get; }
        object Image { get; }
        object ImageAlign { get; }
        object ImageIndex { get; }
        object LoadingImageLocalization { get; }
        object ResolvedLocalizationText { get; }
        object SecondMouseEventLocation { get; }
        object SelectedImageIndex { get; }
        object UnresolvedImageLocalization { get; }
        object UnresolvedLocalizationText { get; }
    }

    internal interface ControlWithDdlb
    {
        object DataObjectList { get; }
        object DdlbLocalizeOptions { get; }
        object Sorted { get; }
    }

    internal interface IDisable
    {
        bool Disable { get; }
    }

    internal interface AreaOverview
    {
        object ForeColor { get; }
        object DrawingFont { get; }
    }

    internal interface UserControlInputArea
    {
        object AnyInvalidMessage { get; }
    }
}
