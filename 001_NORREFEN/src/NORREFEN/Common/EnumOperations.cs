/*
 * Reads the DescriptionAttribute on an enum member's field by reflection, falling back to the
 * member name, and pairs each value of an enum type with that text.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace NORREFEN.Common
{
	public static class EnumOperations
	{
		#region Methods
		public static string GetDescription(Enum value)
		{
			// A combined flags value or an undefined number has no field of that name, so fi is
			// null and ToString is returned.
			FieldInfo fi = value.GetType().GetField(value.ToString());
			System.ComponentModel.DescriptionAttribute attribute = fi == null ? null : (System.ComponentModel.DescriptionAttribute)fi.GetCustomAttribute(typeof(System.ComponentModel.DescriptionAttribute), false);

			return attribute == null ? value.ToString() : attribute.Description;
		}

		public static IEnumerable<KeyValuePair<Enum, string>> GetValuesWithDescriptions(Type enumType)
		{
			foreach (object item in Enum.GetValues(enumType))
			{
				Enum realItem = (Enum)item;
				string description = GetDescription(realItem);
				yield return new KeyValuePair<Enum, string>(realItem, description);
			}
		}
		#endregion
	}
}
