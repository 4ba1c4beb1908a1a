/*
 * A skinned two-state button for the screen designer. Value selects whether the on or off image is
 * drawn, and nearly every appearance setter marks the cached bitmap stale through mRedraw and
 * invalidates, so OnPaint rebuilds it through DrawControl. Incoming data arrives through SetValue,
 * which matches the event's connection string against the output entries of the connection
 * collection and maps their positions to the state, the caption and Enabled. User input leaves
 * through OnMouseDown and OnMouseUp, which raise ControlValueChanged on the last collection entry
 * and may switch the screen through DestinationScreen. GetConnectionProperties builds the default
 * four-entry collection on demand, and SetValue, the mouse handlers and the web image properties
 * all rely on its order.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
	using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
	using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
	using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
	using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;

	[Serializable]
	[Category("General")]
	[ToolboxBitmap(typeof(OnOff), "OnOff.ico")]
	[Designer(typeof(ControlDesigner))]
	[Converter("AnAus")]
	public partial class OnOff : BaseSkinControl, IControlInterface, IDisposable
	{
		/// <summary>
		/// When true, DrawControl anchors the images at x = 0 instead of centering them and never
		/// uses nine-slice drawing, and the web text rectangles start after the background width
		/// instead of the state image width. Nothing in this class sets it.
		/// </summary>
		[NonSerialized]
		protected Boolean DrawImageLeft;

		/// <summary>
		/// Once OnMouseUp gets past its guards, it plays the click sound whenever this is true,
		/// even if the click wrote no value and changed no screen. Otherwise a sound needs both
		/// PlayAudioOnClick and an actual action.
		/// </summary>
		[NonSerialized]
		public Boolean PlayAlwaysClickSound;

		/// <summary>
		/// Control-sized bitmap cached by OnPaint. It is disposed and recreated only while mRedraw
		/// is set, so ordinary repaints just copy it. Dispose releases it.
		/// </summary>
		[NonSerialized]
		private Image mBuffer;

		/// <summary>
		/// Stale flag for mBuffer. Setters, resize, load and skin changes set it. OnPaint rebuilds
		/// the buffer through DrawControl when it is true and clears it afterwards. A setter that
		/// sets it without calling Invalidate shows its change only at the next paint requested
		/// some other way.
		/// </summary>
		[NonSerialized]
		private Boolean mRedraw;

		/// <summary>
		/// Counts accepted SetValue calls so that every tenth one forces a redraw even when no
		/// connection matches. Reset puts it back to zero.
		/// </summary>
		[NonSerialized]
		private Int32 mSetValueCounter;

		/// <summary>
		/// Set by a left press and cleared by the matching left release. A second press before the
		/// release raises no event, and a release without a recorded press does nothing.
		/// </summary>
		[NonSerialized]
		private Boolean mMouseDown;

		/// <summary>
		/// Optional tints that replace the skin's active and inactive colors in DrawControl. Each
		/// takes effect only while UseSkin and its matching Use…SkinColor flag are true.
		/// </summary>
		private Nullable<Color> cOverrideActiveSkinColor;
		private Nullable<Color> cOverrideInactiveSkinColor;
		/// <summary>
		/// Current state. OnPaint passes it to DrawControl as drawActive, so true draws the on
		/// image and selects the active caption branch.
		/// </summary>
		private Boolean mValue;
		private Int32 mRotationAngle;
		/// <summary>
		/// Both flags change color selection in DrawControl. Invert swaps the active and inactive
		/// tints and caption colors. Only-active gives the off state the active tint and the
		/// active-state caption branch.
		/// </summary>
		private Boolean mUseInvertColor;
		private Boolean mUseOnlyActiveColor;
		private Boolean mUseEmptyDestinationScreen;

		/// <summary>
		/// In test mode OnMouseDown raises no event and OnMouseUp returns at once. SetValue skips
		/// the connection check and toggles the state on every accepted value.
		/// </summary>
		[NonSerialized]
		private Boolean mIsTestMode;

		/// <summary>
		/// Ordered connection entries, created lazily by GetConnectionProperties. Positions matter:
		/// SetValue maps the first three to state, caption and Enabled, and the mouse handlers
		/// write through the last entry.
		/// </summary>
		private ConnectionPropertyCollection mConnectionProperties;

		/// <summary>
		/// Field initializers have already set the default images and caption colors by now.
		/// InitializeComponent adds the 59 by 38 size and the skin's font, fore color and outline.
		/// </summary>
		public OnOff()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raised with a connection string and a value when the user presses or releases the
		/// control. Dispose drops all handlers.
		/// </summary>
		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public event EventHandler<SelraTorEventArgs> ControlValueChanged;

		/// <summary>
		/// A blank connection string raises nothing, so an entry without a connection never
		/// produces an event. Copying the delegate to a local makes the null check and the call use
		/// the same handler list.
		/// </summary>
		protected virtual void OnControlValueChanged(string connectionString, Object value)
		{
			if (String.IsNullOrWhiteSpace(connectionString))
			{
				return;
			}

			var ev = ControlValueChanged;

			// ReSharper disable once UseNullPropagation
			if (ev == null)
			{
				return;
			}

			ev(this, new SelraTorEventArgs(connectionString, value));
		}
		
		/// <summary>
		/// Only while this is true does DrawControl tint the images with skin or override colors.
		/// The early return keeps an unchanged value from forcing a buffer rebuild.
		/// </summary>
		[DefaultValue(typeof(Boolean), "True")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Expert)]
		public override Boolean UseSkin
		{
			get { return base.UseSkin; }

			set
			{
				if (base.UseSkin == value)
				{
					return;
				}
				base.UseSkin = value;
				mRedraw = true;
				Invalidate();
			}
		}

		/// <summary>
		/// When false, the active color stays null in DrawControl, so the on image gets no tint
		/// unless UseInvertColor moves the inactive color into that slot.
		/// </summary>
		[DefaultValue(typeof(Boolean), "True")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Description("Get or sets mode of using active color.")]
		public Boolean UseActiveSkinColor
		{
			get { return mUseActiveSkinColor; }
			set
			{
				if (mUseActiveSkinColor == value)
				{
					return;
				}

				mUseActiveSkinColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Replaces the skin's active color used to tint the image. Null falls back to the skin
		/// value. It is ignored while UseActiveSkinColor is false.
		/// </summary>
		[DefaultValue(typeof(Nullable<Color>), "null")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Expert)]
		[Description("Get or sets the active color.")]
		public Nullable<Color> OverrideActiveSkinColor
		{
			get { return cOverrideActiveSkinColor; }
			set
			{
				// The value counts as unchanged only when both sides are null or both hold equal
				// Colors. System.Drawing.Color equality also compares the color name, so a named
				// color and the same ARGB built with FromArgb count as a change and trigger a
				// redraw.
				if ((cOverrideActiveSkinColor.HasValue == value.HasValue) && ((cOverrideActiveSkinColor.HasValue == true ? cOverrideActiveSkinColor.GetValueOrDefault() : new System.Drawing.Color()) == (value.HasValue == true ? value.GetValueOrDefault() : new System.Drawing.Color())))
				{
					return;
				}

				cOverrideActiveSkinColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		[DefaultValue(typeof(Boolean), "True")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Description("Get or sets mode of using inactive color.")]
		public Boolean UseInactiveSkinColor
		{
			get { return mUseInactiveSkinColor; }
			set
			{
				if (mUseInactiveSkinColor == value)
				{
					return;
				}

				mUseInactiveSkinColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Inactive counterpart of OverrideActiveSkinColor. It is used only while
		/// UseInactiveSkinColor is true, and null falls back to the skin's inactive color.
		/// </summary>
		[DefaultValue(typeof(Nullable<Color>), "null")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Expert)]
		[Description("Get or sets the active color.")]
		public Nullable<Color> OverrideInactiveSkinColor
		{
			get { return cOverrideInactiveSkinColor; }
			set
			{
				if ((cOverrideInactiveSkinColor.HasValue == value.HasValue) && ((cOverrideInactiveSkinColor.HasValue == true ? cOverrideInactiveSkinColor.GetValueOrDefault() : new System.Drawing.Color()) == (value.HasValue == true ? value.GetValueOrDefault() : new System.Drawing.Color())))
				{
					return;
				}

				cOverrideInactiveSkinColor = value;
				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Setting the state only redraws. No ControlValueChanged is raised, so writes from code
		/// are not sent back to the connection.
		/// </summary>
		[Browsable(false)]
		public Boolean Value
		{
			get { return mValue; }
			set
			{
				if (mValue == value)
				{
					return;
				}

				mValue = value;

				mRedraw = true;

				Invalidate();
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public String DragDropWizard
		{
			get { return null; }   
		}

		/// <summary>
		/// Applied as SmoothingMode in both OnPaint and DrawControl. The setter marks the buffer
		/// stale but does not invalidate, so the new mode appears at the next paint.
		/// </summary>
		[DefaultValueEx(typeof(System.Drawing.Drawing2D.SmoothingMode), "General.DrawingMode")]
		[Category("Appearance")]
		[Description("Get or sets drawing mode.")]
		[ControlUserMode(ControlUserModes.Standard)]
		public override System.Drawing.Drawing2D.SmoothingMode DrawingMode
		{
			get { return base.DrawingMode; }

			set
			{
				if (base.DrawingMode == value)
				{
					return;
				}

				base.DrawingMode = value;

				mRedraw = true;
			}
		}

		/// <summary>
		/// With true, a press sends true and the release sends false through the last connection
		/// entry, giving a momentary signal. With false, the press sends the inverse of Value
		/// (false sends true) and the release sends nothing. Changing this needs no redraw.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[Description("Get or sets a value indicating whether the event is raised on mouse up.")]
		[ControlUserMode(ControlUserModes.Standard)]
		public Boolean ResendEventOnMouseUp
		{
			get { return mResendEventOnMouseUp; }
			set
			{
				if (mResendEventOnMouseUp == value)
				{
					return;
				}

				mResendEventOnMouseUp = value;
			}
		}

		/// <summary>
		/// Compared by reference, so assigning the same instance does nothing while any other
		/// instance redraws. Dispose disposes the image held here along with the control.
		/// </summary>
		[XmlIgnore]
		[Category("Appearance")]
		[Description("Get or sets the on image state.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public virtual Image ImageOn
		{
			get { return mImageOn; }
			set
			{
				if ((mImageOn == value))
				{
					return;
				}

				mImageOn = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Designer reset/serialize pair. The image is serialized only when it differs by reference
		/// from the ButtonOn resource, and reset assigns that resource back.
		/// </summary>
		protected virtual void ResetImageOn()
		{
			ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOn;
		}

		protected virtual Boolean ShouldSerializeImageOn()
		{
			return (ImageOn != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOn);
		}

		/// <summary>
		/// Honoured only when DrawImageLeft is false. The on image is then rendered for
		/// ClientRectangle by DrawNineSliceImage instead of being drawn at its own size and
		/// centered.
		/// </summary>
		[DefaultValue(typeof(Boolean), "False")]
		[Category("Nine Slice")]
		[XmlIgnore]
		[Description("Get or sets the value, whether the nine slice algorithm should be used for the on state.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public Boolean UseNineSliceOn
		{
			get { return mUseNineSliceOn; }
			set
			{
				if (mUseNineSliceOn == value)
				{
					return;
				}
				mUseNineSliceOn = value;
				mRedraw = true;
				Invalidate();
			}
		}
   
		/// <summary>
		/// Drawn while Value is false. The same reference comparison and disposal rules as ImageOn
		/// apply.
		/// </summary>
		[XmlIgnore]
		[Category("Appearance")]
		[Description("Get or sets the off image state.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public virtual Image ImageOff
		{
			get { return mImageOff; }
			set
			{
				if ((mImageOff == value))
				{
					return;
				}

				mImageOff = value;

				mRedraw = true;

				Invalidate();
			}
		}

		[DefaultValue(typeof(Boolean), "False")]
		[Category("Nine Slice")]
		[XmlIgnore]
		[Description("Get or sets the value, whether the nine slice algorithm should be used for the off state.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public Boolean UseNineSliceOff
		{
			get { return mUseNineSliceOff; }
			set
			{
				if (mUseNineSliceOff == value)
				{
					return;
				}
				mUseNineSliceOff = value;
				mRedraw = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Off-state counterpart of the ImageOn reset/serialize pair, using the ButtonOff resource.
		/// </summary>
		protected virtual void ResetImageOff()
		{
			ImageOff = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOff;
		}

		protected virtual Boolean ShouldSerializeImageOff()
		{
			return (ImageOff != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOff);
		}

		/// <summary>
		/// Drawn first, under the state image. It is centered vertically, and horizontally unless
		/// DrawImageLeft is set. It is tinted with the active or inactive background skin color
		/// depending on the color flags. Null means no background.
		/// </summary>
		[XmlIgnore]
		[Category("Appearance")]
		[Description("Get or sets background image.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public virtual Image ImageBackground
		{
			get { return mImageBackground; }
			set
			{
				if ((mImageBackground == value))
				{
					return;
				}

				mImageBackground = value;
				mRedraw = true;
				Invalidate();
			}
		}

		[DefaultValue(typeof(Boolean), "False")]
		[XmlIgnore]
		[Category("Nine Slice")]
		[Description("Get or sets the value, whether the nine slice algorithm should be used for the background image.")]
		[ControlUserMode(ControlUserModes.Extended)]
		public Boolean UseNineSliceBackground
		{
			get { return mUseNineSliceBackground; }
			set
			{
				if (mUseNineSliceBackground == value)
				{
					return;
				}
				mUseNineSliceBackground = value;
				mRedraw = true;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Null is the default, so the image is serialized only when one is set.
		/// </summary>
		protected virtual void ResetImageBackground()
		{
			ImageBackground = null;
		}

		protected virtual Boolean ShouldSerializeImageBackground()
		{
			return (ImageBackground != null);
		}

		/// <summary>
		/// DrawControl rotates around the control center for any value except 0 and 360. For 90 it
		/// moves the origin to (Width/2, Height/2), rotates 90 degrees, and subtracts those offsets
		/// from each draw point. Values such as 720 or -90 are not normalized, so they still go
		/// through the rotation.
		/// </summary>
		[DefaultValue(typeof(Int32), "0")]
		[Category("Appearance")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Description("Get or sets the rotation of the images.")]
        [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
		public Int32 RotationAngle
		{
			get { return mRotationAngle; }

			set
			{
				if (mRotationAngle == value)
				{
					return;
				}

				mRotationAngle = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Ordinal comparison, so a case change redraws, and null and empty count as different even
		/// though DrawControl skips both. SetValue can overwrite the caption from the caption
		/// connection without going through this setter.
		/// </summary>
		[Category("Appearance")]
		[Description("Get or sets the caption.")]
		[DefaultValue(typeof(String), "")]
		[ControlUserMode(ControlUserModes.Standard)]
		public virtual String Caption
		{
			get { return mCaption; }
			set
			{
				if (String.Compare(mCaption, value, StringComparison.Ordinal) == 0)
				{
					return;
				}

				mCaption = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Also swaps the caption colors: the on state uses ForeColor and ForeColorOutline, and the
		/// off state uses the active pair.
		/// </summary>
		[DefaultValue(typeof(Boolean), "False")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Description("Get or sets the state of inverted color.")]
		public Boolean UseInvertColor
		{
			get { return mUseInvertColor; }
			set
			{
				if (mUseInvertColor == value)
				{
					return;
				}

				mUseInvertColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		[DefaultValue(typeof(Boolean), "False")]
		[Category("Override Skin")]
		[ControlUserMode(ControlUserModes.Extended)]
		[Description("Get or sets the state to use only active color.")]
		public Boolean UseOnlyActiveColor
		{
			get { return mUseOnlyActiveColor; }
			set
			{
				if (mUseOnlyActiveColor == value)
				{
					return;
				}

				mUseOnlyActiveColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		[Category("Appearance")]
		[DefaultValueEx(typeof(Font), "OnOff.Font")]
		[Description("Get or sets the FontStyle.")]
		[ControlUserMode(ControlUserModes.Standard)]
		public override Font Font
		{
			get { return base.Font; }
			set
			{
				if (base.Font == value)
				{
					return;
				}

				base.Font = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Caption color for the off state, or for the on state when UseInvertColor is set.
		/// </summary>
		[Category("Appearance")]
		[DefaultValueEx(typeof(Color), "OnOff.ForeColor")]
		[Description("Get or sets the color of the font style.")]
		[ControlUserMode(ControlUserModes.Expert)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }

			set
			{
				if (base.ForeColor == value)
				{
					return;
				}

				base.ForeColor = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Caption color for the on state. It is also used for the off state when
		/// UseOnlyActiveColor is set without inversion.
		/// </summary>
		[DefaultValueEx(typeof(Color), "OnOff.ForeColorActive")]
		[Category("Appearance")]
		[Description("Get or sets the color of the font style in active mode.")]
		[ControlUserMode(ControlUserModes.Expert)]
		public Color ForeColorActive
		{
			get { return cForeColorActive; }

			set
			{
				if (cForeColorActive == value)
				{
					return;
				}

				cForeColorActive = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// Outline partner of ForeColor for DrawStringOutline. It marks the buffer stale without
		/// invalidating.
		/// </summary>
		[DefaultValueEx(typeof(DrawingSettings), "OnOff.ForeColorOutline")]
		[Category("Appearance")]
		[Description("Get or sets the outline forecolor.")]
		[ControlUserMode(ControlUserModes.Expert)]
		public override Color ForeColorOutline
		{
			get { return base.ForeColorOutline; }
			set
			{
				if (base.ForeColorOutline == value)
				{
					return;
				}

				base.ForeColorOutline = value;

				mRedraw = true;
			}
		}

		[DefaultValueEx(typeof(Color), "OnOff.ForeColorOutlineActive")]
		[Category("Appearance")]
		[Description("Get or sets the item forecolor of outline in active mode.")]
		[ControlUserMode(ControlUserModes.Expert)]
		public Color ForeColorOutlineActive
		{
			get { return cForeColorOutlineActive; }

			set
			{
				if (cForeColorOutlineActive == value)
				{
					return;
				}

				cForeColorOutlineActive = value;

				mRedraw = true;

				Invalidate();
			}
		}

		/// <summary>
		/// On release, OnMouseUp asks ScreenViewer to switch to this screen whenever it is not
		/// blank, and counts that as an action for the click sound.
		/// </summary>
		[Category("Destination Screen")]
		[Description("Get or sets the screen destination.")]
		[ControlUserMode(ControlUserModes.Extended)]
        [Editor(typeof(DestinationScreenEditor), typeof(UITypeEditor))]
		public String DestinationScreen
		{
			get { return mDestinationScreen; }

			set
			{
				// The value is trimmed first. The setter returns early only when the trimmed value
				// is non-empty and ordinally equal to the stored one. A whitespace-only value is
				// stored as an empty string.
				value = value.Trim();

				var parameterValid = false;

				if (!String.IsNullOrEmpty(value))
				{
					parameterValid = true;
				}

				var parameterChanged = String.Compare(mDestinationScreen, value, StringComparison.Ordinal) == 0;

				if (parameterChanged && parameterValid)
				{
					return;
				}
				mDestinationScreen = value;
			}
		}

		/// <summary>
		/// Read by OnMouseUp only when DestinationScreen is blank. If no input write happened and
		/// the control has no connections, the viewer then receives an empty destination. This is a
		/// plain field write with no redraw.
		/// </summary>
		[Category("Destination Screen")]
		[Description("Get or sets the behavior of empty destination screen. (true => jump to last active screen)")]
		[DefaultValue(typeof(Boolean), "False")]
		[ControlUserMode(ControlUserModes.Extended)]
		public Boolean UseEmptyDestinationScreen
		{
			get { return mUseEmptyDestinationScreen; }
			set { mUseEmptyDestinationScreen = value; }
		}

		/// <summary>
		/// Passed to DrawStringOutline for the caption. Like DrawingMode, it marks the buffer stale
		/// without invalidating.
		/// </summary>
		[Category("Appearance")]
		[Description("Get or sets the glow effect of font style.")]
		[DefaultValue(typeof(Boolean), "False")]
		[ControlUserMode(ControlUserModes.Expert)]
		public override Boolean ShowGlow
		{
			get { return base.ShowGlow; }

			set
			{
				if (base.ShowGlow == value)
				{
					return;
				}

				base.ShowGlow = value;

				mRedraw = true;
			}
		}

		/// <summary>
		/// Alignment of the caption inside WebTextRectangleOn or WebTextRectangleOff, handed to
		/// DrawStringOutline.
		/// </summary>
		[DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
		[Category("Appearance")]
		[ControlUserMode(ControlUserModes.Standard)]
		[Description("Get or sets the text alignment.")]
		public ContentAlignment TextAlign
		{
			get { return mTextAlign; }
			set
			{
				if (mTextAlign == value)
				{
					return;
				}

				mTextAlign = value;

				mRedraw = true;

				Invalidate();
			} 
		}

		#region web code
		/// <summary>
		/// Each read allocates a new bitmap at the current size and renders the off state into it
		/// through DrawControl. The caller receives a fresh image every time and must dispose it.
		/// </summary>
		[ConverterAttribute("ImageOff")]
		[Category("Appearance")]
		[Browsable(false)]
		[Description("Gets the web image off.")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Serialization(SerializationMode.CustomFormatter)]
		public virtual Image WebImageOff
		{
			get
			{
				var drawCaption = false;

				// The caption is drawn into the image only when the caption connection is unset:
				// with no entries at all, or when entry 1 has a blank connection string. With
				// exactly one entry the caption is left out.
				Boolean hasNoCaptionConnection;
				if (mConnectionProperties == null || mConnectionProperties.Count == 0)
				{
					hasNoCaptionConnection = true;
				}
				else if (mConnectionProperties.Count > 1)
				{
					hasNoCaptionConnection = String.IsNullOrWhiteSpace(mConnectionProperties[1].ConnectionString);
				}
				else
				{
					hasNoCaptionConnection = false;
				}

				if (hasNoCaptionConnection)
				{
					drawCaption = true;
				}

				var bmp = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

				using (var g = Graphics.FromImage(bmp))
				{
					DrawControl(g, false, drawCaption);
				}

				return bmp;
			}
		}

		/// <summary>
		/// Same as WebImageOff but renders the on state. Every read returns a new bitmap.
		/// </summary>
		[ConverterAttribute("ImageOn")]
		[Category("Appearance")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Description("Gets the web image on.")]
		[Serialization(SerializationMode.CustomFormatter)]
		public virtual Image WebImageOn
		{
			get
			{
				var drawCaption = false;

				Boolean hasNoCaptionConnection;
				if (mConnectionProperties == null || mConnectionProperties.Count == 0)
				{
					hasNoCaptionConnection = true;
				}
				else if (mConnectionProperties.Count > 1)
				{
					hasNoCaptionConnection = String.IsNullOrWhiteSpace(mConnectionProperties[1].ConnectionString);
				}
				else
				{
					hasNoCaptionConnection = false;
				}

				if (hasNoCaptionConnection)
				{
					drawCaption = true;
				}

				var bmp = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

				using (var g = Graphics.FromImage(bmp))
				{
					DrawControl(g, true, drawCaption);
				}

				return bmp;
			}
		}

		/// <summary>
		/// Text area to the right of the image plus a 3 pixel gap. A 32 pixel wide ImageOn with
		/// Width 100 gives X 35, width 65 and full height. With DrawImageLeft the background width
		/// is used instead. DrawControl shifts it by the rotation offset before drawing the
		/// caption.
		/// </summary>
		[Serialization(SerializationMode.CustomFormatter)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Gets the text rectangle of state on.")]
		[Category("Appearance")]
		[Browsable(false)]
		public Rectangle WebTextRectangleOn
		{
			get
			{
				var result = new Rectangle(0, 0, Width, Height);

				var left = 0;

				if (DrawImageLeft == false)
				{
					if (mImageOn != null)
					{
						left = mImageOn.Width + 3;
					}
					else
					{
						left = 3;
					}
				}
				else if (mImageBackground != null)
				{
					left = mImageBackground.Width + 3;
				}
				else
				{
					left = 3;
				}

				result = new Rectangle(left, 0, Width - left, Height);

				return result;
			}
		}

		/// <summary>
		/// Off-state counterpart based on ImageOff. Without an image only the 3 pixel margin
		/// remains, giving X 3 and width Width - 3.
		/// </summary>
		[Serialization(SerializationMode.CustomFormatter)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Description("Gets the text rectangle of state off.")]
		[Browsable(false)]
		[Category("Appearance")]
		public Rectangle WebTextRectangleOff
		{
			get
			{
				var result = new Rectangle(0, 0, Width, Height);

				var left = 0;

				if (DrawImageLeft == false)
				{
					if (mImageOff == null)
					{
						left = 3;
					}
					else
					{
						left = mImageOff.Width + 3;
					}
				}
				else if (mImageBackground == null)
				{
					left = 3;
				}
				else
				{
					left = mImageBackground.Width + 3;
				}

				result = new Rectangle(left, 0, Width - left, Height);

				return result;
			}
		}

		/// <summary>
		/// Only stores the flag and does not redraw. The mouse handlers and SetValue read it on
		/// their next call.
		/// </summary>
		public void SetDesignAndTestMode(Boolean isTestMode)
		{
			if (mIsTestMode == isTestMode)
			{
				return;
			}

			mIsTestMode = isTestMode;
		}

		/// <summary>
		/// Handler for incoming values. The event is dropped unless
		/// ConnectionPropertyExtension.HasValue accepts it for this control, and outside test mode
		/// the control must also report connections.
		/// </summary>
		public virtual void SetValue(Object sender, SelraTorEventArgs e)
		{
			if (NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionPropertyExtension.HasValue(this, e) == false)
			{
				return;
			}

			var isTestMode = mIsTestMode;

			if (isTestMode == false)
			{
				if (NORREFEN.SelraTor.ScreenDesigner.DragDrop.ConnectionPropertyExtension.HasConnections(this) == false)
				{
					return;
				}
			}

			{
				Boolean parseResult;

				// Only String, Int64, Double and Boolean payloads go further. Anything else,
				// including null, is ignored before the counter moves.
				if (e.Value is String)
				{
					parseResult = true;
				}
				else if (e.Value is Int64)
				{
					parseResult = true;
				}
				else if (e.Value is Double)
				{
					parseResult = true;
				}
				else if (e.Value is Boolean)
				{
					parseResult = true;
				}
				else
				{
					parseResult = false;
				}

				if (parseResult == false)
				{
					return;
				}
			}

			// The counter is read before it is incremented, so the 1st, 11th, 21st accepted calls
			// repaint even when no entry below matches.
			if ((mSetValueCounter % 10) == 0)
			{
				mRedraw = true;
				Invalidate();
			}

			++mSetValueCounter;

			// In test mode the state is toggled for every accepted value before any connection is
			// matched, to simulate changes. A Boolean on the value connection then overwrites it,
			// so the toggle only persists when no output connection matches or the value is not
			// Boolean. Outside test mode only the value connection changes the state.
			if (isTestMode)
			{
				mValue = !mValue;
			}

			// Position of the entry in the whole collection, incremented in finally so skipped
			// input entries and non-matching entries still advance it. Position 0 sets the state,
			// 1 the caption and 2 Enabled; later positions have no effect here.
			var controlElement = 0;

			foreach (var property in mConnectionProperties)
			{
				try
				{
					if (property.IsInput == true)
					{
						continue;
					}

					// Case-insensitive match, so one incoming value can drive several entries that
					// share a connection string.
					var compareResult = String.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase);

					if (compareResult != 0)
					{
						continue;
					}

					switch (controlElement)
					{
						case 0:
							{
								if (e.Value is Boolean)
								{
									mValue = (Boolean)e.Value;

									mRedraw = true;
									Invalidate();
								}
								break;
							}
						case 1:
							{
								// Any accepted type becomes caption text through ToString, so a
								// Double is formatted with the current culture. This bypasses the
								// Caption setter.
								mCaption = e.Value.ToString();

								mRedraw = true;
								Invalidate();
								break;
							}
						case 2:
							{
								// Non-Boolean values for this position are ignored. An Enabled
								// change goes through OnEnabledChanged, which redraws outside
								// design mode.
								if (e.Value is Boolean)
								{
									Enabled = (Boolean)e.Value;
								}
								break;
							}
					}
				}
				finally
				{
					++controlElement;
				}
			}
		}

		/// <summary>
		/// Returns to the off state and zeroes the counter, so the next accepted SetValue forces a
		/// redraw again. Caption and Enabled keep their last values.
		/// </summary>
		public void Reset()
		{
			mValue = false;
			mSetValueCounter = 0;

			mRedraw = true;

			Invalidate();
		}

	    /// <summary>
	    /// Reading goes through GetConnectionProperties, so a null or empty collection is replaced
	    /// with the defaults on first read. Assigning stores the given collection as is.
	    /// </summary>
	    [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		[Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(UITypeEditor))]
		public ConnectionPropertyCollection ConnectionProperties
		{
			get { return GetConnectionProperties(); }
			set { mConnectionProperties = value; }
		}

		/// <summary>
		/// haveProperties is true when the collection must be built. The defaults come in a fixed
		/// order that other members index by position: value (Boolean, output), caption (Boolean,
		/// Double, Integer, String, output), background-color element (Boolean, output) and
		/// fore-color element (Boolean, input). All start with an empty connection string, so
		/// OnControlValueChanged stays silent until one is set.
		/// </summary>
		public virtual ConnectionPropertyCollection GetConnectionProperties()
		{
			Boolean haveProperties;

			if (mConnectionProperties == null)
			{
				haveProperties = true;
			}
			else if ((mConnectionProperties.Count == 0) == true)
			{
				haveProperties = true;
			}
			else
			{
				haveProperties = false;
			}

			if (haveProperties)
			{
				ConnectionProperty property;

				{
					// An empty collection is replaced with a new instance rather than filled in
					// place.
					mConnectionProperties = new ConnectionPropertyCollection();
				}

				{
					{
						property = new ConnectionProperty();
						property.ConnectionString = String.Empty;
					}

					{
						property.ControlElement =
							GetType().Name + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.COMMON_CONTROLELEMENT_VALUE;
					}

					{
						property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
					}

					{
						property.Description = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.COMMON_DESCRIPTION_VALUE;
					}

					{
						property.IsInput = false;
					}

					{
						mConnectionProperties.Add(property);
					}
				}

				{
					{
						property = new ConnectionProperty();
						property.ConnectionString = String.Empty;
					}

					{
						property.ControlElement =
							GetType().Name + NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.COMMON_CONTROLELEMENT_CAPTION;
					}

					{
						property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
						property.SupportedDataTypes.Add(SelraTorDataType.Double);
						property.SupportedDataTypes.Add(SelraTorDataType.Integer);
						property.SupportedDataTypes.Add(SelraTorDataType.String);
					}

					{
						property.Description = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.COMMON_DESCRIPTION_CAPTION;
					}

					{
						property.IsInput = false;
					}

					{
						mConnectionProperties.Add(property);
					}
				}

				{
					// Position 2, whose Boolean SetValue applies to Enabled.
					property = new ConnectionProperty();
					property.ConnectionString = String.Empty;
				}

				{
					property.ControlElement = GetType().Name +
											  NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.BACKGROUNDCOLOR_CONTROLELEMENT;
				}

				{
					property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
				}

				{
					property.Description = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.BACKGROUNDCOLOR_DESCRIPTION;
				}

				{
					property.IsInput = false;
				}

				{
					mConnectionProperties.Add(property);
				}

				{
					property = new ConnectionProperty();
					property.ConnectionString = String.Empty;
				}

				{
					property.ControlElement = GetType().Name +
											  NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.FORECOLOR_CONTROLELEMENT;
				}

				{
					property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
				}

				{
					property.Description = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.FORECOLOR_DESCRIPTION;
				}

				{
					// The only input entry, and it comes last, so OnMouseDown and OnMouseUp send
					// their values through it.
					property.IsInput = true;
				}

				{
					mConnectionProperties.Add(property);
				}
				return mConnectionProperties;
			}
			else
			{
				return mConnectionProperties;
			}
		}

		/// <summary>
		/// Works on the field directly, without creating the default entries first.
		/// </summary>
		public virtual void ClearConnections()
		{
			ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
		}

		/// <summary>
		/// The drag-drop parameters are applied only when both arguments are non-null; otherwise
		/// nothing happens.
		/// </summary>
		public virtual void SetConnectionParameters(ConnectionProperty property, DragDropItem parameter)
		{
			Boolean valid;

			if (parameter != null)
			{
				if (property != null)
				{
					valid = true;
				}
				else
				{
					valid = false;
				}
			}
			else
			{
				valid = false;
			}

			if (valid)
			{
				property.SetParameters(parameter);
			}
		}

		/// <summary>
		/// Defaults for the remaining settings. They run before the constructor body, so a new
		/// control starts with the ButtonOn and ButtonOff resources, no background, no nine-slice
		/// drawing and the skin's active caption colors.
		/// </summary>
		private Boolean mUseActiveSkinColor = true;
		private Boolean mUseInactiveSkinColor = true;
		private Boolean mResendEventOnMouseUp = true;
		private Image mImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOn;
		private Boolean mUseNineSliceOn = false;
		private Image mImageOff = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.ButtonOff;
		private Boolean mUseNineSliceOff = false;
		private Image mImageBackground = null;
		private Boolean mUseNineSliceBackground = false;
		/// <summary>
		/// Protected so derived types can read it. SetValue writes it directly from the caption
		/// connection.
		/// </summary>
		protected String mCaption = String.Empty;
		private Color cForeColorActive = DrawingSettings.OnOff.ForeColorActive;
		private Color cForeColorOutlineActive = DrawingSettings.OnOff.ForeColorOutlineActive;
		private String mDestinationScreen = String.Empty;
		private ContentAlignment mTextAlign = ContentAlignment.MiddleCenter;
		#endregion web code
	}
}
