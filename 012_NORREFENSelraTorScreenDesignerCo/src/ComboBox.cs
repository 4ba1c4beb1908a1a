/*
 * Draws a combo box as three stacked bitmaps and turns arrow clicks into a debounced value
 * request. The bitmaps are a cached caption bracket, a cached arrow layer and the selected item,
 * which is redrawn on every paint. An arrow click moves a pending index (currentValue) and starts
 * a worker thread. After CHANGE_VALUE_WAIT_TIME that thread raises ControlValueChanged if the
 * index differs from the confirmed one (currentRealValue). A second worker then waits
 * ENGINE_RESULT_WAIT_TIME and shows the confirmed index again. Confirmed indexes arrive through
 * SetValue. The dirty flags isTextChanged and isEngineChanged tell OnPaint which cached bitmaps to
 * rebuild, and worker threads repaint only through OnRefresh.
 */
using Convert = System.Convert;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using Drawing = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard {
	/// <summary>Represents a SELRATOR adapted combo box.</summary>
	[Serializable]
	[Category("General"), ToolboxBitmap(typeof(ComboBox), "ComboBox.ico")]
	[Designer(typeof(ControlDesigner))]
	public class ComboBox : BaseSkinControl, IControlInterface, IDisposable {
		#region constants
		#region private
		/// <summary>
		/// Smallest item text width in pixels; 88 + 92 = 180 = SEGMENT_WIDTH, so the control keeps
		/// its default width until some item is measured wider than 92.
		/// </summary>
		private const int MIN_TEXTWIDTH = 92;
		/// <summary>
		/// Milliseconds OnChangeValue waits after the last arrow click before sending the pending
		/// index.
		/// </summary>
		private const int CHANGE_VALUE_WAIT_TIME = 2000;
		/// <summary>
		/// Milliseconds OnEngineResult waits after sending before it drops the pending index and
		/// shows the confirmed one.
		/// </summary>
		private const int ENGINE_RESULT_WAIT_TIME = 1000;
		private const int SEGMENT_WIDTH = 180;
		private const int SEGMENT_HEIGHT = 130;
		/// <summary>
		/// Height of the rectangle passed to Drawing.DrawBracket by Text_Draw.
		/// </summary>
		private const int BRACKET_HEIGHT = 125;
		#endregion
		#endregion

		#region members
		#region private
		/// <summary>
		/// Cached caption and bracket layer; Text_Draw rebuilds it when isTextChanged is set or it
		/// is null.
		/// </summary>
		[NonSerialized]
		private Image imgDraw;
		/// <summary>
		/// Cached arrow layer; Arrow_Draw rebuilds it when isEngineChanged is set or it is null.
		/// </summary>
		[NonSerialized]
		private Image imgDrawValue;
		/// <summary>
		/// Width of the item text area set by SetTextWidth; it places both arrows and sizes the
		/// item text rectangle.
		/// </summary>
		[NonSerialized]
		private int iWidthText = MIN_TEXTWIDTH;
		/// <summary>
		/// Set by any change that affects the caption layer; OnPaint clears it after drawing.
		/// </summary>
		[NonSerialized]
		private bool isTextChanged = true;
		/// <summary>
		/// Set by any change that affects the arrow layer, including press and release of an arrow;
		/// OnPaint clears it.
		/// </summary>
		[NonSerialized]
		private bool isEngineChanged = true;
		/// <summary>
		/// Gets or sets the text shown by this combobox.
		/// </summary>
		private string mCaption = EnumUIElements.CAPTION;
		/// <summary>
		/// Pending index changed by arrow clicks and shown only while changedValue is true; -1 when
		/// there are no items.
		/// </summary>
		[NonSerialized]
		private int currentValue;
		/// <summary>
		/// Last confirmed index, set by SetValue, Items and Reset and already clamped by getValue.
		/// </summary>
		[NonSerialized]
		private int currentRealValue;
		/// <summary>
		/// Indicates that the user is changing the current value.
		/// </summary>
		[NonSerialized]
		private bool changedValue;
		/// <summary>
		/// Indicates when mouse down is executed.
		/// </summary>
		[NonSerialized]
		private bool isMouseDown;
		/// <summary>
		/// Indicates when the arrow up is pressed.
		/// </summary>
		[NonSerialized]
		private bool isArrowUpPressed;
		/// <summary>
		/// Indicates when the arrow down is pressed.
		/// </summary>
		[NonSerialized]
		private bool isArrowDownPressed;
		/// <summary>
		/// Thread resets the arrows after the mouse is released.
		/// </summary>
		[NonSerialized]
		private Thread thrMouseDown;
		/// <summary>
		/// Runs OnChangeValue; each click aborts and replaces it, which restarts the wait.
		/// </summary>
		[NonSerialized]
		private Thread thrChangeValue;
		/// <summary>
		/// Runs OnEngineResult after a value has been sent.
		/// </summary>
		[NonSerialized]
		private Thread thrEngineResult;
		/// <summary>
		/// Readonly, so the Items setter copies into this instance instead of replacing it.
		/// </summary>
		private readonly Collection<string> mItems = new Collection<string>();
		/// <summary>
		/// Indicates when control is testing.
		/// </summary>
		[NonSerialized]
		private bool isTestMode;
		/// <summary>
		/// Counts the values received in test mode.
		/// </summary>
		[NonSerialized]
		private int testValueCount;
		/// <summary>
		/// Holds potentially values from connection string.
		/// </summary>
		private ConnectionPropertyCollection mConnectionProperties;
		/// <summary>
		/// Provide the line color of combobox.
		/// </summary>
		private Color cLineColor = DrawingSettings.ComboBox.Line;
		#endregion
		#endregion

		#region events

		/// <summary>
		/// Raised on the thrChangeValue worker thread, not the UI thread, with the last connection
		/// property's connection string and the pending index as a long.
		/// </summary>
		public event EventHandler<SelraTorEventArgs> ControlValueChanged;

		/// <summary>
		/// Raised on the UI thread at mouse up with the pending index, even before the delayed
		/// send.
		/// </summary>
		public event EventHandler<double> ValueChanged;
		#endregion

		#region properties
		/// <summary>The wizard string which executes when dragging this control
		/// to the design area.</summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public string DragDropWizard {
			get { return null; }
		}



		/// <summary>Gets or sets the drawing mode (quality) of this control.
		/// </summary>
		[DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode"),
		 Description("Get or sets drawing mode."),
		 ControlUserMode(ControlUserModes.Test), Category("Appearance")]
		public override SmoothingMode DrawingMode {
			get { return base.DrawingMode; }
			set {
				// Returning early on an equal value keeps the cached bitmaps from being rebuilt
				// needlessly.
				if(base.DrawingMode == value) return;
				isTextChanged = true;
				isEngineChanged = true;
				base.DrawingMode = value;
			}
		}

		/// <summary>Gets or sets the caption of combobox.</summary>
		[DefaultValue(typeof(string), "Caption"), Description("Get or sets the caption."),
		ControlUserMode(ControlUserModes.Test), Category("Appearance")]
		public string Caption {
			get { return mCaption; }
			set {
				// Ordinal comparison, so a change in letter case alone counts as a new caption and
				// marks the caption layer dirty.
				if(string.CompareOrdinal(mCaption, value) != 0) {
					mCaption = value;
					Invalidate();
					isTextChanged = true;
				}
			}
		}

		/// <summary>
		/// Gets or sets the font of the control.
		/// </summary>
		[DefaultValueEx(typeof(Font), "ComboBox.Font"), Description("Get or sets the font of caption."),
		 ControlUserMode(ControlUserModes.Test), Category("Appearance")]
		public override Font Font {
			get { return base.Font; }
			set {
				if(base.Font == value) return;
				base.Font = value;
				Invalidate();
				isTextChanged = true;
				isEngineChanged = true;
			}
		}

		/// <summary>Gets or sets the fontstyle of caption.</summary>
		[DefaultValueEx(typeof(Color), "ComboBox.ForeColor"), Description("Get or sets the color of the font style."),
		 ControlUserMode(ControlUserModes.Design), Category("Appearance")]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set {
				// The base value is always assigned, but the caches are marked dirty only on a
				// real change.
				var colorChanged = base.ForeColor != value;
				base.ForeColor = value;
				if(!colorChanged) return;
				isTextChanged = true;
				isEngineChanged = true;
				Invalidate();
			}
		}

		/// <summary>Gets or sets the fontstyle outline color of label.</summary>
		[DefaultValueEx(typeof(Color), "ComboBox.ForeColorOutline"), Description("Get or sets the outline forecolor."),
		 ControlUserMode(ControlUserModes.Design), Category("Appearance")]
		public override Color ForeColorOutline {
			get { return base.ForeColorOutline; }
			set {
				if(base.ForeColorOutline == value) return;
				base.ForeColorOutline = value;
				isTextChanged = true;
			}
		}

		/// <summary>Gets or sets the line color.</summary>
		[DefaultValueEx(typeof(Color), "ComboBox.Line"), Description("Get or sets the color of line."),
		 ControlUserMode(ControlUserModes.Design), Category("Appearance")]
		public Color LineColor {
			get { return cLineColor; }
			set {
				if(cLineColor == value) return;
				cLineColor = value;
				Invalidate();
				isTextChanged = true;
			}
		}

		/// <summary>Gets or sets the combobox items.</summary>
		[Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, " +
				"Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)),
		 Category("Data"),Description("Get or sets the combobox items."),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Content), ControlUserMode(ControlUserModes.Test)]
		public Collection<string> Items {
			get { return mItems; }
			set {
				// Assigning the collection the getter returned is a no-op; a null value skips the
				// copy but still marks both layers dirty and recomputes the size.
				if(mItems == value) return;
				if(value != null) {
					mItems.Clear();
					foreach(var o in value) { mItems.Add(o); }
					// Selection goes back to the first item, or to -1 when the new list is empty.
					currentValue = currentRealValue = getValue(0);
				}
				isTextChanged = true;
				isEngineChanged = true;
				// OnResize calls SetTextWidth, so a new item list can change the control's Size.
				OnResize(EventArgs.Empty);
			}
		}

		/// <summary>Gets or sets the glow effect.</summary>
		[DefaultValue(typeof(bool), "False"), Description("Get or sets the glow effect of font style."),
		ControlUserMode(ControlUserModes.Design), Category("Appearance")]
		public override bool ShowGlow {
			get { return base.ShowGlow; }
			set {
				if(base.ShowGlow == value) return;
				isTextChanged = true;
				base.ShowGlow = value;
			}
		}

		#region web
		/// <summary>
		/// Gets the web font of items.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web font of items."), Serialization(SerializationMode.Web)]
		public Font WebFontItems {
			// Items use this font from the drawing settings, not the control's Font, which only
			// draws the caption.
			get { return DrawingSettings.ComboBox.FontItem; }
		}

		/// <summary>
		/// Gets the web segment width.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web segment width."), Serialization(SerializationMode.Web)]
		public int WebSegmentWidth {
			// Calling this runs SetTextWidth, which also assigns the control's Size as a side
			// effect.
			get { return SetTextWidth().Width; }
		}

		/// <summary>
		/// Gets the web image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web image."), Serialization(SerializationMode.Web)]
		public Image WebImage {
			get {
				// Built lazily on first use; an existing image is returned even if isTextChanged
				// is set.
				if(imgDraw != null) return imgDraw;
				Text_Draw();
				return imgDraw;
			}
		}

		/// <summary>
		/// Gets the web image of values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web image of values."), Serialization(SerializationMode.Web)]
		public Image WebImageValue {
			// Places every item side by side in one strip; with 3 items and a segment width of 180
			// the bitmap is 540 wide and item 2 starts at x = 360. Returns null when there are no
			// items.
			get {
				Image img = null;
				if(mItems.Count != 0) {
					var iWidth = WebSegmentWidth;
					img = new Bitmap(iWidth * mItems.Count, Height, PixelFormat.Format32bppPArgb);
					using(var gr = Graphics.FromImage(img)) {
						for(var i = 0; i < mItems.Count; i++) {
							gr.DrawImage(Value_Draw(i, ForeColor, ForeColorOutline), new Point(i * iWidth, 0));
						}
					}
				}
				return img;
			}
		}

		/// <summary>
		/// Gets the active web image of values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the active web image of values."), Serialization(SerializationMode.Web)]
		public Image WebImageValueActive {
			// Same strip layout as WebImageValue, drawn with the active colors used while a change
			// is pending.
			get {
				Image img = null;
				if(mItems.Count != 0) {
					var iWidth = WebSegmentWidth;
					img = new Bitmap(iWidth * mItems.Count, Height, PixelFormat.Format32bppPArgb);
					using(var gr = Graphics.FromImage(img)) {
						for(var i = 0; i < mItems.Count; i++) {
							gr.DrawImage(Value_Draw(i, DrawingSettings.ComboBox.ForeColorActive,
								DrawingSettings.ComboBox.ForeColorOutlineActive), new Point(i * iWidth, 0));
						}
					}
				}
				return img;
			}
		}

		/// <summary>
		/// Gets the web arrow up image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow up image."), Serialization(SerializationMode.Web)]
		public Image WebArrowUp {
			get {
				// The template image is disposed when the block ends; the caller owns the returned
				// image, and Arrow_Draw disposes it after drawing.
				using(var imgTmp = DrawingSettings.GeneralImages.ArrowUp) {
					return Drawing.GetColorSubstitution(imgTmp, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Inactive, false);
				}
			}
		}

		/// <summary>
		/// Gets the web arrow up active image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow up active image."), Serialization(SerializationMode.Web)]
		public Image WebArrowUpActive {
			get {
				using(var imgTmp = DrawingSettings.GeneralImages.ArrowUp) {
					return Drawing.GetColorSubstitution(imgTmp, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Active, false);
				}
			}
		}

		/// <summary>
		/// Gets the web arrow down image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow down image."), Serialization(SerializationMode.Web)]
		public Image WebArrowDown {
			get {
				using(var imgTmp = DrawingSettings.GeneralImages.ArrowDown) {
					return Drawing.GetColorSubstitution(imgTmp, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Inactive, false);
				}
			}
		}

		/// <summary>
		/// Gets the web arrow down active image.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow down active image."), Serialization(SerializationMode.Web)]
		public Image WebArrowDownActive {
			get {
				using(var imgTmp = DrawingSettings.GeneralImages.ArrowDown) {
					return Drawing.GetColorSubstitution(imgTmp, DrawingSettings.General.Replace, DrawingSettings.TemperatureEx.Active, false);
				}
			}
		}

		/// <summary>
		/// Gets the web arrow up location.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow up location."), Serialization(SerializationMode.Web)]
		public Point WebArrowUpLocation {
			// X is iWidthText + 18, so with the minimum width 92 the up arrow sits at (110, 30).
			get { return new Point(88 + iWidthText - 70, 30); }
		}

		/// <summary>
		/// Gets the web arrow down location.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), Category("Appearance"),
		Description("Gets the web arrow down location."), Serialization(SerializationMode.Web)]
		public Point WebArrowDownLocation {
			// The down arrow starts 2 pixels below the bottom edge of the up arrow, which sits at
			// y = 30.
			get { return new Point(88 + iWidthText - 70, 32 + (NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height)); }
		}
		#endregion

		#endregion

		#region constructor
		/// <summary>
		/// The assignments go through the overridden setters, which mark both layers dirty; the
		/// default size is 180 × 130.
		/// </summary>
		public ComboBox() {
			SuspendLayout();
			Name = EnumDesignerElements.COMBOBOX;
			Font = DrawingSettings.ComboBox.Font;
			ForeColor = DrawingSettings.ComboBox.ForeColor;
			ForeColorOutline = DrawingSettings.ComboBox.ForeColorOutline;
			Size = new Size(SEGMENT_WIDTH, SEGMENT_HEIGHT);
			ResumeLayout(false);
		}
		#endregion

		#region overloads
		/// <summary>
		/// A new skin can change the arrow images, so the arrow layer is marked for rebuild before
		/// the base handler runs.
		/// </summary>
		protected override void OnSkinChangeFinished(object sender, EventArgs e) {
			isEngineChanged = true;
			base.OnSkinChangeFinished(sender, e);
		}

		/// <summary>
		/// Clears event subscribers, frees both cached bitmaps, aborts the value and engine workers
		/// and empties the items. The base call runs even when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(IsDisposed) return;
			if(disposing) {
				ControlValueChanged = null;
				ValueChanged = null;
				if(imgDraw != null) {
					imgDraw.Dispose();
					imgDraw = null;
				}
				if(imgDrawValue != null) {
					imgDrawValue.Dispose();
					imgDrawValue = null;
				}
				if(thrEngineResult != null) { thrEngineResult.Abort(); thrEngineResult = null; }
				if(thrChangeValue != null) { thrChangeValue.Abort(); thrChangeValue = null; }
				mItems.Clear();
			}
			base.Dispose(disposing);
		}

		#region IControlInterface - Test
		/// <summary>
		/// Switches SetValue between test input, read as a percentage, and engine input matched by
		/// connection string.
		/// </summary>
		public void SetDesignAndTestMode(bool isTestMode) {
			if(this.isTestMode == isTestMode) return;
			this.isTestMode = isTestMode;
		}

		/// <summary>
		/// Values that do not match are ignored without error. Both paths set the pending and
		/// confirmed index together, so a pending change shown on screen is replaced by the
		/// incoming value.
		/// </summary>
		public void SetValue(object sender, SelraTorEventArgs e) {
			if(!this.HasValue(e)) return;
			if(isTestMode) {
				if(mItems.Count == 0) return;
				if(!(e.Value is double || e.Value is int || e.Value is long || e.Value is short || e.Value is byte)) return;
				var value = Convert.ToDouble(e.Value, CultureInfo.InvariantCulture);
				if(currentRealValue != value) {
					// The value is read as a percentage of the item count: with 5 items, 50 gives
					// (int)2.5 = 2, and 100 gives 5, which getValue clamps to 4.
					currentValue = currentRealValue = getValue((int) (mItems.Count / 100.0 * value));
					Invalidate();
				}
				// Counts every accepted numeric test value, including ones that leave the index
				// unchanged.
				++testValueCount;
				return;
			}
			if(mConnectionProperties == null || mConnectionProperties.Count <= 0) return;
			// Only values for the first connection property's connection string are accepted,
			// compared without regard to case.
			if(string.Compare(mConnectionProperties[0].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0) return;
			// Unlike test mode, a double is rejected here; a long outside the Int32 range makes
			// Convert.ToInt32 throw.
			if(!(e.Value is int || e.Value is long || e.Value is short || e.Value is byte)) return;
			var engineValue = Convert.ToInt32(e.Value, CultureInfo.InvariantCulture);
			if(currentRealValue == engineValue) return;
			currentValue = currentRealValue = getValue(engineValue);
			Invalidate();
		}

		/// <summary>
		/// Clamps an index to 0 … Count − 1, or returns -1 when there are no items; with 3 items, 7
		/// gives 2 and -4 gives 0.
		/// </summary>
		internal int getValue(int value) {
			if(mItems.Count == 0) {
				return -1;
			}
			if(value >= Items.Count) {
				 value = Items.Count - 1;
			}
			if(value < 0) {
				value = 0;
			}
			return value;
		}
		#endregion

		#region IControlInterface - Wizard
		/// <summary>
		/// Selects the first item again and forces both cached layers to be rebuilt.
		/// </summary>
		public void Reset() {
			currentValue = currentRealValue = getValue(0);
			isTextChanged = true;
			isEngineChanged = true;
			Invalidate();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
		[Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
		[Browsable(false)]
		public ConnectionPropertyCollection ConnectionProperties {
			// Reading the property creates the default connection properties if none exist yet.
			get {
				return GetConnectionProperties();
			}
			set {
				mConnectionProperties = value;
			}
		}

		/// <summary>
		/// When the list is null or empty, builds two Int64 properties in a fixed order. Index 0 is
		/// the input read by SetValue, and the last one is the output written by OnConnectionValue.
		/// A non-empty list is returned as it is.
		/// </summary>
		public ConnectionPropertyCollection GetConnectionProperties() {
			if(mConnectionProperties == null || mConnectionProperties.Count == 0) {
				mConnectionProperties = new ConnectionPropertyCollection();

				var iProperty = new ConnectionProperty {
					ControlElement = GetType().Name + EnumDesignerElements.VALUE,
					IsInput = true,
					SupportedDataTypes = { SelraTorDataType.Int64 },
					Description = LocalizationBasis.Get(EnumResourceLocalizationStrings.VALUE),
					ConnectionString = string.Empty
				};
				mConnectionProperties.Add(iProperty);

				iProperty = new ConnectionProperty {
					ControlElement = GetType().Name + EnumDesignerElements.ENGINERESULT,
					IsInput = false,
					SupportedDataTypes = { SelraTorDataType.Int64 },
					Description = LocalizationBasis.Get(EnumResourceLocalizationStrings.ENGINERESULT),
					ConnectionString = string.Empty
				};
				mConnectionProperties.Add(iProperty);
			}
			return mConnectionProperties;
		}

		/// <summary>
		/// Delegates to the collection's static helper with the current list, which may still be
		/// null.
		/// </summary>
		public void ClearConnections() {
			ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
		}

		/// <summary>
		/// A null property or drag item is ignored.
		/// </summary>
		public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem) {
			if(property == null || dragDropItem == null) return;
			property.SetParameters(dragDropItem);
		}
		#endregion
		#endregion

		#region implementations - Event
		/// <summary>
		/// Hit-tests the press against the same points Arrow_Draw uses, sized by the resource arrow
		/// icons. isMouseDown blocks further presses until mouse up.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			if(e.Button != MouseButtons.Left || isMouseDown) return;
			var iUp = WebArrowUpLocation;
			var rectUp = new Rectangle(iUp.X, iUp.Y,
			NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowUp.Height);
			if(rectUp.Contains(e.Location)) {
				isMouseDown = true;
				changedValue = true;
				isArrowUpPressed = true;
				isArrowDownPressed = false;
				isEngineChanged = true;
				// Aborting the pending release thread keeps it from clearing the pressed highlight
				// of this new press.
				if(thrMouseDown != null) { thrMouseDown.Abort(); thrMouseDown = null; }
				// getValue clamps the step; on the last item the index stays the same, and
				// OnChangeValue later finds no difference and sends nothing.
				currentValue = getValue(++currentValue);
				Invalidate();
				CallingChangeValue();
			} else {
				var iMiddle = WebArrowDownLocation;
				var rectDown = new Rectangle(iMiddle.X, iMiddle.Y,
				NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Width, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_ArrowDown.Height);
				if(rectDown.Contains(e.Location)) {
					isMouseDown = true;
					changedValue = true;
					isArrowUpPressed = false;
					isArrowDownPressed = true;
					isEngineChanged = true;
					if(thrMouseDown != null) { thrMouseDown.Abort(); thrMouseDown = null; }
					currentValue = getValue(--currentValue);
					Invalidate();
					CallingChangeValue();
				}
			}
			// The click sound plays only when one of the arrows was hit.
			if(!isMouseDown || !PlayAudioOnClick) return;
			Sound.PlaySound();
		}

		/// <summary>Starts the inspecting of changing value.</summary>
		private void CallingChangeValue() {
			// Every click cancels both pending workers before starting a new wait, so rapid clicks
			// are sent once; three clicks one second apart produce a single send two seconds after
			// the third.
			if(thrEngineResult != null) { thrEngineResult.Abort(); thrEngineResult = null; }
			if(thrChangeValue != null) { thrChangeValue.Abort(); }
			thrChangeValue = new Thread(OnChangeValue) { Name = GetType().Name + EnumDesignerElements.VALUE + Name };
			thrChangeValue.Start();
		}

		/// <summary>
		/// Runs on a worker thread. If the pending index equals the confirmed one it only leaves
		/// the changed state and repaints; otherwise it sends the index and starts the engine wait.
		/// </summary>
		private void OnChangeValue() {
			Thread.Sleep(CHANGE_VALUE_WAIT_TIME);
			if(currentValue == currentRealValue) {
				changedValue = false;
				OnRefresh();
				return;
			}
			OnConnectionValue(currentValue);
			if(thrEngineResult != null) { thrEngineResult.Abort(); }
			thrEngineResult = new Thread(OnEngineResult) { Name = GetType().Name + EnumDesignerElements.ENGINERESULT + Name };
			thrEngineResult.Start();
		}

		/// <summary>
		/// Sends only when there is a subscriber and the last connection property has a non-blank
		/// connection string; otherwise the click has no effect outside the control.
		/// </summary>
		private void OnConnectionValue(int realValue) {
			if((ControlValueChanged != null) && mConnectionProperties != null && mConnectionProperties.Count != 0 &&
				!string.IsNullOrWhiteSpace(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString)) {
				ControlValueChanged(this,new SelraTorEventArgs(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, (long) realValue));
			}
		}

		/// <summary>
		/// After the wait the display falls back to the confirmed index. If the engine's reply
		/// reached SetValue in time, that index already equals the one sent, so the shown item does
		/// not change.
		/// </summary>
		private void OnEngineResult() {
			Thread.Sleep(ENGINE_RESULT_WAIT_TIME);
			changedValue = false;
			currentValue = currentRealValue;
			OnRefresh();
		}

		/// <summary>
		/// Reports the pending index to ValueChanged as a double. A short thread then clears the
		/// pressed highlight.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			if(e.Button != MouseButtons.Left || !isMouseDown) return;
			isMouseDown = false;
			var value = ValueChanged;
			value?.Invoke(this, currentValue);
			thrMouseDown = new Thread(OnMouseDownFinished) { Name = GetType().Name + "_" + Name };
			thrMouseDown.Start();
		}

		/// <summary>
		/// Keeps the arrow highlighted for 200 ms after release, then marks the arrow layer dirty
		/// and repaints through the UI thread.
		/// </summary>
		private void OnMouseDownFinished() {
			Thread.Sleep(200);
			isArrowUpPressed = false;
			isArrowDownPressed = false;
			isEngineChanged = true;
			OnRefresh();
		}

		/// <summary>
		/// The base handler runs first, and SetTextWidth may then assign a new Size from the item
		/// widths.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			SetTextWidth();
			isTextChanged = true;
			isEngineChanged = true;
			Invalidate();
		}

		/// <summary>
		/// Calculates the text width from the items and sets the size of the control.
		/// </summary>
		internal Size SetTextWidth() {
			// The width grows to the widest measured item plus 1; a widest item of 120.4 pixels
			// gives 121 and a size of 209 × 130. With no items, or all items within 92, the size
			// stays 180 × 130.
			iWidthText = MIN_TEXTWIDTH;
			if(mItems.Count == 0) {
				Size = new Size(SEGMENT_WIDTH, SEGMENT_HEIGHT);
				return Size;
			}
			foreach(var str in mItems) {
				var size = Drawing.GetAutoSize(str, WebFontItems);
				if(size.Width > iWidthText) {
					iWidthText = (int)size.Width + 1;
				}
			}
			Size = iWidthText > MIN_TEXTWIDTH ? new Size(88 + iWidthText, SEGMENT_HEIGHT) : new Size(SEGMENT_WIDTH, SEGMENT_HEIGHT);
			return Size;
		}

		/// <summary>
		/// Repaints the control on the UI thread.
		/// </summary>
		private void OnRefresh() {
			// Worker threads call this, so the repaint is posted to the UI thread, and the worker
			// does not wait for it to finish.
			if(InvokeRequired) {
				BeginInvoke(new Action(OnRefresh));
				return;
			}
			Invalidate();
		}


		/// <summary>
		/// Only in design mode does a change of enabled state rebuild the cached layers, which hold
		/// the disabled look.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e) {
			if(DesignMode) {
				isTextChanged = true;
				isEngineChanged = true;
				Invalidate();
			}
			base.OnEnabledChanged(e);
		}
		#endregion

		#region implementations - Drawing
		/// <summary>
		/// Skips painting during a skin change or at zero size. Layers are drawn in order: caption
		/// bracket, arrows, then the selected item, which is rebuilt and disposed on every paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			if(SkinChanging) return;
			if(Width <= 0 || Height <= 0) return;

			// Smoothing mode defines the quality of the output
			var gr = e.Graphics;
			gr.SmoothingMode = DrawingMode;
			//** set quality 
			gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
			gr.TextRenderingHint = TextRenderingHint.AntiAlias;
			if(isTextChanged || imgDraw == null) Text_Draw();
			if(imgDraw != null) gr.DrawImage(imgDraw, 0, 0, imgDraw.Width, imgDraw.Height);
			if(isEngineChanged || imgDrawValue == null) Arrow_Draw();
			if(imgDrawValue != null) gr.DrawImage(imgDrawValue, 0, 0, imgDrawValue.Width, imgDrawValue.Height);
			// While a change is pending, the pending index is drawn in the active colors;
			// otherwise the confirmed index is drawn in the normal colors.
			var index = changedValue ? getValue(currentValue) : getValue(currentRealValue);
			var color = changedValue ? DrawingSettings.ComboBox.ForeColorActive : ForeColor;
			var colorOutline = changedValue ? DrawingSettings.ComboBox.ForeColorOutlineActive : ForeColorOutline;
			using(var icon = Value_Draw(index, color, colorOutline)) {
				if(icon != null) gr.DrawImage(icon, 0, 0, icon.Width, icon.Height);
			}
			isTextChanged = false;
			isEngineChanged = false;
		}

		/// <summary>
		/// Draws the values of combobox.
		/// </summary>
		/// <param name="index">The index of the item to draw.</param>
		/// <param name="color">The color of the text.</param>
		/// <param name="colorOutline">The outline color of the text.</param>
		private Image Value_Draw(int index, Color color, Color colorOutline) {
			// Returns null for no items or index -1. The text goes into a rectangle at (10, 49)
			// that is iWidthText wide and 30 high, and the image is replaced by its disabled form
			// when the control is disabled.
			if(mItems.Count == 0 || index == -1) { return null; }
			Image img = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
			using(var gr = Graphics.FromImage(img)) {
				gr.SmoothingMode = DrawingMode;
				gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gr.TextRenderingHint = TextRenderingHint.AntiAlias;
				Drawing.DrawStringOutline(gr, mItems[index], WebFontItems, color, colorOutline, ContentAlignment.MiddleLeft,
					new RectangleF(10, 49, iWidthText, 30), ShowGlow);
			}
			return Enabled ? img : Drawing.GetImageDisabled(img);
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		private void Text_Draw() {
			// The old bitmap is disposed before a new one of the current size is created.
			if(imgDraw != null) {
				imgDraw.Dispose();
				imgDraw = null;
			}
			imgDraw = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
			using(var gr = Graphics.FromImage(imgDraw)) {
				gr.SmoothingMode = DrawingMode;
				gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gr.TextRenderingHint = TextRenderingHint.AntiAlias;
				// The bracket rectangle has the fixed segment width, and the line length
				// iWidthText − 11 follows the measured text width.
				Drawing.DrawBracket(gr, mCaption, Font, ForeColor, ForeColorOutline,
					new Rectangle(0, 0, SEGMENT_WIDTH, BRACKET_HEIGHT), cLineColor, iWidthText - 11, false);
			}
			if(!Enabled) { imgDraw = Drawing.GetImageDisabled(imgDraw); }
		}

		/// <summary>
		/// Draws the arrows up and down.
		/// </summary>
		private void Arrow_Draw() {
			// Picks the active or inactive image for each arrow from the pressed flags set by the
			// mouse handlers.
			var canDraw = imgDrawValue != null;
			if(canDraw) imgDrawValue.Dispose();
			imgDrawValue = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
			using(var gr = Graphics.FromImage(imgDrawValue)) {
				gr.SmoothingMode = DrawingMode;
				gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gr.TextRenderingHint = TextRenderingHint.AntiAlias;

				if(isArrowUpPressed) using(var arrowUpActive = WebArrowUpActive) gr.DrawImage(arrowUpActive, WebArrowUpLocation.X, WebArrowUpLocation.Y);
				else using(var arrowUp = WebArrowUp) gr.DrawImage(arrowUp, WebArrowUpLocation.X, WebArrowUpLocation.Y);
				if(isArrowDownPressed) using(var arrowDownActive = WebArrowDownActive) gr.DrawImage(arrowDownActive, WebArrowDownLocation.X, WebArrowDownLocation.Y);
				else using(var arrowDown = WebArrowDown) gr.DrawImage(arrowDown, WebArrowDownLocation.X, WebArrowDownLocation.Y);
			}
			if(!Enabled) { imgDrawValue = Drawing.GetImageDisabled(imgDrawValue); }
		}
		#endregion
	}
}
