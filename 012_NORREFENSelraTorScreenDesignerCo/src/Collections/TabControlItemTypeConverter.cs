/*
 * Lets the designer's code serializer write a TabControlItem as a call to its parameterless
 * constructor, leaving other conversions to the base TypeConverter.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    public class TabControlItemTypeConverter : TypeConverter {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return ((destinationType == typeof(InstanceDescriptor))
                        || base.CanConvertTo(context, destinationType));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if ((destinationType == typeof(InstanceDescriptor))
                        && (value is TabControlItem)) {
                // The empty-argument constructor is picked, not the caption overload. With
                // isComplete false, Caption and other properties are then serialized as separate
                // assignments.
                ConstructorInfo info = typeof(TabControlItem).GetConstructor(Type.EmptyTypes);
                if ((info != null)) {
                    return new InstanceDescriptor(info, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
