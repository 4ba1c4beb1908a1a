namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Events
{
	using System;

	/// <summary>
	/// The -1 initializers never remain, because the only constructor overwrites both indices with
	/// the caller's values, unchecked.
	/// </summary>
	public class SelectedIndexChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets a old index.
		/// </summary>
		public int OldIndex { get; } = -1;

		/// <summary>
		/// Gets a new index.
		/// </summary>
		public int NewIndex { get; } = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectedIndexChangedEventArgs"/> class.
		/// </summary>
		/// <param name="oldIndex">The previous index.</param>
		/// <param name="newIndex">The new index.</param>
		public SelectedIndexChangedEventArgs(int oldIndex, int newIndex)
		{
			this.OldIndex = oldIndex;
			this.NewIndex = newIndex;
		}
	}
}
