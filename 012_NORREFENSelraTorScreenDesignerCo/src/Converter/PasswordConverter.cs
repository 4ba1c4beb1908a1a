namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Converter
{
	using System;
	using System.ComponentModel;
	using System.Globalization;

	/// <summary>
	/// Shows a string property as one asterisk per character; for example, "abc" shows as "***".
	/// </summary>
	public sealed class PasswordConverter : StringConverter
	{
		/// <summary>
		/// Return true if source type is string
		/// </summary>
		/// <param name="context">The context</param>
		/// <param name="sourceType">Source type</param>
		/// <returns><c>true</c> if the source type is string.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			// Only strings can be converted back from the grid's text.
			return sourceType == typeof(string);
		}

		/// <summary>
		/// Convert from string to masked string.
		/// </summary>
		/// <param name="context">The context</param>
		/// <param name="culture">Culture</param>
		/// <param name="value">Object value</param>
		/// <param name="destinationType">Destination type</param>
		/// <returns>The converted value.</returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			object newValue;

			// For strings the destination type is not checked, so the result is always the masked
			// string.
			if (value is string sv)
			{
				// convert all string characters to asterisk
				newValue = new string('*', sv.Length);
			}
			else
			{
				// if not string than do the oryginal aproch
				newValue = base.ConvertTo(context, culture, value, destinationType);
			}

			return newValue;
		}

		public PasswordConverter() { }
	}
}
