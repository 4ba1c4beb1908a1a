/*
 * Resolves the type and assembly names read from a serialized stream to a runtime Type for a
 * formatter. A static event first lets any subscriber change the names. The names read back from
 * the event args then pass through at most one rewrite in an ordered else-if chain, then an
 * optional special-type step. The method joins the resulting type and assembly names into one
 * string and looks it up with Type.GetType.
 */
using NORREFEN.SelraTor.Data.Elements.Events;
using System;
using System.Linq;
using static Module1;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed class ElementSerialzationBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// One shared instance is kept so it can be set as a formatter's binder.
        /// </summary>
        public static ElementSerialzationBinder Instance { get; } = new ElementSerialzationBinder();

        #region Events

        /// <summary>
        /// The event is static, so every subscriber sees every bind in the process, and it is
        /// raised with a null sender.
        /// </summary>
        public static event EventHandler<CustomBindToTypeEventArgs> CustomBindToType;

        #endregion

        #region Handlers

        public override Type BindToType(string assemblyName, string typeName)
        {
            var e = new CustomBindToTypeEventArgs(assemblyName, typeName);
            // Handlers run before any rewriting below, so they see the names as read from the
            // stream.
            CustomBindToType?.Invoke(null, e);
            typeName = e.TypeName;

            if (typeName.Contains(bq<string>(2426661463u)))
            {
                typeName = typeName.Replace(br<string>(1503342681u), bt<string>(2434858617u));
            }
            assemblyName = e.AssemblyName;

            if (assemblyName.Contains(br<string>(1503342681u)))
            {
                assemblyName = assemblyName.Replace(br<string>(1503342681u), br<string>(2911955334u));
            }

            // Only the first matching test in this chain rewrites the type name, so reordering the
            // branches changes which rewrite wins.
            bool hasSharpFX = typeName.Contains(br<string>(4164055470u));
            bool checkSpecialTypes = false;
            if (hasSharpFX)
            {
                typeName = typeName.Replace(br<string>(4164055470u), bt<string>(451396560u));
            }
            else if (!typeName.Contains(bs<string>(1913990065u)) && typeName.Contains(bt<string>(1095269170u)))
            {
                // This branch runs only when one marker is absent and another present; it also
                // sets checkSpecialTypes so the later step can still adjust the name.
                typeName = typeName.Replace(bs<string>(1257586254u), bp<string>(1414423080u));
                checkSpecialTypes = true;
            }
            else if (typeName.Contains(br<string>(1551508472u)))
            {
                typeName = typeName.Replace(br<string>(1551508472u), bt<string>(3917463402u));
            }
            else if (typeName.Contains(bt<string>(4014496179u)))
            {
                typeName = typeName.Replace(bs<string>(843867505u), br<string>(4161345767u));
            }
            else if (typeName.Contains(bt<string>(3855787454u)))
            {
                typeName = typeName.Replace(bq<string>(3630793421u), br<string>(2195812383u));
            }
            else if (typeName.Contains(br<string>(4073962587u)))
            {
                typeName = typeName.Replace(bq<string>(845168373u), bt<string>(460434270u));
            }
            else if (typeName.Contains(bt<string>(1165982828u)))
            {
                typeName = typeName.Replace(bp<string>(2500013263u), bt<string>(3697078729u));
            }
            else if (typeName.Contains(bt<string>(2065596940u)))
            {
                typeName = typeName.Replace(br<string>(1271105089u), bp<string>(4233000266u));
                // Besides renaming, this case ignores the recorded assembly and looks the type up
                // in the executing assembly.
                assemblyName = System.Reflection.Assembly.GetExecutingAssembly().ToString();
            }
            else
            {
                // A name that matches none of the tests reaches the special-type step without a
                // type-name rewrite.
                checkSpecialTypes = true;
            }

            if (checkSpecialTypes)
            {
                // Only the first of these checks that matches applies.
                if (typeName.Contains(bq<string>(983900323u)))
                {
                    // The whole type name is replaced here, not a substring, and the assembly
                    // again becomes the executing one.
                    typeName = bt<string>(4085209837u);
                    assemblyName = System.Reflection.Assembly.GetExecutingAssembly().ToString();
                }
                else if (assemblyName.Contains(br<string>(1777150326u)))
                {
                    // The assembly becomes whichever one holds System.Drawing.Point in the running
                    // process.
                    assemblyName = System.Reflection.Assembly.GetAssembly(typeof(System.Drawing.Point)).ToString();
                }
                else if (typeName.StartsWith(bt<string>(3159276606u), StringComparison.Ordinal))
                {
                    // A fixed prefix is prepended to names with this start.
                    typeName = bp<string>(2600013827u) + typeName;
                }
            }

            // The single-argument Type.GetType returns null when no type matches instead of
            // throwing.
            return Type.GetType(typeName + br<string>(2349615197u) + assemblyName);
        }

        #endregion
    }
}
