/*
 * Draws a scroll bar and keeps two linked positions: the thumb's pixel offset along the track and
 * the integer Value, each scaled from the other. Clicks on the track move Value by LargeChange
 * through the Value setter, which clamps it, moves the thumb, repaints and raises Scroll and
 * ValueChanged. Dragging the thumb moves the pixel offset first and derives Value from it, raising
 * ValueChanging on each changed step and ValueChanged once on release. Becoming visible starts a
 * background thread that fades a tinted overlay on the thumb by lowering an alpha value and
 * repainting through the UI thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.SelraTor.Controls.ResourceManager;
// (no type of NORREFEN.SelraTor.Controls.CodeSerializers is used here)

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	/// <summary>
	/// Represents a skinned scroll bar control with a draggable thumb.
	/// </summary>
	[Designer(typeof(ScrollBarDesigner))]
	[DefaultEvent("Scroll")]
	public class ScrollBar : BaseSkinControl
	{
		/// <summary>
		/// Thickness in pixels that DefaultSize uses for the height, before vertical padding is
		/// added.
		/// </summary>
		public static readonly Int32 DefaultDimension = 14;

		Int32 fLargeChange = 10;
		Int32 fSmallChange = 1;

		Int32 pMinimum;
		Int32 fMaximum = 100;
		Int32 pValue;

		/// <summary>
		/// Last mouse coordinate along the axis during a drag, so each move applies only the change
		/// since the previous event.
		/// </summary>
		Int32 pSMostRecentDragDistance;
		/// <summary>
		/// Thumb offset in pixels from the start of DisplayRectangle, from 0 up to the axis length
		/// minus the thumb length.
		/// </summary>
		Double pSMostRecentThumbPosition;
		/// <summary>
		/// True from a mouse press on the thumb until the next mouse release.
		/// </summary>
		Boolean pSMostRecentDragging;
		Thread pSAnimationThread;
		/// <summary>
		/// Alpha of the overlay painted on the thumb: 255 when the fade starts, counted down by the
		/// animation thread, and 0 while hidden.
		/// </summary>
		Int32 pSAlpha;

		Orientation fOrientation = Orientation.Horizontal;
		Color fThumbBackColor = DrawingSettings.ScrollBar.ThumbBackColor;
		Color fThumbBorderColor = DrawingSettings.ScrollBar.ThumbBorderColor;
		Color fTrackBackColor = DrawingSettings.ScrollBar.TrackBackColor;

		#region Event

		/// <summary>
		/// Occurs when the user scrolls through the client area.
		/// </summary>
		[Category("Action"), Description("Occurs when the user scrolls through the client area.")]
		public event ScrollEventHandler Scroll;
		/// <summary>
		/// Occurs when the Value property is changing.
		/// </summary>
		[Category("Action"), Description("Occurs when the Value property is changing.")]
		public event EventHandler ValueChanging;
		/// <summary>
		/// Occurs when the Value property has changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the Value property has changed.")]
		public event EventHandler ValueChanged;

		#endregion

		#region Method

		#region Methods (ctor)

		/// <summary>
		/// Turning off Selectable and TabStop keeps the control from taking keyboard focus and from
		/// being reached with Tab.
		/// </summary>
		public ScrollBar()
		{
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}

		#endregion

		#region Methods (public)

		/// <summary>
		/// The IsDisposed guard makes repeated calls do nothing; handlers are cleared and the fade
		/// thread is stopped before the base releases the handle.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					this.Scroll = null;
					this.ValueChanging = null;
					this.ValueChanged = null;

					if (pSAnimationThread != null)
					{
						this.pSAnimationThread.Abort();
						this.pSAnimationThread = null;
					}
				}

				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// A running fade thread is stopped first, so only one thread lowers pSAlpha at a time.
		/// Hiding resets alpha to 0, so the next show fades again; a show while alpha is already
		/// 255 starts nothing.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (pSAnimationThread != null)
			{
				this.pSAnimationThread.Abort();
				this.pSAnimationThread = null;
			}

			if (this.pSAlpha < Byte.MaxValue && this.Visible)
			{
				this.pSAlpha = Byte.MaxValue;

				this.pSAnimationThread = new Thread(this.AnimateVisible)
				{
					Name = $"{nameof(ScrollBar)}_{this.Name}"
				};
				this.pSAnimationThread.Start();
			}
			else if (!this.Visible)
				this.pSAlpha = 0;
		}

		#endregion

		#region Methods (private)

		/// <summary>
		/// Lowers alpha by 5 every 20 ms, so from 255 it takes 51 steps, about one second, and ends
		/// exactly at 0. The call after the loop draws the final frame.
		/// </summary>
		private void AnimateVisible()
		{
			while (this.pSAlpha > 0)
			{
				this.pSAlpha -= 5;
				Thread.Sleep(20);
				this.AnimateSafe();
			}
			AnimateSafe();
		}

		/// <summary>
		/// Callable from any thread: off the UI thread it queues itself with BeginInvoke without
		/// waiting, and the queued call checks disposal, handle and visibility again before
		/// refreshing.
		/// </summary>
		private void AnimateSafe()
		{
			if (IsDisposed || !this.IsHandleCreated || !this.Visible)
				return;
			if (this.InvokeRequired)
				BeginInvoke(new Action(this.AnimateSafe));
			else
				Refresh();
		}

		#endregion

		#region Methods (protected)

		/// <summary>
		/// Draws into an off-screen premultiplied 32-bit bitmap and copies it in one step, so a
		/// disabled bar can be drawn through Drawing.DrawImageDisabled. Nothing is drawn while
		/// SkinChanging is set.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (SkinChanging)
				return;

			Image image = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
			try
			{
				using (Graphics graphics = Graphics.FromImage(image))
				{
					graphics.SmoothingMode = DrawingSettings.General.DrawingMode;

					RectangleF displayRectangle = DisplayRectangle;
					if (this.TrackBackColor != System.Drawing.Color.Empty)
					{
						// Corner radius is one third of the thumb breadth. One pixel is taken off
						// the width and height so the right and bottom edges stay inside the
						// bitmap.
						using (GraphicsPath path = Drawing.GetRoundedRect(new RectangleF(displayRectangle.X, displayRectangle.Y, displayRectangle.Width - 1, displayRectangle.Height - 1), this.pSMostRecentGetThumbBreadth() / 3f))
						using (SolidBrush brush = new SolidBrush(this.TrackBackColor))
							graphics.FillPath(brush, path);
					}

					// The thumb is drawn in layers on one path: back colour, then the Active1
					// colour at pSAlpha, then the border if one is set.
					displayRectangle = this.ThumbRectangle;
					using (GraphicsPath path = Drawing.GetRoundedRect(new RectangleF(displayRectangle.X, displayRectangle.Y, displayRectangle.Width - 1, displayRectangle.Height - 1), this.pSMostRecentGetThumbBreadth() / 3f))
					{
						using (SolidBrush brush = new SolidBrush(ThumbBackColor))
							graphics.FillPath(brush, path);

						if (this.pSAlpha > 0 || this.pSAlpha <= Byte.MaxValue)
						{
							Color color = DrawingSettings.General.Active1;
							using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(this.pSAlpha, color.R, color.G, color.B)))
								graphics.FillPath(solidBrush, path);
						}

						if (this.ThumbBorderColor != System.Drawing.Color.Empty)
						{
							using (Pen pen = new Pen(this.ThumbBorderColor))
								graphics.DrawPath(pen, path);
						}
					}
				}

				if (this.Enabled)
					e.Graphics.DrawImage(image, Point.Empty);
				else
					Drawing.DrawImageDisabled(e.Graphics, image, Point.Empty);
			}
			finally
			{
				if (image != null)
				{
					image.Dispose();
				}
			}
		}

		/// <summary>
		/// A press on the thumb starts a drag. A press before it subtracts LargeChange and a press
		/// after it adds LargeChange, both through the Value setter so clamping and events apply.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			RectangleF thumbRectangle = this.ThumbRectangle;
			Boolean pressed = thumbRectangle.Contains(e.Location);
			Int32 location = this.Orientation == Orientation.Horizontal ? e.X : e.Y;

			if (pressed)
			{
				this.pSMostRecentDragDistance = location;
				this.pSMostRecentDragging = true;
			}
			else if (location < (this.Orientation == Orientation.Horizontal ? thumbRectangle.Left : thumbRectangle.Top))
				Value -= LargeChange;
			else if (location > (this.Orientation == Orientation.Horizontal ? thumbRectangle.Right : thumbRectangle.Bottom))
				Value += LargeChange;
		}

		/// <summary>
		/// Drag distance is updated even when the offset was clamped, so movement past an end is
		/// not stored. Example: with the thumb at 0 and the mouse moving from 50 to 30, the offset
		/// stays 0, and moving back to 50 gives 20, not 0.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (pSMostRecentDragging)
			{
				Int32 location = this.Orientation == Orientation.Horizontal ? e.X : e.Y;
				Boolean changedValue = this.pSMostRecentSetValue(location - this.pSMostRecentDragDistance);

				if (changedValue)
					OnValueChanging(EventArgs.Empty);

				this.pSMostRecentDragDistance = location;
			}
		}

		/// <summary>
		/// Only a drag that began on the thumb ends here, and ValueChanged is raised once even if
		/// Value never changed.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (!pSMostRecentDragging)
				return;
			pSMostRecentDragging = false;
			OnValueChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Track length: the display width when horizontal, the height when vertical.
		/// </summary>
		private Int32 pSMostRecentGetAxis()
		{
			return this.Orientation == Orientation.Horizontal ? this.DisplayRectangle.Width : this.DisplayRectangle.Height;
		}

		/// <summary>
		/// Cross-axis size of the track, which the thumb fills.
		/// </summary>
		private Int32 pSMostRecentGetThumbBreadth()
		{
			return this.Orientation == Orientation.Horizontal ? this.DisplayRectangle.Height : this.DisplayRectangle.Width;
		}

		/// <summary>
		/// Thumb length is LargeChange / Maximum of the axis, capped at the axis and then raised to
		/// at least 10. Example: 10 / 100 × 200 = 20 pixels.
		/// </summary>
		private Double pSMostRecentGetThumbLength()
		{
			Int32 axis = pSMostRecentGetAxis();

			Double thumbLength = (Double) LargeChange / Maximum * axis;

			if (thumbLength > axis)
				thumbLength = axis;

			if (thumbLength < 10)
				thumbLength = 10;

			return thumbLength;
		}

		private Boolean pSMostRecentSetValue(Double distance)
		{
			// thumbLength here holds the travel, the axis length minus the thumb length; zero or
			// less means the thumb cannot move.
			Double thumbLength = this.pSMostRecentGetAxis() - this.pSMostRecentGetThumbLength();

			if (thumbLength <= 0)
				return false;

			// The distance is rounded to a whole pixel with ties to even, so 2.5 becomes 2 and 3.5
			// becomes 4.
			Double value = this.pSMostRecentThumbPosition + Math.Round(distance, MidpointRounding.ToEven);
			if (value < 0)
				value = 0;
			else if (value > thumbLength)
				value = thumbLength;

			this.pSMostRecentThumbPosition = value;

			// Value cannot exceed Maximum − LargeChange, so modimum is the span the thumb maps
			// onto.
			Int32 modimum = Maximum - Minimum - LargeChange;

			if (modimum <= 0)
				return false;

			// The thumb offset is scaled onto the Value range measured from zero, and Minimum is
			// then added back. Example: with an axis of 200, a thumb of 20, Maximum 100, Minimum 0
			// and LargeChange 10, an offset of 90 gives 90 / 180 * 90 = 45.
			Int32 newValue = Minimum + (Int32) (this.pSMostRecentThumbPosition / thumbLength * modimum);
			// The stored offset has already moved even when Value stays the same, and it shows on
			// the next repaint.
			if (Value == newValue)
				return false;

			// Writes the field directly, so the Value setter's clamping, thumb repositioning,
			// Scroll event and ValueChanged event are all skipped while dragging.
			this.pValue = newValue;

			// Refresh paints at once, so the thumb follows the mouse during a drag.
			this.Refresh();
			return true;
		}

		/// <summary>
		/// Raises only this class's Scroll event and does not call the base method.
		/// </summary>
		protected override void OnScroll(ScrollEventArgs e)
		{
			this.Scroll?.Invoke(this, e);
		}

		protected virtual void OnValueChanging(EventArgs e)
		{
			this.ValueChanging?.Invoke(this, e);
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			this.ValueChanged?.Invoke(this, e);
		}

		#endregion

		#endregion

		#region Properties

		protected override Size DefaultSize
		{
			get
			{
				// Width 80 and height DefaultDimension plus padding, which suits the default
				// horizontal orientation.
				return new Size(80, DefaultDimension + this.Padding.Vertical);
			}
		}

		public override Rectangle DisplayRectangle
		{
			get
			{
				// Client area minus padding, with width and height kept at 0 or more.
				return new Rectangle(this.Padding.Left, this.Padding.Top, Math.Max(this.ClientSize.Width - this.Padding.Horizontal, 0), Math.Max(this.ClientSize.Height - this.Padding.Vertical, 0));
			}
		}

		/// <summary>
		/// LargeChange also sets the thumb length and the top limit of Value, but this setter
		/// neither clamps Value nor moves the thumb.
		/// </summary>
		[Category("Behavior"), DefaultValue(10), Description("Get or sets a value to be added to or subtracted from the Value property when the scroll box is moved a large distance.")]
		public Int32 LargeChange
		{
			get
			{
				return fLargeChange;
			}
			set
			{
				fLargeChange = value;
				Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(1), Description("Get or sets the value to be added to or subtracted from the Value property when the scroll box is moved a small distance.")]
		public Int32 SmallChange
		{
			get
			{
				return fSmallChange;
			}
			set
			{
				fSmallChange = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The setter does not clamp Value into the new range.
		/// </summary>
		[Category("Behavior"), DefaultValue(0), Description("Get or sets the lower limit of values of the scrollable range.")]
		public Int32 Minimum
		{
			get
			{
				return pMinimum;
			}
			set
			{
				pMinimum = value;
				this.Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(100), Description("Get or sets the upper limit of values of the scrollable range.")]
		public Int32 Maximum
		{
			get
			{
				return fMaximum;
			}
			set
			{
				Boolean sameValue = fMaximum == value;
				if (sameValue)
					return;

				fMaximum = value;
				// Value is clamped again through its setter, which may raise Scroll and
				// ValueChanged. Example: Maximum 50, LargeChange 10 and Value 60 give Value 40.
				Value = Value > fMaximum - fLargeChange ? fMaximum - fLargeChange : Value;

				this.Invalidate();
			}
		}

		[Category("Behavior"), DefaultValue(0), Description("Get or sets a numeric value that represents the current position of the scroll box on the scroll bar control.")]
		public Int32 Value
		{
			get
			{
				return pValue;
			}
			set
			{
				// Clamps to [Minimum, Maximum − LargeChange], and Minimum wins if the range is
				// inverted. Example: 95 becomes 90 with Maximum 100 and LargeChange 10.
				value = Math.Max(Minimum, Math.Min(fMaximum - LargeChange, value));

				if (pValue == value)
					return;

				Int32 modimum = fMaximum - Minimum - LargeChange;
				Double newPos = this.pSMostRecentGetAxis() - this.pSMostRecentGetThumbLength();

				// Reverses the drag mapping: Value 45, Minimum 0, modimum 90 and travel 180 give
				// an offset of 90.
				if (modimum > 0 && newPos > 0)
					this.pSMostRecentThumbPosition = (Double) ((value - Minimum) / (Double) modimum) * (Double) newPos;
				else
					this.pSMostRecentThumbPosition = 0d;

				this.pValue = value;
				this.AnimateSafe();

				this.OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, pValue));
				this.OnValueChanged(EventArgs.Empty);
			}
		}

		[Category("Behavior"), DefaultValue(typeof(Orientation), "Horizontal"), Description("Get or sets the orientation of the scroll bar.")]
		public Orientation Orientation
		{
			get
			{
				return fOrientation;
			}
			set
			{
				Boolean sameValue = fOrientation == value;
				fOrientation = value;
				if (sameValue)
					return;

				// Swapping Width and Height turns the bar; setting the same orientation again
				// changes nothing.
				this.Size = new Size(this.Height, this.Width);
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RectangleF ThumbRectangle
		{
			get
			{
				// The offset is truncated to whole pixels, and the thumb covers the full breadth
				// of the display area.
				if (this.Orientation == Orientation.Horizontal)
					return new RectangleF(DisplayRectangle.X + (Int32) this.pSMostRecentThumbPosition, DisplayRectangle.Y, (Single) this.pSMostRecentGetThumbLength(), DisplayRectangle.Height);
				else
					return new RectangleF(DisplayRectangle.X, DisplayRectangle.Y + (Int32) this.pSMostRecentThumbPosition, DisplayRectangle.Width, (Single) this.pSMostRecentGetThumbLength());
			}
		}

		[Category("Appearance"), DefaultValueEx(typeof(Color), "ScrollBar.ThumbBackColor"), Description("Get or sets the background color of the thumb.")]
		public Color ThumbBackColor
		{
			get
			{
				return fThumbBackColor;
			}
			set
			{
				Boolean sameColor = fThumbBackColor == value;
				fThumbBackColor = value;
				// Repaints only when the colour actually changes, as do the other two colour
				// setters.
				if (!sameColor)
					this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValueEx(typeof(Color), "ScrollBar.ThumbBorderColor"), Description("Get or sets the border color of the thumb.")]
		public Color ThumbBorderColor
		{
			get
			{
				return fThumbBorderColor;
			}
			set
			{
				Boolean sameColor = fThumbBorderColor == value;
				fThumbBorderColor = value;
				if (!sameColor)
					this.Invalidate();
			}
		}

		[Category("Appearance"), DefaultValueEx(typeof(Color), "ScrollBar.TrackBackColor"), Description("Get or sets the background color of the track.")]
		public Color TrackBackColor
		{
			get
			{
				return fTrackBackColor;
			}
			set
			{
				Boolean sameColor = fTrackBackColor == value;
				fTrackBackColor = value;
				if (!sameColor)
					this.Invalidate();
			}
		}

		#endregion
	}
}
