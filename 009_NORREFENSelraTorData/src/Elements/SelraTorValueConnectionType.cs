namespace NORREFEN.SelraTor.Data.Elements
{
	using System;

	/// <summary>
	///     Values of <see cref="SelraTorVariable.ConnectionTypeProperty" />.
	/// </summary>
	public static class SelraTorValueConnectionType
	{
		public const String Value = "Value";
	}
}
