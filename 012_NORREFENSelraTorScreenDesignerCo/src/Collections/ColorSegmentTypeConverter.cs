/*
 * Lets the designer's code serializer write a ColorSegment as a call to its parameterless
 * constructor. Any other target type, or a value that is not a ColorSegment, goes to the base
 * TypeConverter.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    public class ColorSegmentTypeConverter : TypeConverter {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return ((destinationType == typeof(InstanceDescriptor))
                        || base.CanConvertTo(context, destinationType));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            // An InstanceDescriptor is produced only when both the target type and the value
            // match.
            if ((destinationType == typeof(InstanceDescriptor))
                        && (value is ColorSegment)) {
                ConstructorInfo info = typeof(ColorSegment).GetConstructor(Type.EmptyTypes);
                if ((info != null)) {
                    // No arguments are passed, and isComplete is false. The serializer therefore
                    // emits a bare constructor call and then writes the remaining properties, such
                    // as Value and Color, as separate assignments.
                    return new InstanceDescriptor(info, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
