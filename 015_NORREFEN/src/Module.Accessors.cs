// Stand-in for the hidden-string accessors of the Structure Editor plug-in, whose bodies are not in
// the repository. Each accessor returns a stable placeholder made of its own name and number (for
// example "t1953254766"); nothing is decoded here.
internal static class Module
{
    internal static T q<T>(uint id) { return Placeholder<T>(nameof(q), id); }

    internal static T r<T>(uint id) { return Placeholder<T>(nameof(r), id); }

    internal static T t<T>(uint id) { return Placeholder<T>(nameof(t), id); }

    internal static T u<T>(uint id) { return Placeholder<T>(nameof(u), id); }

    internal static T v<T>(uint id) { return Placeholder<T>(nameof(v), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
