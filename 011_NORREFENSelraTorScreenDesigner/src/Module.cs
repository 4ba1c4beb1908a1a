/// <summary>
/// Stand-in for the hidden-string accessor of this assembly: each call returns a stable
/// placeholder made of the accessor's name and number (for example "ai1234"); nothing is decoded.
/// </summary>
internal static class Module
{
    internal static T ai<T>(uint id) => Placeholder<T>("ai", id);
    internal static T aj<T>(uint id) => Placeholder<T>("aj", id);
    internal static T ak<T>(uint id) => Placeholder<T>("ak", id);

    private static T Placeholder<T>(string name, uint id) => (T)(object)(name + id);
}
