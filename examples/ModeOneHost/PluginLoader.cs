using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NORREFEN.ModeOne.Data;

namespace NORREFEN.Examples.ModeOneHost
{
    /// <summary>
    /// What became of one plug-in.
    /// </summary>
    public enum PluginState
    {
        /// <summary>Initialize returned true: the plug-in added its items.</summary>
        Ready,
        /// <summary>Initialize returned false (for example for want of a licence).</summary>
        Declined,
        /// <summary>The plug-in could not be created or its Initialize threw.</summary>
        Failed
    }

    /// <summary>
    /// One plug-in module found by the <see cref="PluginLoader"/>.
    /// </summary>
    public class PluginInfo
    {
        public string AssemblyFile { get; internal set; }

        public string TypeName { get; internal set; }

        /// <summary>The module's own name, or the type name when the module could not be created.</summary>
        public string Name { get; internal set; }

        public PluginState State { get; internal set; }

        /// <summary>What the module added to the host, or why it failed.</summary>
        public string Details { get; internal set; }

        public IModeOneModule Module { get; internal set; }
    }

    /// <summary>
    /// Loads plug-ins as the MODEone host does: every assembly in a folder that is built against the host
    /// interfaces is loaded, each of its types implementing <see cref="IModeOneModule"/> is created and
    /// initialized with the host.
    /// </summary>
    public static class PluginLoader
    {
        public static List<PluginInfo> Load(string folder, FrmModeOneHost host)
        {
            List<PluginInfo> plugins = new List<PluginInfo>();
            string contract = typeof(IModeOneModule).Assembly.GetName().Name;

            foreach (string file in Directory.GetFiles(folder, "*.dll").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                    if (!assembly.GetReferencedAssemblies().Any(a => a.Name == contract))
                        continue;
                }
                catch (Exception)
                {
                    // Not a .NET assembly, or one that cannot be loaded here: not a plug-in.
                    continue;
                }

                foreach (Type type in FindModules(file).Select(name => assembly.GetType(name)))
                {
                    PluginInfo plugin = new PluginInfo { AssemblyFile = Path.GetFileName(file), TypeName = type.FullName, Name = type.FullName };
                    plugins.Add(plugin);
                    try
                    {
                        plugin.Module = (IModeOneModule)Activator.CreateInstance(type);
                        plugin.Name = plugin.Module.Name;
                        HashSet<object> before = host.TakeSnapshot();
                        bool ready = plugin.Module.Initialize(host);
                        plugin.State = ready ? PluginState.Ready : PluginState.Declined;
                        // The host hands no licence, so that is why a plug-in declines; a declined plug-in is
                        // removed from the host again.
                        plugin.Details = ready ? host.DescribeAdditions(before) : "declined: no licence was handed to it";
                        if (!ready)
                            plugin.Module.Unregister();
                    }
                    catch (Exception ex)
                    {
                        Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                        plugin.State = PluginState.Failed;
                        plugin.Details = "failed: " + cause.GetType().Name + ": " + cause.Message;
                    }
                }
            }
            return plugins;
        }

        /// <summary>
        /// The module types of an assembly, found in an application domain of their own: under Mono,
        /// looking at a type's interfaces sets up its fields, and a type whose fields are WPF types
        /// (the Structure Editor's notes box) would then stay broken for the whole process.
        /// </summary>
        private static string[] FindModules(string file)
        {
            string folder = Path.GetDirectoryName(typeof(PluginLoader).Assembly.Location);
            AppDomain domain = AppDomain.CreateDomain("plug-in scan", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                ModuleFinder finder = (ModuleFinder)domain.CreateInstanceFromAndUnwrap(typeof(ModuleFinder).Assembly.Location, typeof(ModuleFinder).FullName);
                return finder.Find(file);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private sealed class ModuleFinder : MarshalByRefObject
        {
            /// <summary>
            /// Looks at the assembly for reflection only: under Mono that is an image of its own, so what
            /// the look sets up stays out of the assembly that the process runs.
            /// </summary>
            public string[] Find(string file)
            {
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += (sender, e) =>
                {
                    string path = Path.Combine(Path.GetDirectoryName(file), new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(path) ? Assembly.ReflectionOnlyLoadFrom(path) : Assembly.ReflectionOnlyLoad(e.Name);
                };
                return GetTypes(Assembly.ReflectionOnlyLoadFrom(file)).Where(IsModule).Select(t => t.FullName).ToArray();
            }
        }

        private static bool IsModule(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && type.GetInterfaces().Any(i => i.FullName == typeof(IModeOneModule).FullName);
            }
            catch (TypeLoadException)
            {
                // A type whose base type cannot be loaded here (WPF types under Mono) is no plug-in.
                return false;
            }
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types whose dependencies are missing are left out; the others can still be plug-ins.
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
