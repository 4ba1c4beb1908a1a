namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml.Serialization;

	/// <summary>
	/// Image item.
	/// </summary>
	[Serializable]
	[DesignTimeVisible(true)]
	[TypeConverter("ImageItemTypeConverter")]
	public class ImageItem
	{
		/// <summary>
		/// The image is kept by reference; this class never clones or disposes it.
		/// </summary>
		private Image mImage;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageItem"/> class.
		/// </summary>
		public ImageItem() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageItem"/> class.
		/// </summary>
		/// <param name="image">The image.</param>
		public ImageItem(Image image) : this()
		{
			mImage = image;
		}

		/// <summary>
		/// Gets or sets image.
		/// </summary>
		[Category("Data")]
		[Description("Get or sets image.")]
		[DefaultValue(null)]
		public Image Image
		{
			get { return mImage; }
			set
			{
				// This is a reference comparison, and no change notice is raised, so a collection
				// holding this item does not learn of the new image.
				if (mImage != value)
				{
					mImage = value;
				}
			}
		}
	}
}
