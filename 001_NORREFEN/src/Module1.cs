// Stand-in for the hidden-string accessor class of NORREFEN.Common, whose bodies are not in the
// repository. Each accessor returns a stable placeholder made of its own name and number (for
// example "aj1455212122"); the resources looked up under such a key are created under the same
// placeholder (HardwareInfoResources.resx). Nothing is decoded here.
internal static class Module1
{
    internal static T aj<T>(uint id) { return Placeholder<T>(nameof(aj), id); }

    internal static T ak<T>(uint id) { return Placeholder<T>(nameof(ak), id); }

    internal static T al<T>(uint id) { return Placeholder<T>(nameof(al), id); }

    internal static T am<T>(uint id) { return Placeholder<T>(nameof(am), id); }

    internal static T an<T>(uint id) { return Placeholder<T>(nameof(an), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
