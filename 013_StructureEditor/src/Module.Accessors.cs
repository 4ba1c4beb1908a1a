// Stand-in for the hidden-string accessors of the Structure Editor control library, whose bodies
// are not in the repository. Each accessor returns a stable placeholder made of its own name and
// number (for example "bp2174196246"); nothing is decoded here.
internal partial class Module
{
    internal static T bp<T>(uint id) { return Placeholder<T>(nameof(bp), id); }

    internal static T bq<T>(uint id) { return Placeholder<T>(nameof(bq), id); }

    internal static T br<T>(uint id) { return Placeholder<T>(nameof(br), id); }

    internal static T bs<T>(uint id) { return Placeholder<T>(nameof(bs), id); }

    internal static T bt<T>(uint id) { return Placeholder<T>(nameof(bt), id); }

    private static T Placeholder<T>(string name, uint id)
    {
        return (T)(object)(name + id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}

// ConnectorEditorForm.Grid.cs calls the same kind of accessors in another form (class bp, method bq
// and so on); these stand-ins return placeholders the same way.
internal static class bp { internal static string bq(uint id) { return nameof(bq) + id.ToString(System.Globalization.CultureInfo.InvariantCulture); } }

internal static class bq { internal static string br(uint id) { return nameof(br) + id.ToString(System.Globalization.CultureInfo.InvariantCulture); } }

internal static class br { internal static string bs(uint id) { return nameof(bs) + id.ToString(System.Globalization.CultureInfo.InvariantCulture); } }

internal static class bs { internal static string bt(uint id) { return nameof(bt) + id.ToString(System.Globalization.CultureInfo.InvariantCulture); } }

internal static class bt { internal static string bu(uint id) { return nameof(bu) + id.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
