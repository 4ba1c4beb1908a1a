/*
 * Holds a text label placed in a parent container, with its description, bounds, stacking order,
 * font, alignment and colours. Each setter that changes a value passes the change to Elements, and
 * equal values are mostly ignored. Bounds and Location are kept in step, so setting either one
 * updates the other. BringToFront and SendToBack renumber the ZIndex of every label in the parent.
 * The deserialization callback moves a legacy name into the description.
 */
#region Using

using System;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using NORREFEN.SelraTor.Data.Elements.Events;
using System.Xml.Serialization;

#endregion

namespace NORREFEN.SelraTor.Data.Elements
{
	[Serializable]
	public sealed class SelraTorTextLabel : DesignItem, IDeserializationCallback
	{
		#region Fields

		[Obsolete]
		// ReSharper disable NotAccessedField.Local
		private String mName;
		// ReSharper restore NotAccessedField.Local
		private const Int32 DefaultZIndex = -1000;
		private RectangleF mBounds;
		/// <summary>
		/// Null means never set; ZIndex then reads as DefaultZIndex (-1000).
		/// </summary>
		private Int32? mZIndex;
		private Color mBorderColor;
		private Font mFont = DefaultFont?.Clone() as Font;
		private ContentAlignment mTextAlign = ContentAlignment.MiddleCenter;

		#endregion

		#region Static Properties

		public static String DefaultText => "Label";

		public static SizeF DefaultTextLabelSize => new SizeF(80, 15);

		public static Font DefaultFont => new Font("Arial", 18, FontStyle.Regular);

		public static Color DefaultForeColor = Color.Black;

		public static Color DefaultBackColor => Color.Transparent;

		public static Color DefaultBorderColor => Color.Transparent;

		#endregion

		#region Properties

		[Category("Data")]
		[Description("Get or sets the description.")]
		public override String Description
		{
			get { return mDescription; }
			set
			{
				// Trimming first means "a " and "a" compare equal, so no event is raised for
				// whitespace-only edits.
				if (value != null)
					value = value.Trim();

				if (String.Compare(mDescription, value, StringComparison.Ordinal) != 0)
				{
					String oldValue;

					oldValue = mDescription;
					mDescription = value;
					// The event carries both the old and the new trimmed value.
					Elements.OnValueChanged(new ValueChangedEventArgs<SelraTorTextLabel, String>(this, oldValue, mDescription));
				}
			}
		}

		[Category("Data")]
		public override SelraTorContainer Parent
		{
			get { return mParent; }
			internal set
			{
				if (mParent == value)
					return;

				mParent = value;
				Elements.OnChanged(this, "Duplicated to remove invalid references.");
			}
		}

		[Category("Data")]
		[Description("Get or sets the size and location of TextLabel instance.")]
		public RectangleF Bounds
		{
			get { return mBounds; }
			set
			{
				if (mBounds != value)
				{
					mBounds = value;
					// Keeps mLocation equal to the rectangle's corner so Location reads the same
					// point.
					mLocation = mBounds.Location;

					Elements.OnChanged(this, "Duplicated.");
				}
			}
		}

		[Category("Data")]
		[Description("Get or sets the location of TextLabel instance.")]
		public override PointF Location
		{
			get { return mLocation; }
			set
			{
				Boolean changed;

				changed = mLocation != value;
				if (!changed)
					return;

				mLocation = value;
				// Keeps the size and moves only the corner, so Bounds follows Location.
				mBounds = new RectangleF(mLocation, mBounds.Size);

				Elements.OnChanged(this, "Location moved.");
			}
		}

		[Category("Data")]
		[Description("Get or sets the ZIndex of TextLabel instance. Value must be less than -1.")]
		public Int32 ZIndex
		{
			get { return mZIndex.GetValueOrDefault(DefaultZIndex); }
			set
			{
				if (mZIndex != value)
				{
					mZIndex = value;
					Elements.OnChanged(this, "Duplicated.");
				}
			}
		}

		[DefaultValue(typeof(Font), "Arial, 18pt")]
		[Category("Appearance")]
		[Description("Defines a particular format for text, including font face, size, and style attributes.")]
		public Font Font
		{
			get { return mFont; }
			set
			{
				Boolean changed;

				// A null font becomes a new default font, so the setter never stores null.
				if (value == null)
					value = DefaultFont?.Clone() as Font;

				changed = mFont != value;
				mFont = value;

				if (changed)
					Elements.OnChanged(this, "Font changed.");
			}
		}

