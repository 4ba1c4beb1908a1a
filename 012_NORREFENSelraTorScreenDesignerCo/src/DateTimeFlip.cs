/*
 * Shows one part of the current local time or date (second, minute, hour, day or month) as a
 * split-flap digit that flips whenever that value changes. A static constructor slices one sprite
 * sheet into upper and lower half images: 60 cells for the general lists and 24 for the hour
 * lists. OnLoad starts a background thread that polls the clock roughly every 10 ms, picks the old
 * and new half images, and advances the flip one step per pass, marshalling each repaint to the UI
 * thread. OnPaint composes the new upper half, the old lower half and the moving flap into an
 * off-screen bitmap. The worker and the painter share the image fields and the _wasInvalidated
 * flag without locking.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
		/// <summary>
		/// The control always keeps the 64 by 72 pixel cell size, which is set in the constructor
		/// and restored by OnResize, so each half image fills exactly one half of the control.
		/// </summary>
		[Serializable()]
		[ToolboxBitmap(typeof(DateTimeFlip), "DateTimeFlip.ico")]
		[Designer(typeof(ControlDesigner))]
		[Category("Data")]

		public class DateTimeFlip : BaseSkinControl, IControlInterface
		{
				#region Events

				public event EventHandler<SelraTorEventArgs> ControlValueChanged;

				#endregion Events

				#region Properties

				[Browsable(false)]
				[EditorBrowsable(EditorBrowsableState.Never)]
				public string DragDropWizard {
						get {
								return null;
						}
				}
				#endregion Properties

				#region Constructors

				public DateTimeFlip()
				{
						_initializationComponent();
				}

				#endregion Constructors

				#region Properties

				[Description("Get or sets the the datetime type.")]
				[ControlUserMode(ControlUserModes.DesignMode)]
				[Category("Appearance")]
				[DefaultValue(typeof( DateTimeTypes), "Seconds")]
				public DateTimeTypes DisplayMode {
						get {
								return mDisplayMode;
						}
						set {
								// Changing the mode resets mCurrentValue to -1, which no clock
								// part can equal, and sets _wasInvalidated. On its next pass the
								// worker therefore rebuilds all images for the new mode, and
								// OnPaint clears the flag again.
								var isSameMode = ( mDisplayMode == value );

								if (isSameMode == false) {
										mDisplayMode = value;
										mCurrentValue = -1;
										_wasInvalidated = true;

										_updateControl();
								}
						}
				}

				private DateTimeTypes mDisplayMode = DateTimeTypes.Seconds;

				[Description("Get or sets the screen destination.")]
				[Category("Destination Screen")]
				[Editor(typeof(Controls.Editor.DestinationScreenEditor), typeof(System.Drawing.Design.UITypeEditor))]
				[ControlUserMode(ControlUserModes.RunMode)]
				public string DestinationScreen {
						get {
								return mDestinationScreen;
						}
						set {
								// A null or empty value is stored as given, and anything else is
								// trimmed first, so " Main " and "Main" count as the same
								// destination.
								var isTextChanged = !String.IsNullOrEmpty(value);
								if (isTextChanged == true) {
										value = value.Trim();
								}

								if (String.Compare(mDestinationScreen, value, StringComparison.Ordinal) != 0) {
										mDestinationScreen = value;
								}
						}
				}

				private string mDestinationScreen = String.Empty;

				[Description("Gets the web image of all numbers.")]
				[EditorBrowsable(EditorBrowsableState.Never)]
				[Category("Appearance")]
				[Serialization(SerializationMode.Design)]
				[Browsable(false)]
				public Image WebImageDateTime {
						get {
								return CompleteDateTimeFlip;
						}
				}

				[Description("Gets the size of image element.")]
				[EditorBrowsable(EditorBrowsableState.Never)]
				[Category("Appearance")]
				[Serialization(SerializationMode.Design)]
				[Browsable(false)]
				public Size WebImageElementSize {
						get {
								return ElementSize;
						}
				}

				#endregion Properties

				#region Methods

				/// <summary>
				/// The worker is started here rather than in the constructor, so it only runs once
				/// the control is loaded. Because it is a background thread, it does not keep the
				/// process alive, and it stops when Dispose clears _isRunning.
				/// </summary>
				protected override void OnLoad(EventArgs e) {
						base.OnLoad(e);

						// Set overall loop flag to true.
						_isRunning = true;

						// Create a new thread to run data update.
						mWorkingThread = new Thread(_workingThreadLoop);
						mWorkingThread.IsBackground = true;
						mWorkingThread.Name = "DateTimeFlip" + Name;
						mWorkingThread.Start();
				}

				public void SetDesignAndTestMode(bool isTestMode) {
				}

				public void SetValue(object sender, SelraTorEventArgs e) {
				}

				public void Reset() {
				}

				[Browsable(false)]
				public ConnectionPropertyCollection ConnectionProperties {
						get {
								return GetConnectionProperties();
						}
						set {
						}
				}

				public ConnectionPropertyCollection GetConnectionProperties() {
						return null;
				}
				public void ClearConnections() {
				}

				public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem) {
				}

				#endregion Methods

				#region Overroding

				/// <summary>
				/// base.OnResize is not called. The size is forced back to the cell size, and a
				/// full rebuild is requested through _wasInvalidated before repainting.
				/// </summary>
				protected override void OnResize(EventArgs e) {
						Size = ElementSize;

						_wasInvalidated = true;

						_updateControl();
				}

				/// <summary>
				/// Navigation and the click sound only happen when a destination screen is set;
				/// without one, a click only raises the base Click event.
				/// </summary>
				protected override void OnClick(EventArgs e) {
						base.OnClick(e);

						// Set the destination sreen.
						if (!String.IsNullOrEmpty(mDestinationScreen)) {
								if (ScreenViewer != null) {
										ScreenViewer.SetScreenDestination(mDestinationScreen);
								}

								if (PlayAudioOnClick == true) {
										Sound.PlaySound();
								}
						}
				}

				protected override void OnPaint(PaintEventArgs e) {

						// Nothing is drawn for a zero-sized or disposing control. Exceptions
						// during drawing are swallowed, so a frame that fails is simply skipped.
						if (Width <= 0 || Height <= 0 || Disposing == true || IsDisposed == true)
								return;

						// Try to paint the control.
						try {
								Graphics g = e.Graphics;
								g.PixelOffsetMode = PixelOffsetMode.HighQuality;
								g.SmoothingMode = DrawingMode;

								// The off screen image is only rebuilt while a flap image is available.
								var isNeedDraw = _offScreenThreadImage != null;

								// Until the worker has produced its first flap image,
								// mOffScreenImage stays null and the control paints nothing.
								// Afterwards, the bitmap is rebuilt on every paint.
								if (isNeedDraw == true) {
										// Create the off screen image
										if (mOffScreenImage != null) {
												mOffScreenImage.Dispose();
												mOffScreenImage = null;
										}

										// Create a new image and set all drawing mode to the off screen image object.
										mOffScreenImage = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
										using (Graphics offGraphics = Graphics.FromImage(mOffScreenImage)) {
												offGraphics.SmoothingMode = DrawingMode;
												offGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

												// Draw the upper half of the new value.
												if (_valueTop != null) {
														offGraphics.DrawImage(_valueTop, 0, 0, Width, Height / 2);
												}

												// Draw the lower half of the old value while flipping.
												if (_enableDraw == true && _valueBottom != null) {
														offGraphics.DrawImage(_valueBottom, 0, Height / 2, Width, Height / 2);
												}

												// Draw the flap above or below the middle.
												if (_fadeInInitialized == false) {
														offGraphics.DrawImageUnscaled(_offScreenThreadImage, Width / 2 - _offScreenThreadImage.Width / 2,
														Height / 2 - _offScreenThreadImage.Height);
												}
												else {
														offGraphics.DrawImageUnscaled(_offScreenThreadImage, Width / 2 -
														_offScreenThreadImage.Width / 2, Height / 2);
												}
										}
								}

								// Draw the off screen image.
								if (mOffScreenImage != null) {
										g.DrawImage(mOffScreenImage, 0, 0, Width, Height);
								}
						}
						catch {
						}
						finally {
								// Clearing the flag here is what lets the worker resume animating
								// after a mode change or a resize, because the worker skips steps
								// while the flag is set.
								_wasInvalidated = false;
						}

				}

				protected override void Dispose(bool disposing) {
						if (IsDisposed == true)
								return;

						// Clearing _isRunning makes the worker leave its loop the next time it
						// checks the condition, after its current 10 ms sleep.
						if (disposing == true) {
								// Stop the working thread loop.
								_isRunning = false;

								if (mWorkingThread != null) {
										mWorkingThread = null;
								}

								if (mOffScreenImage != null) {
										mOffScreenImage.Dispose();
										mOffScreenImage = null;
								}

								ControlValueChanged = null;
						}

						base.Dispose(disposing);
				}

				#endregion Overroding

				#region Private methods

				/// <summary>
				/// Runs once before any instance exists, so every control shares the same sliced
				/// images. ElementSize must be set first because all four slicing methods read it.
				/// </summary>
				static DateTimeFlip() {
						ElementSize = new Size(64, 72);

						// Load needed static images.
						CompleteDateTimeFlip = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.DateTimeFlip;

						// Add the numbers in the right order.
						NumbersTopAll = _getMinuteImageListTop();
						NumbersBottomAll = _getMinuteImageListBottom();
						NumbersTopAMPM = _getHoursImageListTop();
						NumbersBottomAMPM = _getHoursImageListBottom();
				}

				private void _initializationComponent() {
						SuspendLayout();
						BackColor = Color.Transparent;
						Font = DrawingSettings.General.FontRegular;
						Name = "DateTimeFlip";
						Size = new Size(64, 72);
						ResumeLayout(false);
				}

				/// <summary>
				/// Draws the next step of the flip animation.
				/// </summary>
				private void _fadeinImage() {
						// Each call is one animation step of 5 percent. The upper phase draws the
						// old top half at 0, 5, ... 100 percent squashed (21 steps), then switches
						// to the lower phase, which draws the new bottom half at 95 down to 5
						// percent (19 steps) and then at 0 percent. A full flip therefore takes 40
						// worker passes.
						var isUpperHalf = _fadeInInitialized == false;

						// First the upper flap shrinks, then the lower flap grows.
						if (isUpperHalf == true) {
								_fadeImage_Draw(_imageForFadeIn, _currentValue);
						}
						else {
								_fadeImage_Draw(_nextBottomImage, _currentValue);
						}

						if (_fadeInInitialized == true) {
								_currentValue -= 5.0f;
						}
						else {
								_currentValue += 5.0f;
						}

						// The upper half has fallen, continue with the lower half.
						if (_currentValue > 100.0f && _fadeInInitialized == false) {
								_currentValue = 100.0f;
								_fadeInInitialized = true;
								_currentValue -= 5.0f;
						}

						// The flip is finished, show the new value.
						if (_currentValue <= 0.0f && _fadeInInitialized == true) {
								_currentValue = 0.0f;
								_fadeImage_Draw(_nextBottomImage, _currentValue);
								_enableDraw = false;

								var isAMPM = mDisplayMode == DateTimeTypes.Hours12;

								if (isAMPM == false) {
										_valueTop = NumbersTopAll[mCurrentValue];
										_offScreenThreadImage = NumbersBottomAll[mCurrentValue];
								}
								else {
										// This uses the same mapping as the worker: hour 0 becomes
										// 24, so index 23 is used, and hour 13 uses index 12.
										var hour = mCurrentValue;
										if (hour == 0) {
												hour = 24;
										}

										_valueTop = NumbersTopAMPM[hour - 1];
										_offScreenThreadImage = NumbersBottomAMPM[hour - 1];
								}
						}

						_updateControl();
				}

				private void _updateControl() {
						// The worker calls this off the UI thread, so it re-posts itself
						// asynchronously. On the UI thread, Refresh repaints synchronously.
						if (InvokeRequired) {
								BeginInvoke(new Action(_updateControl));
						}
						else {
								Refresh();
						}
				}

				/// <summary>
				/// Draws the fade image.
				/// </summary>
				private void _fadeImage_Draw(Image image, float value) {
						if (image == null)
								return;

						// value is the percentage squashed away. For an 18-pixel-high image at 50,
						// cutHeight is 9, and the image is scaled (not cropped) into a 64-by-9
						// bitmap. At 100 the height would be 0, so it is clamped to 1 because
						// Bitmap needs a positive height.
						var cutHeight = image.Height * value * 0.01f;
						var width = image.Width;
						var height = (int)(image.Height - cutHeight);

						// Keep at least one line of the image.
						if (height <= 0) {
								height = 1;
						}

						using (Image bitmap = new Bitmap(width, height, image.PixelFormat)) {
								using (var g = Graphics.FromImage(bitmap)) {
										g.DrawImage(image, new Rectangle(0, 0, width, height));
										// The clone is kept as the flap, because the temporary
										// bitmap is disposed when the using block ends.
										_offScreenThreadImage = bitmap.Clone() as Image;
								}
						}
				}

				/// <summary>
				/// Loop used to keep the displayed value up to date and to run the flip animation.
				/// </summary>
				private void _workingThreadLoop() {
						DateTime currentTime;

						// Each pass sleeps 10 ms in the outer finally, including passes that leave
						// through continue. Exceptions are swallowed, so one bad pass does not end
						// the loop.
						while (_isRunning == true) {
								try {
										int newTime = 0;
										var displayMode = mDisplayMode;

										// Determines what to show, we are testing the current mode and then we choose it.
										switch (displayMode) {
												case DateTimeTypes.Seconds:
														currentTime = DateTime.Now;

														// Gets the new time.
														newTime = currentTime.Second;
														break;

												case DateTimeTypes.Minutes:
														currentTime = DateTime.Now;

														// Gets the new time.
														newTime = currentTime.Minute;
														break;

												case DateTimeTypes.Hours12:
												case DateTimeTypes.Hours24:
														currentTime = DateTime.Now;

														// Gets the new time.
														newTime = currentTime.Hour;
														break;

												case DateTimeTypes.Days:
														currentTime = DateTime.Now;

														// Gets the new time.
														newTime = currentTime.Day;
														break;

												case DateTimeTypes.Months:
														currentTime = DateTime.Now;

														// Gets the new time.
														newTime = currentTime.Month;
														break;
										}

										// Without all image lists there is nothing to show.
										var hasNoList = ( NumbersBottomAll == null
															|| NumbersBottomAMPM == null
															|| NumbersTopAll == null
															|| NumbersTopAMPM == null);

										if (hasNoList == true)
												continue;

										try {
												// Nothing changed, keep on animating.
												if (mCurrentValue == newTime && _wasInvalidated == false)
														continue;

												// Temporary save at current value.
												mCurrentValue = newTime;

												// Resets the ticker.
												_currentValue = 0.0f;

												// Start with the upper half of the flip.
												_fadeInInitialized = false;

												var isAMPM = mDisplayMode == DateTimeTypes.Hours12;

												// Hour lists are indexed by hour minus one, with
												// hour 0 treated as 24. For example, hour 0 gives
												// new index 23 and old index 22. Hour 1 is raised to
												// 2 for the old image, so its old and new images are
												// both index 0.
												if (isAMPM == true) {
														if (newTime == 0) {
																newTime = 24;
														}

														// Create new top image segment and the bottom flap.
														_valueTop = NumbersTopAMPM[newTime - 1];
														_nextBottomImage = NumbersBottomAMPM[newTime - 1];

														if (newTime == 1) {
																newTime = 2;
														}

														// Create fading image from top and the old bottom.
														_imageForFadeIn = NumbersTopAMPM[newTime - 2];
														_valueBottom = NumbersBottomAMPM[newTime - 2];
												}
												else {
														// Create new top image segment and the bottom flap.
														_valueTop = NumbersTopAll[newTime];
														_nextBottomImage = NumbersBottomAll[newTime];

														// Wrapping makes the old image the last cell before
														// the new one. Second 0 becomes 60, so the old image
														// is cell 59. Hour 0 in 24-hour mode becomes 24, so
														// the old image is cell 23. Month 1 becomes 13, so
														// the old image is cell 12. Days have no wrap, so
														// day 1 uses cell 0 as its old image.
														if (mDisplayMode == DateTimeTypes.Seconds || mDisplayMode == DateTimeTypes.Minutes) {
																if (newTime == 0) {
																		newTime = 60;
																}
														}
														else if (mDisplayMode == DateTimeTypes.Hours24) {
																if (newTime == 0) {
																		newTime = 24;
																}
														}
														else if (mDisplayMode == DateTimeTypes.Months) {
																if (newTime == 1) {
																		newTime = 13;
																}
														}

														// Create fading image from top and the old bottom.
														_imageForFadeIn = NumbersTopAll[newTime - 1];
														_valueBottom = NumbersBottomAll[newTime - 1];
												}

												_enableDraw = true;
										}
										finally {
												// No step is taken while _wasInvalidated is set. The
												// first step waits until OnPaint has cleared the
												// flag after a mode change or resize.
												if (_enableDraw == true && _wasInvalidated == false) {
														_fadeinImage();
												}
										}
								}
								catch {
								}
								finally {
										System.Threading.Thread.Sleep(10);
								}
						}
				}

				/// <summary>
				/// Gets an array of images that contatin all numbers divided into 60 pieces.
				/// </summary>
				/// <returns>Returns the array of images that contatin all numbers divided into 60 pieces.</returns>
				private static Image[] _getMinuteImageListTop() {
						// The sprite sheet is read as a grid of 12 cells per row, starting at the
						// top left. Index 25 gives x = 1 and y = 2, so the source cell starts at
						// pixel (64, 144). Only the top 36 rows of each 72-row cell are kept.
						var result = new Image[60];
						int x = 0, y = 0;

						for (var index = 0; index < 60; index++) {
								using (var source = new Bitmap(ElementSize.Width, ElementSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
										using (var sourceGraphics = Graphics.FromImage(source)) {
												sourceGraphics.DrawImage(CompleteDateTimeFlip, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height), ElementSize.Width * x, ElementSize.Height * y, ElementSize.Width,
												ElementSize.Height, GraphicsUnit.Pixel);
										}

										result[index] = new Bitmap(ElementSize.Width, ElementSize.Height / 2,
										System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

										using (var sourceGraphics = Graphics.FromImage(result[index])) {
												sourceGraphics.DrawImage(source, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height / 2), 0, 0, source.Width,
												source.Height / 2, GraphicsUnit.Pixel);
										}
								}

								x++;

								if (x > 11) {
										x = 0;
										y++;
								}
						}

						return result;
				}

				/// <summary>
				/// Gets an array of images that contatin all numbers divided into 60 pieces.
				/// </summary>
				/// <returns>Returns the array of images that contatin all numbers divided into 60 pieces.</returns>
				private static Image[] _getMinuteImageListBottom() {
						// This uses the same grid walk as the top list, but copies rows 36 to 71
						// of each cell. Index i here is the lower half of the same digit as index
						// i in the top list.
						var result = new Image[60];
						int x = 0, y = 0;

						for (var index = 0; index < 60; index++) {
								using (var source = new Bitmap(ElementSize.Width, ElementSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
										using (Graphics sourceGraphics = Graphics.FromImage(source)) {
												sourceGraphics.DrawImage(CompleteDateTimeFlip, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height), ElementSize.Width * x, ElementSize.Height * y, ElementSize.Width,
												ElementSize.Height, GraphicsUnit.Pixel);
										}

										result[index] = new Bitmap(ElementSize.Width, ElementSize.Height / 2,
										System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

										using (Graphics sourceGraphics = Graphics.FromImage(result[index])) {
												sourceGraphics.DrawImage(source, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height / 2), 0, source.Height / 2, source.Width,
												source.Height / 2, GraphicsUnit.Pixel);
										}
								}

								x++;

								if (x > 11) {
										x = 0;
										y++;
								}
						}

						return result;
				}

				private static Image[] _getHoursImageListTop() {
						// The hour cells start on grid row 5. Indexes 0 to 11 come from row 5, and
						// 12 to 23 from row 6. For example, index 13 gives x = 1 and y = 1, so the
						// source is at pixel (64, 432). Only the top half of each cell is kept.
						var result = new Image[24];
						int x, y = 0;

						for (var index = 0; index < 24; index++) {
								x = index;

								// The second half of the hours is on the next line.
								if (x == 12) {
										y = 1;
								}

								if (y == 1) {
										x -= 12;
								}

								using (var source = new Bitmap(ElementSize.Width, ElementSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
										using (var sourceGraphics = Graphics.FromImage(source)) {
												sourceGraphics.DrawImage(CompleteDateTimeFlip, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height), ElementSize.Width * x, ElementSize.Height * (5 + y),
												 ElementSize.Width, ElementSize.Height, GraphicsUnit.Pixel);
										}

										result[index] = new Bitmap(ElementSize.Width, ElementSize.Height / 2,
										System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

										using (var sourceGraphics = Graphics.FromImage(result[index])) {
												sourceGraphics.DrawImage(source, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height / 2), 0, 0, source.Width,
													source.Height / 2, GraphicsUnit.Pixel);
										}
								}
						}
						return result;
				}

				private static Image[] _getHoursImageListBottom() {
						// This uses the same row 5 and 6 layout as _getHoursImageListTop, but
						// keeps the bottom half of each cell.
						var result = new Image[24];
						int x, y = 0;

						for (var index = 0; index < 24; index++) {
								x = index;

								// The second half of the hours is on the next line.
								if (x == 12) {
										y = 1;
								}

								if (y == 1) {
										x -= 12;
								}

								using (var source = new Bitmap(ElementSize.Width, ElementSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb)) {
										using (var sourceGraphics = Graphics.FromImage(source)) {
												sourceGraphics.DrawImage(CompleteDateTimeFlip, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height), ElementSize.Width * x, ElementSize.Height * (5 + y),
												 ElementSize.Width, ElementSize.Height, GraphicsUnit.Pixel);
										}

										result[index] = new Bitmap(ElementSize.Width, ElementSize.Height / 2,
										System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

										using (var sourceGraphics = Graphics.FromImage(result[index])) {
												sourceGraphics.DrawImage(source, new Rectangle(0, 0, ElementSize.Width,
												ElementSize.Height / 2), 0, source.Height / 2, source.Width,
													source.Height / 2, GraphicsUnit.Pixel);
										}
								}
						}
						return result;
				}

				#endregion Private methods

				#region Fields and constants

				private static readonly Image[] NumbersTopAll;
				private static readonly Image[] NumbersBottomAll;

				private static readonly Image[] NumbersTopAMPM;
				private static readonly Image[] NumbersBottomAMPM;

				private static readonly Image CompleteDateTimeFlip;

				/// <summary>
				/// Set by DisplayMode and OnResize, and cleared only at the end of OnPaint. While
				/// it is set, the worker rebuilds images on every pass but takes no animation
				/// steps.
				/// </summary>
				[NonSerialized()]
				private bool _wasInvalidated;

				[NonSerialized()]
				private Image mOffScreenImage;

				/// <summary>
				/// The current flap image. The worker writes it and OnPaint reads it. Once a flip
				/// ends, it holds the new value's full bottom half.
				/// </summary>
				[NonSerialized()]
				private Image _offScreenThreadImage;

				/// <summary>
				/// The lower half of the previous value. It is only drawn while _enableDraw is
				/// true, so the old digit shows below the flap during a flip.
				/// </summary>
				[NonSerialized()]
				private Image _valueBottom;

				[NonSerialized()]
				private Image _valueTop;

				/// <summary>
				/// _imageForFadeIn is the old upper half that shrinks during the first phase.
				/// _nextBottomImage is the new lower half that grows during the second phase.
				/// </summary>
				[NonSerialized()]
				private Image _imageForFadeIn;

				[NonSerialized()]
				private Image _nextBottomImage;

				/// <summary>
				/// False during the upper phase and true during the lower phase. This decides which
				/// image is squashed and where OnPaint anchors the flap.
				/// </summary>
				[NonSerialized()]
				private bool _fadeInInitialized;

				/// <summary>
				/// Flip progress in percent, in steps of 5. It rises from 0 to 100 and then falls
				/// back to 0.
				/// </summary>
				[NonSerialized()]
				private float _currentValue;

				[NonSerialized()]
				private Thread mWorkingThread;

				[NonSerialized()]
				private bool _isRunning;

				/// <summary>
				/// True from the moment a new value's images are chosen until the last animation
				/// step.
				/// </summary>
				[NonSerialized()]
				private bool _enableDraw;

				/// <summary>
				/// The clock value last set up for display. The initial -1 differs from every
				/// possible value, so the first pass always builds images.
				/// </summary>
				[NonSerialized()]
				private int mCurrentValue = -1;

				private static readonly Size ElementSize;

				#endregion Fields
		}
}
