/// <summary>
/// Stand-in for the hidden-string accessor of this assembly: each call returns a stable
/// placeholder made of the accessor's name and its key (for example "ai1234" or "Get9EA1..."); nothing is decoded.
/// </summary>
internal static class Module
{
    internal static T am<T>(uint id) => Placeholder<T>("am", id);
    internal static T an<T>(uint id) => Placeholder<T>("an", id);
    internal static T ao<T>(uint id) => Placeholder<T>("ao", id);
    internal static T ap<T>(uint id) => Placeholder<T>("ap", id);
    internal static T aq<T>(uint id) => Placeholder<T>("aq", id);

    internal static string ai(string key) => "ai" + key;
    internal static string Get(string key) => "Get" + key;
    internal static string Request(string key) => "Request" + key;
    internal static string Rq(string key) => "Rq" + key;
    internal static string Ak(string key) => "Ak" + key;
    internal static string GetLocalizedString(string key) => "GetLocalizedString" + key;

    private static T Placeholder<T>(string name, uint id) => (T)(object)(name + id);
}
