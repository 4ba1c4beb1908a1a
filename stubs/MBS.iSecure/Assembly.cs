// Stand-in for the MBS iSecure library (not in the repository, served by no registry): the
// members that the parts call, written from their callers. Protected assemblies are not
// supported; plain assemblies are loaded with the framework's loader.
namespace MBS.iSecure
{
    /// <summary>
    /// Loads an assembly file (DummyCompiler of 009, the wizard loader of 013).
    /// </summary>
    public static class Assembly
    {
        public static global::System.Reflection.Assembly LoadFile(string path) =>
            global::System.Reflection.Assembly.LoadFile(path);

        public static global::System.Reflection.Assembly LoadFrom(string assemblyFile) =>
            global::System.Reflection.Assembly.LoadFrom(assemblyFile);
    }
}
