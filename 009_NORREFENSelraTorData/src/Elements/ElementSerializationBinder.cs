/*
 * Maps the assembly and type names read from a binary stream to types that can be loaded in this
 * environment. BindToType first lets subscribers of the static CustomBindToType event rewrite both
 * names. It then applies a fixed set of renames and resolves the combined name through
 * Type.GetType. Because the event is static, handlers added once apply to every bind on the shared
 * Instance.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel.Design;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using NORREFEN.Data;
    using NORREFEN.Data.Elements;
    using NORREFEN.Data.Elements.Logging;
    using NORREFEN.SelraTor.Data.Elements.Events;
    
    /// <summary>
    /// Serialization binder addressing problems when binary serializing instances on different environments.
    /// </summary>
    public sealed class ElementSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Fires on custom binding to type, if needed.
        /// </summary>
        public static event EventHandler<CustomBindToTypeEventArgs> CustomBindToType;
        /// <summary>
        /// Gets singleton instance.
        /// </summary>
        public static ElementSerializationBinder Instance { get; } = new ElementSerializationBinder();

        /// <summary>
        /// Binds to type.
        /// </summary>
        /// <param name="assemblyName">Assembly name.</param>
        /// <param name="typeName">Type name.</param>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Subscribers get the raw names with a null sender. From here on the names are read
            // back from the arguments, so whatever they hold after the handlers run replaces the
            // originals.
            CustomBindToTypeEventArgs e = new CustomBindToTypeEventArgs(assemblyName, typeName);
            CustomBindToType?.Invoke(null, e);
            typeName = e.TypeName;

            // This rename sits outside the chain below, so it runs on every call, even when a
            // later branch also matches.
            if (typeName.Contains("DevComponents.DotNetBar") == true)
            {
                typeName = typeName.Replace("DevComponents.DotNetBar.TabItemMouseEventArgs", "System.Windows.Forms.MouseEventArgs");
            }

            assemblyName = e.AssemblyName;

            // The branches form one else-if chain and only the first matching test applies. For
            // example, when the assembly name contains the domain string, no type-name rewrite
            // below happens.
            if (assemblyName.Contains(ApplicationInformation.SelraTorDomain) == true)
            {
                assemblyName = assemblyName.Replace(ApplicationInformation.SelraTorDomain, ApplicationInformation.WelroroDomain);
            }
            else if (typeName.Contains("byte[][]") == true)
            {
                // Array shapes are swapped, e.g. "byte[][]" is read as "byte[,]". Each test needs
                // its exact substring, so "byte[][,]" does not match here and falls to the next
                // branch.
                typeName = typeName.Replace("byte[][]", "byte[,]");
            }
            else if (typeName.Contains("byte[][,]") == true)
            {
                typeName = typeName.Replace("byte[][,]", "byte[,][,]");
            }
            else if (typeName.Contains("System.Byte[,,]") == true)
            {
                typeName = typeName.Replace("System.Byte[,,]", "System.Byte[][,]");
            }
            else if (typeName.Contains("System.Byte[,]") == true)
            {
                typeName = typeName.Replace("System.Byte[,]", "System.Byte[][]");
            }
            else if (typeName.Contains("NORREFEN.Data.Elements.Connector") == true)
            {
                typeName = typeName.Replace("NORREFEN.Data.Elements.Connector", "NORREFEN.Data.Elements.Logging.ConnectorLog");
            }
            else if (typeName.Contains("NORREFEN.Data.Elements.Logging.CarrageReturn") == true)
            {
                typeName = typeName.Replace("NORREFEN.Data.Elements.Logging.CarrageReturn", "NORREFEN.Data.Logging.CarrageReturn");
            }
            else if (typeName.Contains("NORREFEN.Common.Licensing") == true)
            {
                typeName = typeName.Replace("NORREFEN.Common.Licensing", "NORREFEN.Data");
            }
            else if (typeName.Contains("NORREFEN.Data.Elements.Logging.PopupHelper") == true)
            {
                typeName = typeName.Replace("NORREFEN.Data.Elements.Logging.PopupHelper", "NORREFEN.Data.Logging.PopupHelper");
            }
            else if (typeName.Contains("NORREFEN.Data.Licensing") == true)
            {
                typeName = typeName.Replace("NORREFEN.Data.Licensing", "NORREFEN.Data");
                // Besides moving the namespace, the lookup is redirected to the assembly that
                // contains this binder.
                assemblyName = Assembly.GetExecutingAssembly().ToString();
            }
            else if (typeName.Contains("NORREFEN.Data.SelraTor.Shared.PopupHelper") == true)
            {
                // The whole type name is replaced, not just a prefix, and the assembly again
                // becomes this binder's assembly.
                typeName = "NORREFEN.Data.Logging.PopupHelper";
                assemblyName = Assembly.GetExecutingAssembly().ToString();
            }
            else if (assemblyName.Contains("DevComponents.DotNetBar") == true)
            {
                // The type name is kept, but it is resolved against the assembly that defines
                // System.Drawing.Point.
                assemblyName = Assembly.GetAssembly(typeof(System.Drawing.Point)).ToString();
            }
            else if (typeName.StartsWith("Logging.", StringComparison.Ordinal) == true)
            {
                // Relative names are qualified, e.g. "Logging.CarrageReturn" becomes
                // "NORREFEN.Data.Logging.CarrageReturn". The match is ordinal and case-sensitive.
                typeName = "NORREFEN.Data." + typeName;
            }

            // Without throwOnError, Type.GetType returns null for a name it cannot resolve, so an
            // unmapped name yields null rather than an exception.
            Type type = Type.GetType(typeName + ", " + assemblyName);

            return (type);
        }
    }
}
