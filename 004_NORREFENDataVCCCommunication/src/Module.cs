// Stand-in for the hidden-string accessor that Header.cs calls (its body is not in the repository).
// It decodes nothing: each call returns a stable placeholder made of its own name and number,
// for example "al2000059233".
internal static class Module
{
    internal static T al<T>(uint key)
    {
        return (T)(object)("al" + key);
    }

    internal static T am<T>(uint key)
    {
        return (T)(object)("am" + key);
    }
}
