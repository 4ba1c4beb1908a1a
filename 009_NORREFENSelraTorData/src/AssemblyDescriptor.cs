using System.IO;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Parts of assembly names and file names used to resolve the assemblies of a project file
    /// (see <see cref="Elements.SelraTorElements.AutomaticAssemblyResolve"/>).
    /// </summary>
    public static class AssemblyDescriptor
    {
        /// <summary>
        /// Separator in front of the version in "Name, Version=1.0.0.0, ...".
        /// </summary>
        public const string VersionToken = "=";

        public const string Comma = ",";

        public const string WildcardDLL = "*.dll";

        public static readonly string BackSlash = Path.DirectorySeparatorChar.ToString();

        public const string ForTheLibrary = "For the library ";

        public const string LibraryCouldNotBeLocated = " no file could be located.";
    }
}
