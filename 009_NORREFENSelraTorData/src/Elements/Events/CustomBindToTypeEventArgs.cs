/*
 * Event data naming an assembly and a type to bind to. Both setters throw ArgumentException on
 * null, trim the value, and store null when nothing but whitespace remains. For example, "
 * Foo.Bar " is stored as "Foo.Bar" and "   " is stored as null. Reading back null therefore means
 * a blank value was given, never a null one.
 */
using System;

namespace NORREFEN.SelraTor.Data.Elements.Events {
    public class CustomBindToTypeEventArgs : EventArgs {
        private string mAssemblyName;
        private string mTypeName;

        public string AssemblyName {
            get { return mAssemblyName; }
            set {
                // Check
                if (value == null)
                    throw new ArgumentException(@"Value is null.");

                // Set reduced value
                string reducedValue = value.Trim();
                mAssemblyName = string.IsNullOrWhiteSpace(reducedValue) ? null : reducedValue;
            }
        }

        /// <summary> 
        /// Gets or sets the full name of the type to bind to.
        /// </summary>
        public string TypeName {
            get { return mTypeName; }
            set {
                // Check
                if (value == null)
                    throw new ArgumentException(@"Value is null.");

                // Set reduced value
                string reducedValue = value.Trim();
                mTypeName = string.IsNullOrWhiteSpace(reducedValue) ? null : reducedValue;
            }
        }

        /// <summary>
        /// Both arguments pass through the setters, so a null argument makes construction throw.
        /// </summary>
        public CustomBindToTypeEventArgs(string assemblyName, string typeName) {
            AssemblyName = assemblyName;
            TypeName = typeName;
        }

    }
}
