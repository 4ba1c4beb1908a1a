/// <summary>Names of the options XML that DiagramSettingsDialog writes and ApplyOptions reads.</summary>
internal static class ConfigSettings
{
    /// <summary>The root element of the options.</summary>
    internal const string SettingsNodeName = "Settings";
}
