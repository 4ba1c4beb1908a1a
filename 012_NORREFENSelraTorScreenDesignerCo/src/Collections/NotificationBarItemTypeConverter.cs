/*
 * Lets code serialization rebuild a NotificationBarItem as a call to its public parameterless
 * constructor. Any other value or target type is passed to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    public class NotificationBarItemTypeConverter
        : TypeConverter
    {
        #region Implemented Interface Methods

        public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Adds InstanceDescriptor to the targets the base converter already accepts.
            return ((base.CanConvertTo(context, destinationType)) || (destinationType == typeof(InstanceDescriptor)));
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            if (value is NotificationBarItem)
            {
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The descriptor is marked incomplete (false), so the serializer still writes
                    // the item's properties after the constructor call.
                    var constructor = typeof(NotificationBarItem).GetConstructor(new Type[] { });

                    // Without a public parameterless constructor, conversion falls through to the
                    // base converter.
                    if (constructor != null)
                        return new InstanceDescriptor(constructor, null, false);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        #endregion
    }
}
