/*
 * Provides a container control whose top strip of HeaderHeight pixels shows a caption and a toggle
 * image at its right edge, while child controls sit in the area below. Pressing and releasing the
 * left button on that image, or pressing Space or Return while it has focus, flips Expanded. The
 * Expanded setter raises ExpandedChanging, resizes the control through GetPreferredHeight, can
 * collapse sibling expanders, and raises ExpandedChanged. In CollapseExpand mode a collapsed
 * control shrinks to its header, while ReduceExtend switches between two stored heights. Each size
 * change refreshes the stored heights, unless AutoSize is on and children exist, in which case the
 * height follows the lowest child.
 */
using ControlsResources = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace System.Windows.Forms
{
    [Serializable]
    [ToolboxBitmap( typeof( GroupBox ) )]
    [Designer( typeof( ExpanderDesigner ) )]
    public class Expander : NORREFEN.SelraTor.ScreenDesigner.Controls.BaseSkinControl
    {
        /// <summary>
        /// Raised from the Expanded setter before the field changes, so handlers still read the old
        /// Expanded value and the old height.
        /// </summary>
        public event EventHandler ExpandedChanging;
        /// <summary>
        /// Raised after the new height is applied and, when expanding, after sibling expanders have
        /// been collapsed.
        /// </summary>
        public event EventHandler ExpandedChanged;
    
        /// <summary>
        /// Shared by DefaultSize and the initial stored heights, so a new control starts at 100
        /// pixels expanded and 50 reduced.
        /// </summary>
        private static readonly int DefaultHeight = 100;
    
        /// <summary>
        /// Drawn in the header instead of Text, so changing Text alone shows nothing new.
        /// </summary>
        private string mCaption;
        private bool mAutoCollapse;
        private ExpansionModes mExpansionMode = ExpansionModes.CollapseExpand;
        private bool mExpanded = true;
        /// <summary>
        /// The heights used when no auto-size height applies: reduced and extended serve
        /// ReduceExtend mode, expanded serves CollapseExpand. ChangeContentHeight keeps them in
        /// step with manual resizes.
        /// </summary>
        private int mReducedHeight = DefaultHeight / 2;
        private int mExtendedHeight = DefaultHeight;
        private int mExpandedHeight = DefaultHeight;
    
        /// <summary>
        /// The static resource images are the defaults that the Reset methods assign and the
        /// ShouldSerialize methods compare against by reference.
        /// </summary>
        private static readonly Image ResourceCollapseImage = ControlsResources.CollapseDefault;
        private Image mCollapseImage = null;
        private Image mCollapseActiveImage = null;
    
        private static readonly Image ResourceExpandImage = ControlsResources.ExpandDefault;
        private Image mExpandImage = null;
        private Image mExpandActiveImage = null;
    
        private static readonly Image ResourceReduceImage = ControlsResources.ReduceDefault;
        private Image mReduceImage = null;
        private Image mReduceActiveImage = null;
    
        private static readonly Image ResourceExtendImage = ControlsResources.ExtendDefault;
        private Image mExtendImage = null;
        private Image mExtendActiveImage = null;
    
        /// <summary>
        /// Set only while painting the header, so it stays empty until the first paint and mouse
        /// presses cannot hit the toggle before then.
        /// </summary>
        private Rectangle mToggleButtonRectangle = new Rectangle();

        public Expander()
        {
            DoubleBuffered = true;
            SetStyle( ControlStyles.ResizeRedraw, true );
            AutoSize = true;
            BackgroundImageLayout = ImageLayout.None;

            // Loads the default toggle images, so a new control shows a toggle without any
            // designer setting.
            ResetAllImageProperties();
            // Height here comes from the base constructor; with the DefaultSize height of 100 this
            // gives a reduced height of 50 and expanded and extended heights of 100.
            mReducedHeight = Height / 2;
            mExpandedHeight = mExtendedHeight = Height;

            // With no children yet, auto-size cannot apply, so this takes the stored expanded
            // height.
            UpdateHeight();
        }

        internal void ResetAllImageProperties()
        {
            ResetCollapseImage();
            ResetCollapseActiveImage();
            ResetExpandImage();
            ResetExpandActiveImage();
            ResetReduceImage();
            ResetReduceActiveImage();
            ResetExtendImage();
            ResetExtendActiveImage();
        }

        private void UpdateHeight()
        {
            Height = GetPreferredHeight();
        }

        /// <summary>
        /// Gives accordion behaviour: expanding one CollapseExpand expander closes every other
        /// expanded CollapseExpand expander on the same parent. Siblings in ReduceExtend mode are
        /// left alone.
        /// </summary>
        private void UpdateSiblings()
        {
            if( mAutoCollapse && Parent != null && mExpansionMode == ExpansionModes.CollapseExpand )
            {
                var expanders = 
                                from Control control in Parent.Controls 
                                where control is Expander && control != this
                                      && ( ( Expander ) control ).ExpansionMode == ExpansionModes.CollapseExpand
                                      && ( ( Expander ) control ).Expanded 
                                select ( ( Expander ) control );

                // Each sibling is set to false, and that setter calls UpdateSiblings only when
                // expanding, so the loop cannot recurse back into this control.
                foreach( var expander in expanders )
                {
                    // ReSharper disable once PossibleNullReferenceException
                    expander.Expanded = false;
                }
            }
        }

        [Browsable( true )]
        [EditorBrowsable( EditorBrowsableState.Always )]
        [DefaultValue( true )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
                // Resizes at once, because OnAutoSizeChanged runs only when the value actually
                // changes.
                UpdateHeight();
            }
        }

        protected bool AutoSizePossible
        {
            // Auto-size needs at least one child; an empty expander falls back to the stored
            // heights even when AutoSize is true.
            get { return AutoSize && Controls.Count > 0; }
        }

        [DefaultValue( typeof( ImageLayout ), "None" )]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        public string Caption
        {
            get
            {
                return mCaption;
            }

            set
            {
                // An ordinal comparison that treats two nulls as equal, so a repaint is only
                // requested for a real change.
                bool doUpdate = string.Compare( mCaption, value, StringComparison.Ordinal ) != 0;
                mCaption = value;
                if( doUpdate )
                    Invalidate();
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( false )]
        [Description( "Get or sets a value indicating whether other expanders on the same parent are collapsed if the current expander is expanded. Only when ExpansionMode is set to ExpansionModes.CollapseExpand." )]
        public virtual bool AutoCollapse
        {
            get
            {
                return mAutoCollapse;
            }
            set
            {
                if( mAutoCollapse != value )
                    mAutoCollapse = value;
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( typeof( ExpansionModes ), "CollapseExpand" )]
        [Description( "Get or sets the expansion mode of the expander. ReduceExtend deactivates AutoSize." )]
        public virtual ExpansionModes ExpansionMode
        {
            get
            {
                return mExpansionMode;
            }
            set
            {
                bool doUpdate = mExpansionMode != value;
                mExpansionMode = value;
                if( doUpdate )
                {
                    // The mode decides both the collapsed height and which stored height is used,
                    // so the height is recomputed at once.
                    Height = GetPreferredHeight();
                    Invalidate();
                }
            }
        }

        [Category( "Behavior" )]
        [DefaultValue( true )]
        [Description( "Get or sets a value indicating whether the expander is expanded/extended." )]
        public virtual bool Expanded
        {
            get
            {
                return mExpanded;
            }
            set
            {
                if( mExpanded != value )
                {
                    // Layout is suspended while the height changes, and ResumeLayout(false) then
                    // resumes it without forcing a layout pass.
                    SuspendLayout();
                    OnExpandedChanging( EventArgs.Empty );
                    // The field must change before UpdateHeight. GetPreferredHeight reads it, and
                    // the resize triggers ChangeContentHeight, which stores the new size under the
                    // state in mExpanded; setting it later would overwrite the old state's stored
                    // height.
                    mExpanded = value;
                    UpdateHeight();
                    // Only expanding collapses siblings; collapsing this control leaves the others
                    // as they are.
                    if( value )
                        UpdateSiblings();
                    OnExpandedChanged( EventArgs.Empty );
                    ResumeLayout( false );
                    Invalidate();
                    // Forces an immediate repaint so the header toggle shows the new state without
                    // waiting for the message queue.
                    Update();
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid, and setting it does not resize the control; the value is
        /// used the next time GetPreferredHeight runs without auto-size.
        /// </summary>
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public int ReducedHeight
        {
            get { return mReducedHeight; }
            set { mReducedHeight = value; }
        }

        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public int ExtendedHeight
        {
            get { return mExtendedHeight; }
            set { mExtendedHeight = value; }
        }
        
        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Never )]
        public int ExpandedHeight
        {
            get { return mExpandedHeight; }
            set { mExpandedHeight = value; }
        }
        
        [Category( "Appearance" )]
        [Description( "Get or sets the image displayed in the Expander control to collapse the expander." )]
        public virtual Image CollapseImage
        {
            get { return mCollapseImage; }
            set
            {
                // Images are compared by reference, so assigning the same image object again does
                // not repaint.
                bool doUpdate = mCollapseImage != value;
                mCollapseImage = value;
                if( doUpdate )
                    Invalidate();
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultCollapseImage
        {
            get { return ResourceCollapseImage; }
        }

        /// <summary>
        /// Designer tooling finds Reset and ShouldSerialize methods by property name, so renaming
        /// the property without them breaks reset and code serialization.
        /// </summary>
        protected void ResetCollapseImage()
        {
            CollapseImage = DefaultCollapseImage;
        }

        protected bool ShouldSerializeCollapseImage()
        {
            // True only when a different image object is assigned, so the shared default resource
            // is never written into designer code.
            return CollapseImage != DefaultCollapseImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the hover active of CollapseImage." )]
        public virtual Image CollapseActiveImage
        {
            get { return mCollapseActiveImage; }
            // No repaint here, because an active image is only shown while the toggle is pressed,
            // and OnMouseDown already invalidates then.
            set
            {
                if( mCollapseActiveImage != value )
                    mCollapseActiveImage = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultCollapseActiveImage
        {
            // A null default makes GetToggleButtonImage fall back to the normal image while the
            // toggle is pressed.
            get { return null; }
        }

        protected void ResetCollapseActiveImage()
        {
            CollapseActiveImage = DefaultCollapseActiveImage;
        }

        protected bool ShouldSerializeCollapseActiveImage()
        {
            return CollapseActiveImage != DefaultCollapseActiveImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the image displayed in the Expander control to expand the expander." )]
        public virtual Image ExpandImage
        {
            get { return mExpandImage; }
            set
            {
                if( mExpandImage != value )
                {
                    mExpandImage = value;
                    Invalidate();
                }
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultExpandImage
        {
            get { return ResourceExpandImage; }
        }

        protected void ResetExpandImage()
        {
            ExpandImage = DefaultExpandImage;
        }

        protected bool ShouldSerializeExpandImage()
        {
            return ExpandImage != DefaultExpandImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the active image of ExpandImage." )]
        public virtual Image ExpandActiveImage
        {
            get { return mExpandActiveImage; }
            set
            {
                if( mExpandActiveImage != value )
                    mExpandActiveImage = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultExpandActiveImage
        {
            get { return null; }
        }

        protected void ResetExpandActiveImage()
        {
            ExpandActiveImage = DefaultExpandActiveImage;
        }

        protected bool ShouldSerializeExpandActiveImage()
        {
            return ExpandActiveImage != DefaultExpandActiveImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the image displayed in the Extender control to reduce the extender." )]
        public virtual Image ReduceImage
        {
            get { return mReduceImage; }
            set
            {
                if( mReduceImage != value )
                {
                    mReduceImage = value;
                    Invalidate();
                }
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultReduceImage
        {
            get { return ResourceReduceImage; }
        }

        protected void ResetReduceImage()
        {
            ReduceImage = DefaultReduceImage;
        }

        protected bool ShouldSerializeReduceImage()
        {
            return ReduceImage != DefaultReduceImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the hover active of ReduceImage." )]
        public virtual Image ReduceActiveImage
        {
            get { return mReduceActiveImage; }
            set
            {
                if( mReduceActiveImage != value )
                    mReduceActiveImage = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultReduceActiveImage
        {
            get { return null; }
        }

        protected void ResetReduceActiveImage()
        {
            ReduceActiveImage = DefaultReduceActiveImage;
        }

        protected bool ShouldSerializeReduceActiveImage()
        {
            return ReduceActiveImage != DefaultReduceActiveImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the image displayed in the Extender control to extend the extender." )]
        public virtual Image ExtendImage
        {
            get { return mExtendImage; }
            set
            {
                bool doUpdate = mExtendImage != value;
                mExtendImage = value;
                if( doUpdate )
                    Invalidate();
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultExtendImage
        {
            get { return ResourceExtendImage; }
        }

        protected void ResetExtendImage()
        {
            ExtendImage = DefaultExtendImage;
        }

        protected bool ShouldSerializeExtendImage()
        {
            return ExtendImage != DefaultExtendImage;
        }

        [Category( "Appearance" )]
        [Description( "Get or sets the active image of ExtendImage." )]
        public virtual Image ExtendActiveImage
        {
            get { return mExtendActiveImage; }
            set
            {
                if( mExtendActiveImage != value )
                    mExtendActiveImage = value;
            }
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public virtual Image DefaultExtendActiveImage
        {
            get { return null; }
        }

        protected void ResetExtendActiveImage()
        {
            ExtendActiveImage = DefaultExtendActiveImage;
        }

        protected bool ShouldSerializeExtendActiveImage()
        {
            return ExtendActiveImage != DefaultExtendActiveImage;
        }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public Rectangle HeaderRectangle
        {
            // Spans the full width at the top; with the default 22 pixels it covers y from 0 to
            // 21.
            get { return new Rectangle( 0, 0, Width, HeaderHeight ); }
        }

        [Browsable( false )]
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Rectangle ToggleButtonRectangle
        {
            // The rectangle from the most recent header paint, used for mouse hit tests and the
            // focus rectangle.
            get { return mToggleButtonRectangle; }
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                // Places children below the header and inside Padding, clamping negative sizes to
                // zero. For a 200 by 100 client area with padding 3 this gives (3, 25, 194, 72).
                return new Rectangle(
                      Padding.Left
                    , HeaderHeight + Padding.Top
                    , Math.Max( ClientSize.Width - Padding.Horizontal, 0 )
                    , Math.Max( ClientSize.Height - HeaderHeight - Padding.Vertical, 0 )
                    );
            }
        }

        protected override Size DefaultSize
        {
            get { return new Size( 200, DefaultHeight ); }
        }

        protected override Padding DefaultPadding
        {
            get { return new Padding( 3 ); }
        }
    
        /// <summary>
        /// Used for the header strip, the collapsed height in CollapseExpand mode and the top of
        /// DisplayRectangle.
        /// </summary>
        protected int HeaderHeight { get; set; } = 22;
        /// <summary>
        /// True from a left press on the toggle until the next mouse up; while true the toggle
        /// shows its active image.
        /// </summary>
        protected bool IsLeftMouseButtonDown { get; private set; }

        protected virtual void OnPaintHeaderBackground( PaintEventArgs e )
        {
            using( var p = new Pen( ForeColor ) )
            {
                // Bottom is exclusive, so the line falls on the first pixel row below the header
                // rectangle.
                e.Graphics.DrawLine( p, HeaderRectangle.Left, HeaderRectangle.Bottom, HeaderRectangle.Right, HeaderRectangle.Bottom );
            }
        }

        protected virtual void OnPaintHeaderText( PaintEventArgs e )
        {
            if( string.IsNullOrEmpty( mCaption ) )
                return;

            using( var brush = new SolidBrush( ForeColor ) )
            {
                using( var f = new StringFormat() )
                {
                    // Vertically centred and left aligned over the whole header rectangle.
                    f.LineAlignment = StringAlignment.Center;
                    f.Alignment = StringAlignment.Near;
                    e.Graphics.DrawString( mCaption, Font, brush, HeaderRectangle, f );
                }
            }
        }

        protected virtual void OnPaintHeader( PaintEventArgs e )
        {
            var image = GetToggleButtonImage();
            if( image == null )
                return;

            // Stored here so mouse handlers and the focus rectangle use exactly where the image
            // was drawn.
            mToggleButtonRectangle = CalculateToggleButtonRectangle( image );
            if( mToggleButtonRectangle.IsEmpty )
                return;

            if( Enabled )
            {
                e.Graphics.DrawImage( image, mToggleButtonRectangle );
            }
            else
            {
                // A disabled control hands its toggle image to the shared Drawing helper instead
                // of drawing it directly.
                NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing.DrawImageDisabled( e.Graphics, image, mToggleButtonRectangle );
            }
        }

        /// <summary>
        /// Shows the action a click would perform: an expanded control shows the collapse or reduce
        /// image. While pressed, the active variant is preferred and falls back to the normal image
        /// when it is null.
        /// </summary>
        public Image GetToggleButtonImage()
        {
            if( IsLeftMouseButtonDown )
            {
                if( mExpanded )
                {
                    // Any mode other than CollapseExpand takes the reduce and extend images here.
                    if( mExpansionMode == ExpansionModes.CollapseExpand )
                        return mCollapseActiveImage ?? mCollapseImage;
                    else
                        return mReduceActiveImage ?? mReduceImage;
                }
                else
                {
                    if( mExpansionMode == ExpansionModes.CollapseExpand )
                        return mExpandActiveImage ?? mExpandImage;
                    else
                        return mExtendActiveImage ?? mExtendImage;
                }
            }
            else
            {
                if( mExpanded )
                {
                    if( mExpansionMode == ExpansionModes.CollapseExpand )
                        return mCollapseImage;
                    else
                        return mReduceImage;
                }
                else
                {
                    if( mExpansionMode == ExpansionModes.CollapseExpand )
                        return mExpandImage;
                    else
                        return mExtendImage;
                }
            }
        }
    
        public virtual Rectangle CalculateToggleButtonRectangle( Image image )
        {
            Rectangle tbr;
            if( image == null )
            {
                tbr = Rectangle.Empty;
            }
            else
            {
                Rectangle hr = HeaderRectangle;
                // Right-aligned and vertically centred in the header using integer division. With
                // width 200, header height 22 and a 16 by 16 image this gives (184, 3, 16, 16).
                tbr = new Rectangle( hr.Right - image.Width, hr.Top + hr.Height / 2 - image.Height / 2, image.Width, image.Height );
            }
            return tbr;
        }

        /// <summary>
        /// Records a resize as the stored height for the current mode and state, so a later toggle
        /// returns to the size last set. Nothing is stored while auto-size applies or while
        /// collapsed in CollapseExpand mode, where the height is only the header.
        /// </summary>
        private void ChangeContentHeight()
        {
            bool autoSize = AutoSizePossible;
            bool changeReducedHeight = mExpansionMode == ExpansionModes.ReduceExtend;
            bool changeExtendedHeight = mExpansionMode == ExpansionModes.ReduceExtend;
            bool changeExpandedHeight = mExpansionMode == ExpansionModes.CollapseExpand;
            if( !mExpanded )
            {
                if( changeReducedHeight && !autoSize )
                    mReducedHeight = Height;
            }
            else
            {
                if( changeExtendedHeight && !autoSize )
                    mExtendedHeight = Height;
                if( changeExpandedHeight && !autoSize )
                    mExpandedHeight = Height;
            }
        }

        protected override void OnAutoSizeChanged( EventArgs e )
        {
            base.OnAutoSizeChanged( e );
            // Refits the height to the new sizing rule.
            Height = GetPreferredHeight();
        }

        protected override void OnTextChanged( EventArgs e )
        {
            base.OnTextChanged( e );
            Invalidate();
        }

        protected override void OnFontChanged( EventArgs e )
        {
            base.OnFontChanged( e );
            // Refreshes the height after a font change, like a padding change does.
            UpdateHeight();
        }

        protected override void OnPaddingChanged( EventArgs e )
        {
            base.OnPaddingChanged( e );
            // Padding.Bottom is part of the auto-size height, so a padding change can move the
            // bottom edge.
            UpdateHeight();
        }

        protected override void OnGotFocus( EventArgs e )
        {
            base.OnGotFocus( e );
            // Repaints so the focus rectangle around the toggle is drawn or removed.
            Invalidate();
        }

        protected override void OnLostFocus( EventArgs e )
        {
            base.OnLostFocus( e );
            Invalidate();
        }

        protected override void OnPaint( PaintEventArgs e )
        {
            base.OnPaint( e );
            OnPaintHeaderBackground( e );
            OnPaintHeaderText( e );

            bool doUpdate = false;
            // The focus rectangle is drawn only when focused and when Windows shows focus cues,
            // which can depend on whether the keyboard was used.
            if( Focused )
                doUpdate = ShowFocusCues;
            // Must run before the focus rectangle is drawn, because it recomputes the toggle
            // rectangle.
            OnPaintHeader( e );
            if( !doUpdate )
                return;

            // Uses the toggle rectangle just stored by the header paint.
            ControlPaint.DrawFocusRectangle( e.Graphics, mToggleButtonRectangle );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            // Space always toggles, while Return toggles only when no earlier handler has marked
            // it handled.
            if( e.KeyCode == Keys.Space ||
                ( e.KeyCode == Keys.Return && !e.Handled ) )
                ToggleExpanded();
        }

        protected override void OnMouseClick( MouseEventArgs e )
        {
            base.OnMouseClick( e );
            // Taking focus on click lets the keyboard toggle work afterwards.
            Select();
        }

        protected override void OnMouseDown( MouseEventArgs e )
        {
            // A left press on the toggle is consumed: base.OnMouseDown is skipped, so MouseDown
            // subscribers do not see it.
            bool doUpdate = e.Button == MouseButtons.Left && mToggleButtonRectangle.Contains( e.Location );
            if( doUpdate )
            {
                IsLeftMouseButtonDown = true;
                Invalidate();
            }
            else
            {
                base.OnMouseDown( e );
            }
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            // Toggles only when the press started on the toggle and the release is also inside it.
            bool doToggle = e.Button == MouseButtons.Left && mToggleButtonRectangle.Contains( e.Location ) && IsLeftMouseButtonDown;
            if( doToggle )
            {
                IsLeftMouseButtonDown = false;
                ToggleExpanded();
            }
            else if( IsLeftMouseButtonDown )
            {
                IsLeftMouseButtonDown = false;
                Invalidate();
            }
            else
            {
                base.OnMouseUp( e );
            }
        }

        protected override void OnSizeChanged( EventArgs e )
        {
            base.OnSizeChanged( e );
            // Every size change, including those made by UpdateHeight, passes through here, so the
            // stored heights stay in step with Height.
            ChangeContentHeight();
        }

        protected override void OnLayout( LayoutEventArgs levent )
        {
            base.OnLayout( levent );
            // After children are laid out the height is refitted to them, so moving or resizing a
            // child grows or shrinks the expander.
            if( AutoSizePossible )
                Height = GetPreferredHeight();
        }

        protected virtual void OnExpandedChanging( EventArgs e )
        {
            if( ExpandedChanging != null )
                ExpandedChanging( this, e );
        }

        protected virtual void OnExpandedChanged( EventArgs e )
        {
            if( ExpandedChanged != null )
                ExpandedChanged( this, e );
        }

        /// <summary>
        /// Uses the current Expanded value; the overload lets callers ask for the height of either
        /// state.
        /// </summary>
        public int GetPreferredHeight()
        {
            return GetPreferredHeight( mExpanded );
        }

        public int GetPreferredHeight( bool expanded )
        {
            // Collapsed CollapseExpand controls show only the header, whatever their children or
            // stored heights.
            if( !expanded && mExpansionMode == ExpansionModes.CollapseExpand )
                return HeaderHeight;

            if( AutoSizePossible )
            {
                int height = 0;

                // Takes the lowest child edge including its bottom margin. A child at top 25,
                // height 40 and bottom margin 3 ends at 68, and with padding 3 the result is 71.
                foreach( Control control in Controls )
                {
                    // Children that ParticipatesInLayout rejects do not add to the height.
                    if( !control.ParticipatesInLayout() )
                        continue;

                    height = Math.Max( height, control.Bottom + control.Margin.Bottom );
                }
                // If no child counted, the height stays 0 and the stored heights below are used.
                if( height != 0 )
                    return height + Padding.Bottom;
            }

            // This check comes after auto-size, so in ReduceExtend mode with children and AutoSize
            // on, both states get the content height.
            if( mExpansionMode == ExpansionModes.ReduceExtend )
            {
                if( expanded )
                    return mExtendedHeight;
                else
                    return mReducedHeight;
            }

            // The stored expanded height, used by CollapseExpand when expanded and for any mode
            // not handled above.
            return mExpandedHeight;
        }

        public void ToggleExpanded()
        {
            // Goes through the Expanded setter, so the toggle raises both events and collapses
            // siblings just as setting the property does.
            Expanded = !Expanded;
        }
    }
}
