namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
	using System;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Imaage collection.
	/// </summary>
	[Serializable]
	public class ImageCollection : ObservableCollection<ImageItem> { }
}
