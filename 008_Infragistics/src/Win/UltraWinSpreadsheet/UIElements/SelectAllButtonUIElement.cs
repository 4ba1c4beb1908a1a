using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Controls.Core;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	/// <summary>
	/// UI Element for the Select All button.
	/// </summary>
	public class SelectAllButtonUIElement : UIElement
	{
		#region Constants

		/// <summary>
		/// Insets of the corner triangle from the content rect; with a 20 pixel high rect the
		/// triangle is 20 - 4 - 3 = 13 pixels on each leg.
		/// </summary>
		private const int topMargin = 4;
		private const int bottomMargin = 3;
		private const int rightMargin = 3;

		#endregion Constants

		#region Member Variables

		private bool isHotTracked;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectAllButtonUIElement"/> class.
		/// </summary>
		/// <param name="parent"></param>
		public SelectAllButtonUIElement(UIElement parent) : base(parent)
		{
		}

		#endregion Constructor

		#region Properties

		internal UltraSpreadsheet Spreadsheet
		{
			get { return SpreadsheetUtilities.GetSpreadsheet(this); }
		}

		internal SpreadsheetAreaUIElement SpreadsheetAreaUIElement
		{
			get { return this.GetAncestor(typeof(SpreadsheetAreaUIElement)) as SpreadsheetAreaUIElement; }
		}

		/// <summary>
		/// The UIElement Border Style.
		/// </summary>
		/// <value>This is one of the <see cref="UIElementBorderStyle"/> enumeration values.</value>
		/// <seealso cref="UIElementBorderStyle"/>
		/// <seealso cref="UIElement.DefaultBorderStyle"/>
		public override UIElementBorderStyle BorderStyle
		{
			// Always reports no border; the setter still passes the value to the base.
			get { return UIElementBorderStyle.None; }
			set { base.BorderStyle = value; }
		}

		#endregion Properties

		#region Methods

		#region Overridden Methods

		#region DrawForeground

		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			Rectangle contentRect = this.RectInsideBorders;

			// Get the foreground brush.
			Brush foreColorBrush = drawParams.CreateSolidBrush(drawParams.AppearanceData.ForeColor);

			// Create a triangle in the bottom right corner.
			int right = contentRect.Right - rightMargin;
			int top = contentRect.Top + topMargin;
			int bottom = contentRect.Bottom - bottomMargin;
			// The triangle is right-angled and isosceles, so its width equals its height.
			int dimension = bottom - top;

			GraphicsPath path = new GraphicsPath();
			path.AddLine(right, top, right, bottom);
			path.AddLine(right, bottom, right - dimension, bottom);
			path.AddLine(right - dimension, bottom, right, top);

			// The smoothing mode is restored in finally so later drawing with the same Graphics is
			// not left antialiased.
			SmoothingMode origSmoothingMode = drawParams.Graphics.SmoothingMode;

			try
			{
				drawParams.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

				drawParams.Graphics.FillPath(foreColorBrush, path);
			}
			finally
			{
				drawParams.Graphics.SmoothingMode = origSmoothingMode;

				if (path != null)
					path.Dispose();

				if (foreColorBrush != null)
					foreColorBrush.Dispose();
			}
		}


		#endregion DrawForeground
		#region InitAppearance

		/// <summary>
		/// Allows derived classes to complete appearance resolution.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			UltraSpreadsheet spreadsheet = this.Spreadsheet;

			// The look uses hot-tracking and whether the whole sheet is the single selection.
			spreadsheet.SpreadsheetLook.ResolveSelectAllButtonAppearance(
				ref appearance,
				ref requestedProps,
				this.isHotTracked,
				spreadsheet.Implementation.SheetManager.HasSingleSelectionWithAllRowsAndColumns);
		}

		#endregion InitAppearance

	    #region OnMouseDown

		/// <summary>
		/// Called when the mouse has been pressed down.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement">
		/// Indicates whether the ControlUIElement should capture the mouse for this element.
		/// </param>
		/// <returns></returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			SpreadsheetAreaUIElement spreadsheetElement = this.SpreadsheetAreaUIElement;
			MouseProxy mouse = new MouseProxy(this, e);

			// Notifies the spreadsheet before base handling; no button state is filtered, so every
			// button reaches it.
			spreadsheetElement.Spreadsheet.Implementation.OnMouseDownSelectAllButton(
				mouse,
				null);

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		#endregion OnMouseDown
		#region ONMouseEnter

		/// <summary>
		/// Used to notify the element that the mouse has entered it.
		/// </summary>
		protected internal override void OnMouseEnter()
		{
			this.isHotTracked = true;

			base.OnMouseEnter();

			// Redraw so the hot-tracked appearance shows at once.
			this.Invalidate();
		}

		#endregion OnMouseEnter
		#region ONMouseLeave

		/// <summary>
		/// Used to notify the element that the mouse has left it.
		/// </summary>
		protected internal override void OnMouseLeave()
		{
			this.isHotTracked = false;

			base.OnMouseLeave();

			// Redraw so the hot-tracked appearance is cleared.
			this.Invalidate();
		}

		#endregion OnMouseLeave

		#endregion Overridden Methods

		#endregion Methods
	}
}
