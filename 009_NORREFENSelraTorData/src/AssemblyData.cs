using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// What the <see cref="DummyCompiler"/> needs of one assembly: its name and file version,
    /// the files it references, and the source code of a dummy assembly of the same name and
    /// version.
    /// </summary>
    public sealed class AssemblyData
    {
        private readonly Assembly mAssembly;

        public string Name { get; }

        public string Version { get; }

        /// <summary>
        /// Full paths of the referenced assemblies found beside the application.
        /// </summary>
        public StringCollection References { get; } = new StringCollection();

        /// <summary>
        /// File names of referenced assemblies that are not visible to reflection and must be
        /// taken from the build folder.
        /// </summary>
        public StringCollection SecuredReferences { get; } = new StringCollection();

        /// <summary>
        /// Number of other collected assemblies this one depends on; the compile order.
        /// </summary>
        public int CompilePosition { get; set; }

        public bool IsVisible { get; }

        public bool IsSecured { get; }

        public AssemblyData(Assembly assembly, bool isVisible, bool isSecured)
        {
            mAssembly = assembly ?? throw new ArgumentException(@"assembly");
            IsVisible = isVisible;
            IsSecured = isSecured;

            var name = assembly.GetName();
            Name = name.Name;

            var location = assembly.Location;
            Version = !string.IsNullOrEmpty(location) && File.Exists(location)
                ? FileVersionInfo.GetVersionInfo(location).FileVersion
                : name.Version?.ToString();
        }

        /// <summary>
        /// Loads the referenced assemblies that can be loaded and records their paths; those that
        /// cannot be loaded are recorded as secured references.
        /// </summary>
        public IEnumerable<Assembly> TryGetReferences()
        {
            var result = new List<Assembly>();

            foreach (var reference in mAssembly.GetReferencedAssemblies())
            {
                try
                {
                    var assembly = Assembly.Load(reference);
                    result.Add(assembly);

                    if (!string.IsNullOrEmpty(assembly.Location) && !References.Contains(assembly.Location))
                        References.Add(assembly.Location);
                }
                catch (Exception)
                {
                    var fileName = reference.Name + ".dll";

                    if (!SecuredReferences.Contains(fileName))
                        SecuredReferences.Add(fileName);
                }
            }

            return result;
        }

        /// <summary>
        /// Source of a dummy assembly with this assembly's version and file version.
        /// </summary>
        public string SourceCode
        {
            get
            {
                var version = mAssembly.GetName().Version?.ToString() ?? "1.0.0.0";
                var builder = new StringBuilder();
                builder.AppendLine("[assembly: System.Reflection.AssemblyTitle(\"" + Name + "\")]");
                builder.AppendLine("[assembly: System.Reflection.AssemblyVersion(\"" + version + "\")]");
                builder.AppendLine("[assembly: System.Reflection.AssemblyFileVersion(\"" + (Version ?? version) + "\")]");
                return builder.ToString();
            }
        }

        public override string ToString() => Name;
    }
}
