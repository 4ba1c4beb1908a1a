// Stand-in for the hidden-string accessor of this assembly (its body is not in the repository).
// It decodes nothing: each call returns a stable placeholder made of its own name and number,
// e.g. Module1.u<string>(123u) gives "u123".
internal static class Module1
{
    private static T Placeholder<T>(string name, uint id) => (T)(object)(name + id);

    internal static T u<T>(uint id) => Placeholder<T>(nameof(u), id);
    internal static T v<T>(uint id) => Placeholder<T>(nameof(v), id);
    internal static T w<T>(uint id) => Placeholder<T>(nameof(w), id);
    internal static T z<T>(uint id) => Placeholder<T>(nameof(z), id);
    internal static T aa<T>(uint id) => Placeholder<T>(nameof(aa), id);
}
