using System.Drawing;
using Infragistics.Portable;
using Infragistics.Win;
using Size = Infragistics.Portable.Size;
using Point = Infragistics.Portable.Point;

namespace Infragistics.Controls.Primitives
{
    /// <summary>
    /// Provides the base implementation for a layer content generator that uses a <see cref="UIElement"/> to draw itself
    /// </summary>
    /// <typeparam name="TControl">The type of control to which the layer will be added</typeparam>
    /// <typeparam name="TGraphics">the <see cref="System.Type"/> used to represent a graphics object during a paint operation</typeparam>
    internal abstract class RenderLayerContentGenerator<TControl, TGraphics> : LayerContentGenerator<TControl> 
        where TControl : class
        where TGraphics : class
    {
        #region Renderer

        /// <summary>
        /// Null until the first MeasureOverride creates it.
        /// </summary>
        private Renderer _renderer;
        private bool _clipSelf = true;

        #endregion //Renderer

        #region Constructor
        /// <summary>
        /// Creates an instance of the layer content generator.
        /// </summary>
        /// <param name="control">The control to which the layer will be expected to be added.</param>
        /// <param name="layerInfo">An instance of <see cref="ElementLayerInfo"/> that determines the layer type and z-order of the layer</param>
        protected RenderLayerContentGenerator(TControl control, ElementLayerInfo layerInfo) : base(control, layerInfo)
        {
        }
        #endregion //Constructor

        #region Methods

        /// <summary>
        /// The renderer exists only after MeasureOverride, so measure must precede arrange. The
        /// result always sits at the origin: a final size of 200 by 50 yields a rect of (0, 0, 200,
        /// 50).
        /// </summary>
        internal protected override Rect ArrangeOverride(Size finalSize)
        {
            Rect rv = new Rect(0d, 0d, finalSize.Width, finalSize.Height);

            ((IRenderer)_renderer).Arrange(finalSize);
            return rv;
        }

        /// <summary>
        /// Sealed so the renderer always leaves the panel before the derived OnUnloadedOverride
        /// runs.
        /// </summary>
        protected sealed override void OnUnloaded()
        {
            if (_renderer != null)
                ((IRenderer)_renderer).OnUnloaded();

            this.OnUnloadedOverride();
        }

        /// <summary>
        /// The renderer is created on the first measure and reused afterwards.
        /// </summary>
        internal protected override Size MeasureOverride(Size availableSize)
        {
            if (_renderer == null)
                _renderer = this.CreateRenderer();

            ((IRenderer)_renderer).Measure(availableSize);

            // Always reports an empty desired size, so this layer asks for no space of its own.
            return new Size();
        }

        /// <summary>
        /// Invoked to create an instance of the renderer used to draw the element.
        /// </summary>
        /// <returns></returns>
        protected abstract Renderer CreateRenderer();

        /// <summary>
        /// Invoked during a paint operation to render the content of the element.
        /// </summary>
        /// <param name="g">An instance of the TGraphicsobject supplied by the derived class through the <see cref="Renderer.CreateGraphics(ref UIElementDrawParams)"/>method</param>
        /// <param name="dpi">An instance of the <see cref="PixelConverter"/> object for the device being used to draw the element</param>
        /// <param name="renderRect">The <see cref="Rect"/> in which the content should be drawn</param>
        /// <param name="elementDpiOffset">The offset of the <see cref="Rect"/> for the owning control to which this element was added.</param>
        protected abstract void Render(TGraphics g, PixelConverter dpi, Rect renderRect, Point elementDpiOffset);

        #region CurrentRenderer

        /// <summary>
        /// Returns the renderer that was created as requested through be a call to <see cref="CreateRenderer"/>
        /// </summary>
        protected Renderer CurrentRenderer
        {
            get { return _renderer; }
        }

        #endregion //CurrentRenderer

        #region ClipSelf
        /// <summary>
        /// Determines if the associated <see cref="UIElement"/> will be clipped when it expands beyond its designated <see cref="Rect"/>
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b>If <see cref="ClipSelf"/> is changed after the element has been parented, then the collection that this element was added to will call <see cref="UIElement.DirtyChildElements"/>to allow the derived class to update the necessary region/> bounds.</para>
        /// </remarks>
        /// <seealso cref="UIElement.ClipSelf"/>
        protected bool ClipSelf
        {
            get { return _clipSelf; }
            set 
            {
                // Only an actual change is propagated. Before the first measure there is no
                // renderer, and the new value is simply read later through Owner.ClipSelf.
                if (value != _clipSelf)
                {
                    _clipSelf = value;

                    // re-establish the regions 
                    if (_renderer != null)
                    {
                        _renderer.OnClipSelfChanged();
                    }
                }
            }
        }
        #endregion //ClipSelf

        #region AdjustRectForClip
        /// <summary>
        /// Allows the derived class to extends the stating bounds of the region/> by the specified rect
        /// </summary>
        /// <param name="elementRect"></param>
        /// <returns></returns>
        protected virtual Portable.Rect AdjustRectForClip(Portable.Rect elementRect)
        {
            return elementRect;
        }
        #endregion //AdjustRectForClip

        #region OnUnloadedOverride

        /// <summary>
        /// When overridden allows the derived class to respond to the <see cref="UIElement"/> being removed from its parent.
        /// </summary>
        protected virtual void OnUnloadedOverride()
        {
        }
        #endregion //OnUnloadedOverride

        #region Invalidate Methods

        /// <summary>
        /// Invalidates the rendering of the element.
        /// </summary>
        protected void InvalidateRender()
        {
            if (_renderer != null)
            {
                ((IRenderer)_renderer).InvalidateRender();
            }
        }

        /// <summary>
        /// Invalidates the measurement/arrangement of the element.
        /// </summary>
        protected void InvalidateLayout()
        {
            if (_renderer != null)
            {
                ((IRenderer)_renderer).InvalidateLayout();
            }
        }
        #endregion //Invalidate Methods

        #endregion //Methods

        #region LayerType

        /// <summary>
        /// Returns the layer in which the content is drawn.
        /// </summary>
        protected abstract RenderLayerType LayerType { get; }

        #endregion //LayerType

        #region Renderer

        /// <summary>
        /// This class is used to serve as the element which is responsible for rendering the content and being parented with the layer panel.
        /// </summary>
        protected internal abstract class Renderer : UIElement, IRenderer
        {
            internal readonly RenderLayerContentGenerator<TControl, TGraphics> Owner;

            /// <summary>
            /// One converter is shared by every renderer of this closed generic type and handed to
            /// each Render call.
            /// </summary>
            internal static readonly PixelConverter SharedPixelConverter = new PixelConverter();

            protected Renderer(RenderLayerContentGenerator<TControl, TGraphics> owner)
            {
                this.Owner = owner;
            }

            #region Methods

            #region CreateGraphics

            protected abstract TGraphics CreateGraphics(ref UIElementDrawParams drawParams);
            #endregion //CreateGraphics

            #region ClipSelf

            protected override bool ClipSelf
            {
                get { return this.Owner.ClipSelf; }
            }

            /// <summary>
            /// Built fresh on each read from the element Rect after the owner's AdjustRectForClip.
            /// With the default adjustment this equals the element bounds.
            /// </summary>
            public override Region Region
            {
                get
                {
                    var clipRect = this.Owner.AdjustRectForClip(Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToPortable(this.Rect));
                    return new Region(Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToNative(clipRect));
                }
            }

            #endregion //ClipSelf

            #region Draw

            private void Draw(ref UIElementDrawParams drawParams, RenderLayerType layer)
            {
                // UIElement calls each draw phase in turn. Only the phase matching Owner.LayerType
                // renders, so content is painted once per paint.
                if (layer == this.Owner.LayerType)
                {
                    Rectangle rect = this.Rect;
                    // The content offset passed is always the zero point; the position is carried
                    // by the element Rect instead.
                    this.Owner.Render(this.CreateGraphics(ref drawParams), SharedPixelConverter, Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToPortable(rect), new Point());
                }
            }

            protected override void DrawBackColor(ref UIElementDrawParams drawParams)
            {
                this.Draw(ref drawParams, RenderLayerType.Background);
            }

            protected override void DrawBorders(ref UIElementDrawParams drawParams)
            {
                this.Draw(ref drawParams, RenderLayerType.Borders);
            }

            protected override void DrawForeground(ref UIElementDrawParams drawParams)
            {
                this.Draw(ref drawParams, RenderLayerType.Foreground);
            }

            protected override void DrawImage(ref UIElementDrawParams drawParams)
            {
                this.Draw(ref drawParams, RenderLayerType.Image);
            }

            protected override void DrawImageBackground(ref UIElementDrawParams drawParams)
            {
                this.Draw(ref drawParams, RenderLayerType.ImageBackground);
            }

            #endregion //Draw

            #region OnClipSelfChanged

            internal void OnClipSelfChanged()
            {
                this.OnClipSelfChangedOverride();
            }

            private void OnClipSelfChangedOverride()
            {
                // Skipped during drawing so a change made from within Render does not queue
                // another paint.
                if (!this.IsDrawing)
                    this.Invalidate();
            }

            #endregion //OnClipSelfChanged

            #region IRenderer Members

            /// <summary>
            /// Parents the renderer to the panel and adds it to the panel's child elements on every
            /// arrange. It is placed at the panel's own location with the arranged size: a panel at
            /// (10, 20) arranged to 200 by 50 gives Rectangle(10, 20, 200, 50).
            /// </summary>
            void IRenderer.Arrange(Size size)
            {
                UIElement parent = this.Owner.Panel;
                this.SetParent(parent);
                parent.ChildElements.Add(this);

                var nativeSize = Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToNative(size);
                this.Rect = new Rectangle(parent.Rect.Location, nativeSize);
            }

            void IRenderer.InvalidateLayout()
            {
                // The value passed is false whenever a paint is in progress.
                this.DirtyChildElements(!this.IsDrawing);
            }

            void IRenderer.InvalidateRender()
            {
                if (!this.IsDrawing)
                    Invalidate();
            }

            /// <summary>
            /// Does nothing; the element is sized only in Arrange.
            /// </summary>
            void IRenderer.Measure(Size availabelSize)
            {
            }

            void IRenderer.OnUnloaded()
            {
                // Owner.Panel still refers to the panel being left, because InitializePanel clears
                // it only after OnUnloaded.
                this.Owner.Panel.ChildElements.Remove(this);
            }

            #endregion

            #endregion //Methods
        }
        #endregion //Renderer

        #region IRenderer
        /// <summary>
        /// Private, so these operations are reachable only through casts inside the generator and
        /// are not part of Renderer's own surface.
        /// </summary>
        private interface IRenderer
        {
            void OnUnloaded();
            void InvalidateLayout();
            void InvalidateRender();
            void Measure(Size availableSize);
            void Arrange(Size finalSize);
        }
        #endregion //IRenderer
    }
}
