namespace NORREFEN.SelraTor.Data.Elements
{
	using System;

	/// <summary>
	///     Values of <see cref="SelraTorVariable.ValueHandlingProperty" />: what a link does when its
	///     value is missing or empty.
	/// </summary>
	public static class SelraTorValueValueHandling
	{
		public const String OkIfMissing = "OkIfMissing";

		public const String OkIfEmpty = "OkIfEmpty";

		public const String Continue = "Continue";
	}
}
