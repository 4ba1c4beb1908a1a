// Stand-in for the hidden-string accessor class of the web portal, whose bodies are not in the
// repository. Each accessor returns a stable placeholder made of its own name and number (for
// example "p575757135"); the resources looked up under such a key are created under the same
// placeholder (ToolbarImages.resx). Nothing is decoded here.
internal static class Module
{
    internal static T o<T>(uint id) { return Placeholder<T>(nameof(o), id); }

    internal static T p<T>(uint id) { return Placeholder<T>(nameof(p), id); }

    internal static T q<T>(uint id) { return Placeholder<T>(nameof(q), id); }

    internal static T r<T>(uint id) { return Placeholder<T>(nameof(r), id); }

    internal static T t<T>(uint id) { return Placeholder<T>(nameof(t), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
