namespace NORREFEN.SelraTor.Localization.Texts
{
    /// <summary>Texts of the exceptions the editor throws for wrong arguments.</summary>
    internal static class MessageTexts
    {
        internal const string ARGUMENT_EXCEPTION_LAYER = "No layer given.";
    }
}
