/*
 * Paints a translucent layer of its own BackColor over the area it covers, with an optional
 * centred message on top. The control is marked transparent to the window manager and opaque to
 * WinForms, so no background is erased and what lies beneath shows through the partly transparent
 * fill. Whenever a property or background colour changes, it invalidates itself and the matching
 * region of its parent, so the content beneath is redrawn before the overlay paints over it again.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

internal class OverlayMessageControl : UserControl {
	private const bool DefaultShowMessage = true;
	private const string DefaultMessage = "Overlay Message";
	private const int DefaultAlpha = 128;

	private bool drawMessage = true;
	private string message = "Overlay Message";
	private int alpha = 128;

	[DefaultValue( true )]
	public bool ShowMessage {
		get { return this.drawMessage; }
		set {
			if( this.drawMessage != value ) {
				this.drawMessage = value;
				this.InvalidateOverlay();
			}
		}
	}
	[DefaultValue( "Overlay Message" )]
	public string Message {
		get { return this.message; }
		set {
			if( this.message != value ) {
				this.message = value;
				this.InvalidateOverlay();
			}
		}
	}
	/// <summary>
	/// Used as the alpha of the fill, so it must stay between 0 and 255 or Color.FromArgb throws
	/// during painting.
	/// </summary>
	[DefaultValue( 128 )]
	public int Alpha {
		get { return this.alpha; }
		set {
			if( this.alpha != value ) {
				this.alpha = value;
				this.InvalidateOverlay();
			}
		}
	}

	protected override CreateParams CreateParams {
		get {
			CreateParams cp = base.CreateParams;
			cp.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT
			return cp;
		}
	}

	public OverlayMessageControl() {
		this.SetStyle(
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.UserPaint |
			ControlStyles.ResizeRedraw |
			ControlStyles.SupportsTransparentBackColor |
			ControlStyles.Opaque,
			true
		);

		// Cloned so that setting the alignment does not alter the shared GenericDefault instance.
		this.olayFormat = (StringFormat) StringFormat.GenericDefault.Clone();
		this.olayFormat.Alignment = StringAlignment.Center;
		this.olayFormat.LineAlignment = StringAlignment.Center;
	}
	protected override void OnPaint( PaintEventArgs e ) {
		base.OnPaint( e );
		e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

		using( var overlayColor = new SolidBrush( Color.FromArgb( this.alpha, this.BackColor ) ) ) {
			e.Graphics.FillRectangle( overlayColor, this.ClientRectangle );
		}

		if( this.drawMessage ) {
			using( var overlayFontColor = new SolidBrush( this.ForeColor ) ) {
				e.Graphics.DrawString( this.message, this.Font, overlayFontColor, this.ClientRectangle, this.olayFormat );
			}
		}
	}
	protected override void OnBackColorChanged( System.EventArgs e ) {
		this.InvalidateOverlay();
		base.OnBackColorChanged( e );
	}
	protected override void OnParentBackColorChanged( System.EventArgs e ) {
		this.InvalidateOverlay();
		base.OnParentBackColorChanged( e );
	}
	protected void InvalidateOverlay() {
		this.Invalidate();
		if( this.Parent != null ) {
			// Passing true also invalidates the parent's child controls in that region.
			this.Parent.Invalidate( this.Bounds, true );
		}
	}

	private StringFormat olayFormat;
}
