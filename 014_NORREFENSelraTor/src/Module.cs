// Stand-in for the hidden-string accessor class of the Structure Editor's diagram layer, whose bodies
// are not in the repository. Each accessor returns a stable placeholder made of its own name and
// number (for example "aa458631593"); nothing is decoded here.
internal static class Module
{
    internal static T aa<T>(uint id) { return Placeholder<T>(nameof(aa), id); }

    internal static T ab<T>(uint id) { return Placeholder<T>(nameof(ab), id); }

    internal static T ac<T>(uint id) { return Placeholder<T>(nameof(ac), id); }

    internal static T ad<T>(uint id) { return Placeholder<T>(nameof(ad), id); }

    internal static T ae<T>(uint id) { return Placeholder<T>(nameof(ae), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
