// Stand-in for the hidden-string accessor class of the Powerbox Manager, whose bodies are not in the
// repository. Each accessor returns a stable placeholder made of its own name and number (for
// example "cw3155134411"); anything looked up under such a key is created under the same
// placeholder. Nothing is decoded here.
internal static class Module
{
    internal static T cw<T>(uint id) { return Placeholder<T>(nameof(cw), id); }

    internal static T cx<T>(uint id) { return Placeholder<T>(nameof(cx), id); }

    internal static T cy<T>(uint id) { return Placeholder<T>(nameof(cy), id); }

    internal static T cz<T>(uint id) { return Placeholder<T>(nameof(cz), id); }

    internal static T da<T>(uint id) { return Placeholder<T>(nameof(da), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
