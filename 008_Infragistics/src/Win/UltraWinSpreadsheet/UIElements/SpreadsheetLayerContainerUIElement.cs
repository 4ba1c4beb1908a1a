/*
 * Hosts a spreadsheet view object as a UI element by passing WinForms mouse, capture and
 * appearance calls to a SpreadsheetLayerContainer helper, and by answering that helper's
 * ISpreadsheetLayerContainerOwner callbacks for focus, bounds, size, hover state and tooltips.
 * Derived classes supply the helper through CreateContainerHelper, which the constructor calls
 * once after it stores the view. The mouse enter and leave overrides set the _isMouseOver flag,
 * and IsMouseOver reads it back. The helper's Cursor is read when the element's appearance is
 * resolved.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Controls;
using Infragistics.Controls.Core;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;
using PortableRect = Infragistics.Portable.Rect;
using PortableSize = Infragistics.Portable.Size;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	internal abstract class SpreadsheetLayerContainerUIElement<T> : ElementLayerContainer<T>, ISpreadsheetLayerContainerOwner
		where T : class, ISupportPropertyChangeNotifications
	{
		private bool _isMouseOver;

		private readonly T _view;

		private readonly SpreadsheetLayerContainer<T> _containerHelper;

		/// <summary>
		/// Holds the most recent tooltip. ShowToolTip hides it and then replaces it with a new
		/// instance.
		/// </summary>
		private ToolTip tooltip;
		/// <summary>
		/// The order matters here: _view must be assigned before CreateContainerHelper runs,
		/// because the derived overrides pass View into the helper they build and would otherwise
		/// pass null.
		/// </summary>
		internal SpreadsheetLayerContainerUIElement(SpreadsheetAreaUIElement parent, T view)
			: base(parent)
		{
			CoreUtilities.ValidateNotNull(view);

			_view = view;
			_containerHelper = this.CreateContainerHelper();
		}

		internal T View { get { return _view; } }

		internal abstract SpreadsheetLayerContainer<T> CreateContainerHelper();

		void ISpreadsheetLayerContainerOwner.FocusControlIfNeeded()
		{
			Control controlElement = Control;
			// Focus is taken when no form is active or when the control's form is the active one,
			// so clicking a pane does not pull focus from another window.
			if (controlElement != null && (Utilities.ActiveForm == null || controlElement.ContainsFocus || controlElement.FindForm() == Utilities.ActiveForm))
			{
				((ISpreadsheetView)controlElement).Focus();
			}
		}

		/// <summary>
		/// Gives the whole control's rectangle in this element's coordinates. For example, an
		/// element at (100,40) inside an 800x600 control yields (-100,-40,800,600). It returns
		/// Empty when the element has no control.
		/// </summary>
		PortableRect ISpreadsheetLayerContainerOwner.GetRelativeSpreadsheetControlBounds()
		{
			Control controlElement = this.Control;
			if (controlElement != null)
			{
				System.Drawing.Rectangle paneRect = Rect;
				return new PortableRect(-paneRect.X, -paneRect.Y, controlElement.Width, controlElement.Height);
			}

			return PortableRect.Empty;
		}

		PortableSize ISpreadsheetLayerContainerOwner.GetLayerContainerSize()
		{
			var containerRect = this.Rect;
			return new PortableSize(containerRect.Width, Rect.Height);
		}

		bool ISpreadsheetLayerContainerOwner.IsMouseOver()
		{
			return _isMouseOver;
		}

		bool ISpreadsheetLayerContainerOwner.IsToolTipAllowed()
		{
			return true;
		}

		void ISpreadsheetLayerContainerOwner.OnCursorChanged(SpreadsheetCursor cursor)
		{
		}

		void ISpreadsheetLayerContainerOwner.ShowToolTip(SpreadsheetToolTipContext spreadsheetToolTipContext)
		{
			HideToolTip();

		    // The tooltip position is relative to this element, so adding Rect's origin turns it
		    // into control client coordinates. For example, (10,5) in an element at (200,30)
		    // becomes (210,35), which PointToScreen then maps to the screen.
		    var relativePoint = SpreadsheetUtilities.GetPoint(spreadsheetToolTipContext.Position);
            Point point = new Point(relativePoint.X + Rect.X, relativePoint.Y + Rect.Y);


            point = Control.PointToScreen(point);
			UltraControlBase controlBase = Control as UltraControlBase;
			var role =  controlBase!=null ? controlBase.ComponentRole : null;
			tooltip = new ToolTip(Control,role);
			// The delay is in milliseconds.
			tooltip.InitialDelay = 500;
			tooltip.ToolTipText = (string)spreadsheetToolTipContext.ToolTip;
			
			// If finding the owning form throws, the exception is swallowed and the owner stays
			// unset, so the tooltip is still shown.
			try
			{
				tooltip.Owner = tooltip.OwningControl.FindForm();
			}
			catch
			{
			} 

			// 	Make sure to calculate the position in screen coordinates
			tooltip.Show(point);
		}

		void ISpreadsheetLayerContainerOwner.HideToolTip()
		{
			HideToolTip();
		}

		private void HideToolTip()
		{
			if (tooltip != null && tooltip.IsVisible)
			{
				tooltip.Hide();
			}
		}

		protected internal override void OnCaptureAborted()
		{
			_containerHelper.OnLostMouseCapture();
			base.OnCaptureAborted();
		}

		internal override void OnGotCapture()
		{
			this._containerHelper.OnGotMouseCapture();
			base.OnGotCapture();
		}

		protected internal override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			// When the helper reports that it handled the press, true is returned and the base
			// handling, including any capture request, is skipped.
			if (_containerHelper.OnMouseDown(new MouseProxy(this, e)))
			{
				return true;
			}

			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		protected internal override void OnMouseEnter()
		{
            // Enter and leave carry no event arguments, so a MouseEventArgs with no buttons is
            // built at the cursor's current client position. The flag is set first so that
            // IsMouseOver already reports the new state.
            _isMouseOver = true;
		    var mouseCursorPosition = Control.PointToClient(System.Windows.Forms.Cursor.Position);

		    
            var mouseEventArgs = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, mouseCursorPosition.X, mouseCursorPosition.Y, 0);
            _containerHelper.OnMouseEnter(new MouseProxy(this, mouseEventArgs));

            base.OnMouseEnter();
        }

		protected internal override void OnMouseLeave()
		{
            // Cleared before the helper is told, mirroring OnMouseEnter.
            _isMouseOver = false;
		    var mouseCursorPosition = Control.PointToClient(System.Windows.Forms.Cursor.Position);


            var mouseEventArgs = new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, mouseCursorPosition.X, mouseCursorPosition.Y, 0);
            _containerHelper.OnMouseLeave(new MouseProxy(this, mouseEventArgs));
			base.OnMouseLeave();
		}

		protected internal override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			_containerHelper.OnMouseMove(new MouseProxy(this, e));
			base.OnMouseMove(e);
		}

		protected internal override bool OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			_containerHelper.OnMouseUp(new MouseProxy(this, e));

			return base.OnMouseUp(e);
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The helper's cursor is used only when no cursor has been set yet and the caller
			// asked for one.
			if (appearance.HasPropertyBeenSet(AppearancePropFlags.Cursor) == false && (requestedProps & AppearancePropFlags.Cursor) != 0)
			{
				SpreadsheetCursor cursor = _containerHelper.Cursor;
				appearance.Cursor = SpreadsheetUtilities.GetCachedCursor(cursor);

				// Remove the requested prop flag so we don't search for other values.
				requestedProps &= ~(AppearancePropFlags.Cursor);
			}
		}
	}
}
