// Stand-in for the hidden-string accessor Autoprotect of this assembly (its body is not in the
// repository). It decodes nothing: each call returns a stable placeholder made of its own name
// and number, e.g. Autoprotect.bq<string>(123u) gives "bq123".
namespace MBS.Framework.Visual.Protector.AppCode
{
    internal static class Autoprotect
    {
        private static T Placeholder<T>(string name, uint id) => (T)(object)(name + id);

        internal static T bq<T>(uint id) => Placeholder<T>(nameof(bq), id);
        internal static T br<T>(uint id) => Placeholder<T>(nameof(br), id);
        internal static T bs<T>(uint id) => Placeholder<T>(nameof(bs), id);
        internal static T bt<T>(uint id) => Placeholder<T>(nameof(bt), id);
        internal static T bu<T>(uint id) => Placeholder<T>(nameof(bu), id);
    }
}