		[DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
		[Description("Get or sets a value that indicates the horizontal and vertical alignment of text content.")]
		[Category("Appearance")]
		public ContentAlignment TextAlign
		{
			get { return mTextAlign; }
			set
			{
				if (mTextAlign != value)
				{
					mTextAlign = value;
					Elements.OnChanged(this, "Duplicated.");
				}
			}
		}

		[Category("Appearance")]
		[Description("Get or sets the border color of Label.")]
		public Color BorderColor
		{
			get { return mBorderColor; }
			set
			{
				Boolean unchanged, empty;

				// An empty colour never counts as unchanged, so it is replaced and the change is
				// always reported.
				unchanged = mBorderColor == value && !value.IsEmpty;
				if (unchanged)
					return;

				empty = value.IsEmpty;
				if (empty)
					value = DefaultBorderColor;

				mBorderColor = value;
				Elements.OnChanged(this, "BorderColor changed.");

			}
		}

		#endregion

		#region Constructors and Destructor

		internal SelraTorTextLabel(String description, RectangleF bounds, SelraTorContainer parent) : base(parent)
		{
			Boolean empty;

			mBorderColor = DefaultBorderColor;
			mForeColor = DefaultForeColor;
			mBackColor = DefaultBackColor;
			mDescription = description;

			mBounds = bounds;
			// RectangleF.IsEmpty is true when the width or height is zero or less, and such bounds
			// get the default 80x15 size at the origin.
			empty = mBounds.IsEmpty;
			if (empty)
			{
				mBounds = new RectangleF(new PointF(0, 0), DefaultTextLabelSize);
				// Location comes from the argument in both branches, even when mBounds was reset
				// to the origin.
				mLocation = bounds.Location;
			}
			else
			{
				mLocation = bounds.Location;
			}
		}
		#endregion

		#region Public Methods

		public void BringToFront()
		{
			// Sorted lowest first and then reversed below, so the loop visits the highest ZIndex
			// first.
			var labels = mParent.GetTextLabels().OrderBy(x => x.ZIndex);
			if (labels.Count() < 2)
			{
				return;
			}

			int to = 0;
			foreach (SelraTorTextLabel label in labels.Reverse())
			{
				if (label == this)
				{
					label.ZIndex = DefaultZIndex;
				}
				else
				{
					// Example: A(-1000), B(-1001) and this C(-1002) become A -1001, B -1002 and C
					// -1000, which puts C on top.
					label.ZIndex = DefaultZIndex - ++to;
				}
			}
		}

		public void SendToBack()
		{
			var textLabels = mParent.GetTextLabels().OrderBy(x => x.ZIndex);
			if (textLabels.Count() < 2)
			{
				return;
			}

			int to = 0;
			foreach (SelraTorTextLabel label in textLabels.Reverse())
			{
				if (label == this)
				{
					// With n labels this takes the lowest value, -1000-n+1; the others keep their
					// order starting at -1000.
					label.ZIndex = DefaultZIndex - textLabels.Count() + 1;
				}
				else
				{
					// Postfix increment: the first other label gets -1000, the next -1001.
					label.ZIndex = DefaultZIndex - to++;
				}
			}
		}


		/// <summary>
		/// Copies values straight into the fields, so no change events are raised and Parent is not
		/// copied. The font is copied rather than shared.
		/// </summary>
		public void Clone(SelraTorTextLabel original)
		{
			mForeColor = original.ForeColor;
			mBackColor = original.BackColor;
			mBorderColor = original.BorderColor;
			mDescription = original.Description;
			mFont = original.Font != null ? original.Font.Clone() as Font : DefaultFont?.Clone() as Font;
			mBounds = original.Bounds;
			mLocation = original.Location;
			// Copies the effective value, so an unset source ZIndex becomes an explicit -1000.
			mZIndex = original.ZIndex;
			mTextAlign = original.TextAlign;
		}

		#endregion

		public override String ToString()
		{
			// A blank description shows as a placeholder.
			return String.IsNullOrWhiteSpace(mDescription) ? "[Empty Label]" : mDescription;
		}

		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			// Data that still holds the legacy mName has it moved into the description, and mName
			// is then cleared.
			if (!String.IsNullOrEmpty(mName))
				mDescription = mName;

			mName = null;
		}

	}
}
