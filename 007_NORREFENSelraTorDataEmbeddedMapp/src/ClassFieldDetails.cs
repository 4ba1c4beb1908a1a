using System;
using System.Threading;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
    /// <summary>
    /// One field of a class that DynamicClassGenerator builds: its type, initial value and, for
    /// strings, the fixed width. DynamicClassGenerator writes the generated name and, with a
    /// packing size, the field's offset in the marshalled class back into it.
    /// </summary>
    public class ClassFieldDetails
    {
        private static int nameCounter;

        public ClassFieldDetails(Type type, object value)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public Type Type { get; private set; }

        public object Value { get; private set; }

        /// <summary>
        /// Fixed width of a string field (ByValTStr SizeConst).
        /// </summary>
        public int SizeConst { get; set; }

        /// <summary>
        /// Offset of the field in the marshalled class.
        /// </summary>
        public int FieldOffset { get; set; }

        /// <summary>
        /// A field name that no other generated field has.
        /// </summary>
        public static string GenerateName()
        {
            return "Field" + Interlocked.Increment(ref nameCounter).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
