/*
 * Lets designer code serialization persist a MenuListExItem. CanConvertTo advertises
 * InstanceDescriptor, and ConvertTo answers with the public parameterless constructor, so
 * generated code creates the item with new and then assigns its properties. Other conversions go
 * to the base TypeConverter.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
  public class MenuListExItemTypeConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(
      ITypeDescriptorContext context,
      CultureInfo culture,
      object value,
      Type destinationType)
    {
      if (destinationType == typeof(InstanceDescriptor) && value is MenuListExItem)
      {
        ConstructorInfo constructor = typeof (MenuListExItem).GetConstructor(new Type[0]);
        if ((ConstructorInfo) null != constructor)
          return new InstanceDescriptor((MemberInfo) constructor, (ICollection) null, false);
      }

      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
