namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Events
{
	using System;

	/// <summary>
	/// Carries the picked preset index exactly as given, with no range check.
	/// </summary>
	public class AddPresetColorEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the index of the color that was picked.
		/// </summary>
		public int PresetIndex { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="AddPresetColorEventArgs"/> class.
		/// </summary>
		/// <param name="index">The index.</param>
		public AddPresetColorEventArgs(int index)
		{
			this.PresetIndex = index;
		}
	}
}
