using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace NORREFEN.SelraTor.Data.Elements {

	/// <summary>
	/// Class defining state settings base.
	/// </summary>
	[Serializable()]
	public abstract class SettingsBase
	{

		#region Constants

		/// <summary>
		/// Category Data name
		/// </summary>
		protected const string CategoryData = "Data";

		/// <summary>
		/// Category Appearance name
		/// </summary>
		protected const string CategoryAppearance = "Appearance";

		#endregion

		#region Fields

		/// <summary>
		/// The mBackColor field.
		/// </summary>
		protected Color						mBackColor;

		/// <summary>
		/// The mForeColor field.
		/// </summary>
		protected Color						mForeColor;

		/// <summary>
		/// The mBounds field.
		/// </summary>
		protected RectangleF				mBounds;

		/// <summary>
		/// The mLocation field.
		/// </summary>
		protected PointF					mLocation;

		/// <summary>
		/// The mControlPoints field.
		/// </summary>
		protected PointF[]					mControlPoints;

		/// <summary>
		/// The mTag field
		/// </summary>
		[NonSerialized]
		private object						mTag;

        #endregion

        #region Properties

        /// Gets or sets the background color for the object.
        /// <returns>The Color System.Drawing.Color.Transparent, which is the default.</returns>
        [Category(CategoryAppearance)]
        public abstract Color BackColor { get; set; }

        /// Gets or sets the foreground color of the object.
        /// <returns>The ForeColor that is set on a Control object; otherwise, the Equals(Object) if the Equals(Object) is not set.</returns>
        [Category(CategoryAppearance)]
        public abstract Color ForeColor { get; set; }

        /// Gets or sets the connector.
        /// <returns>The connector.</returns>
        [Description("Connector instance."),
            Category(CategoryData)]
        public abstract SelraTorConnector Connector { get; }

        /// Sets the back color to all nested settings.
        /// <param name="color">The color to set.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        public abstract void SetBackColor(Color color, bool recursive = false);

        /// Sets the fore color to all nested settings.
        /// <param name="color">The color.</param>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        public abstract void SetForeColor(Color color, bool recursive = false);

        /// Gets or sets the size and location.
        /// <returns>The bounds.</returns>
        [Category(CategoryData),
            Description("Get or sets the size and location.")]
        public RectangleF Bounds {
			get { return mBounds; }
			set {
				// RectangleF equality compares X, Y, Width and Height exactly. An unchanged value
				// leaves both fields untouched.
				bool unchanged = mBounds == value;

				//change if differ
				if (!unchanged) {
					mBounds = value;
					// Location always mirrors the upper-left corner of Bounds. For example, Bounds
					// (10, 20, 100, 50) gives Location (10, 20).
					mLocation = mBounds.Location;
				}
			}
		}

        /// Gets or sets the location.
        /// <returns>System.Drawing.PointF that represents the upper-left corner of the System.Windows.Forms.Control relative to the upper-left corner of its container.</returns>
        [Category(CategoryData),
            Description("Get or sets the location.")]
        public PointF Location {
			get { return mLocation; }
			set {
				// PointF equality compares X and Y exactly, so a repeated value causes no write.
				bool unchanged = mLocation == value;

				//change if differ
				if (!unchanged) {
					mLocation = value;
					// Moving keeps the size. For example, Bounds (10, 20, 100, 50) with Location
					// set to (5, 5) becomes (5, 5, 100, 50). Derived classes that write mBounds or
					// mLocation directly must keep the two in step themselves.
					mBounds = new RectangleF(mLocation, mBounds.Size);
                }
			}
		}

		/// <summary>
		/// Collection of control point used to draw marks, center box etc.
		/// </summary>
		[Category(CategoryData)]
		public PointF[] ControlPoints {
			get { return mControlPoints; }
			// The array is stored by reference, not copied. Later changes the caller makes to its
			// elements show through here.
			set { mControlPoints = value; }
		}

		/// Gets or sets an object that contains data about the control.
		/// <returns>An System.Object that contains data about the control. The default is null.</returns>
		[Description("Any type derived from the Object class can be assigned to this property. It includes data for the SettingsBase. The default is null."),
			Category("Data")]
		public object Tag {
			// mTag is NonSerialized, so Tag is null after deserialization.
			get { return mTag; }
			set {
				// == on object compares references, so assigning the same instance again is
				// skipped, but an equal separate object replaces it.
				bool unchanged = mTag == value;

				// test if unchanged
				if (unchanged) return;

				//set new value
				mTag = value;
			}
		}
        #endregion

        #region Initializers

        /// Initialize a new instance oof the SettingsBase class.
        protected SettingsBase() { }
        #endregion
    }

}
