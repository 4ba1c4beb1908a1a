/// <summary>
/// Supplies one shared resource customizer, created once when this type initializes.
/// </summary>
class ResourceCustomizerLocator 
{
    internal static readonly Infragistics.Shared.ResourceCustomizer Customizer = new Infragistics.Shared.ResourceCustomizer( );
}
