namespace SelraTor.ScreenDesigner.ControlsInterface.NoWizardFound
{
    /// <summary>
    /// Stand-in for the hidden-string accessor that WizardResources calls: each call returns a stable
    /// placeholder made of the accessor's name and number (for example "am1234"); nothing is decoded.
    /// </summary>
    internal static class Module
    {
        internal static T aj<T>(uint id) => (T)(object)("aj" + id);
        internal static T ak<T>(uint id) => (T)(object)("ak" + id);
        internal static T al<T>(uint id) => (T)(object)("al" + id);
        internal static T am<T>(uint id) => (T)(object)("am" + id);
    }
}
