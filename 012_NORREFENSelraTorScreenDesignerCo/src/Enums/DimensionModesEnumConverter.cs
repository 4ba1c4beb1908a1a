namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	/// <summary>
	/// Converter for dimension modes that limits the values offered for a multi view.
	/// </summary>
	public class DimensionModesEnumConverter : EnumConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DimensionModesEnumConverter"/> class.
		/// </summary>
		/// <param name="type">The type.</param>
		public DimensionModesEnumConverter(Type type) : base(type) { }

		/// <summary>
		/// Returns if has standard values supported.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>Always <c>true</c>.</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Always true, so the property grid offers a drop-down list instead of free text only.
			return true;
		}

		/// <summary>
		/// Gets the standard values.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The standard values.</returns>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// For a MultiView only Custom and Normal are offered; a null context or any other
			// instance falls back to every enum value.
			if (context != null && (context.Instance is MultiView))
			{
				List<DimensionModes> standardValues = new List<DimensionModes>()
				{
					DimensionModes.Custom,
					DimensionModes.Normal
				};
				return new StandardValuesCollection(standardValues);
			}

			return base.GetStandardValues(context);
		}
	}
}
