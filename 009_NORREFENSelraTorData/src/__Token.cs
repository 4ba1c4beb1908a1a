// Stand-in for the hidden-string accessor __Token of this assembly (its body is not in the
// repository). It decodes nothing: g<string>(123L) returns the placeholder "g123".
internal static class __Token
{
    internal static T g<T>(long id) => (T)(object)("g" + id);
}
