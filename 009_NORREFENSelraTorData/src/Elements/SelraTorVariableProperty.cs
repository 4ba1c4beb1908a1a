namespace NORREFEN.SelraTor.Data.Elements
{
	using System;
	using System.ComponentModel;

	/// <summary>
	///     A text setting of a <see cref="SelraTorVariable" /> (its connection type or value handling);
	///     the values it compares to are in <see cref="SelraTorValueConnectionType" /> and
	///     <see cref="SelraTorValueValueHandling" />. Null when not set.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class SelraTorVariableProperty
	{
		public String Value { get; set; }

		public override String ToString() => Value ?? String.Empty;
	}
}
