/// <summary>
/// An on/off state
/// </summary>
internal enum ToggleState : int
{
   /// <summary>
   /// Explicit values keep 0 and 1 stable if members are reordered.
   /// </summary>
   Off = 0,
   On = 1,
}
