// Stand-in for the hidden-string accessor of this assembly (its body is not in the repository).
// It decodes nothing: each call returns a stable placeholder made of its own name and number,
// e.g. Module1.br<string>(123u) gives "br123".
internal static class Module1
{
    private static T Placeholder<T>(string name, uint id) => (T)(object)(name + id);

    internal static T bp<T>(uint id) => Placeholder<T>(nameof(bp), id);
    internal static T bq<T>(uint id) => Placeholder<T>(nameof(bq), id);
    internal static T br<T>(uint id) => Placeholder<T>(nameof(br), id);
    internal static T bs<T>(uint id) => Placeholder<T>(nameof(bs), id);
    internal static T bt<T>(uint id) => Placeholder<T>(nameof(bt), id);
}
