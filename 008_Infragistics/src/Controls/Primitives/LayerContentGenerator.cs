using System;
using Infragistics.Portable;
using Infragistics.Win;
namespace Infragistics.Controls.Primitives
{
    /// <summary>
    /// Base for a class that is responsible for building the content for a layer.
    /// </summary>
    /// <typeparam name="TControl">The type of control to which the layer will be added</typeparam>
    /// <seealso cref="RenderLayerContentGenerator{TControl, TGraphics}"/>
    internal abstract class LayerContentGenerator<TControl> where TControl : class
    {
        #region Member Variables

        private ElementLayerPanel<TControl> _panel;
        private TControl _control;
        private ElementLayerInfo _layerInfo;
        #endregion //Member Variables

        #region Constructor
        /// <summary>
        /// Creates an instance of the layer content generator.
        /// </summary>
        /// <param name="control">The control to which the layer will be expected to be added.</param>
        /// <param name="layerInfo">An instance of <see cref="ElementLayerInfo"/> that determines the layer type and z-order of the layer</param>
        protected LayerContentGenerator(TControl control, ElementLayerInfo layerInfo)
        {
            // Both arguments are required; a generator cannot exist without a control and a layer
            // description.
            CoreUtilities.ValidateNotNull(control, "control");
            CoreUtilities.ValidateNotNull(layerInfo, "layerInfo");

            _control = control;
            _layerInfo = layerInfo;
        } 
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Returns the control assoicated with the layer content generator
        /// </summary>
        public TControl Control
        {
            get { return _control; }
        }

        /// <summary>
        /// Returns the identifier for the layer content
        /// </summary>
        /// <seealso cref="ElementLayerInfo.Identifier"/>
        public string Identifier
        {
            get { return _layerInfo.Identifier; }
        }

        /// <summary>
        /// Returns the panel to which the generator was added. Will be null if not initialized.
        /// </summary>
        protected internal ElementLayerPanel<TControl> Panel
        {
            get { return _panel; }
        }

        /// <summary>
        /// Returns the associated <see cref="ElementLayerInfo"/>
        /// </summary>
        internal ElementLayerInfo LayerInfo
        {
            get { return _layerInfo; }
        }
        #endregion //Properties 

        #region Methods
        /// <summary>
        /// Passing the current panel does nothing. Moving directly from one panel to another throws
        /// InvalidOperationException, so a generator must be detached with null before it is
        /// attached elsewhere.
        /// </summary>
        internal void InitializePanel(ElementLayerPanel<TControl> panel)
        {
            if (panel == _panel)
                return;

            if (_panel != null && panel != null)
                throw new InvalidOperationException();

            // OnUnloaded runs while Panel still returns the old panel. The renderer relies on this
            // to remove itself from that panel's child elements.
            if (_panel != null)
                OnUnloaded();

            _panel = panel;
        }

        /// <summary>
        /// Invalidates the arrangement of the containing panel.
        /// </summary>
        protected internal void InvalidateArrange()
        {
            // Before a panel is attached, invalidation requests are silently dropped.
            if (this.Panel != null)
                this.Panel.InvalidateArrange();
        }

        /// <summary>
        /// Invalidates the measurement of the containing panel.
        /// </summary>
        protected internal void InvalidateMeasure()
        {
            if (this.Panel != null)
                this.Panel.InvalidateMeasure();
        }

        #region Internal

        internal protected abstract Rect ArrangeOverride(Size finalSize);

        internal protected abstract Size MeasureOverride(Size availableSize);

        protected abstract void OnUnloaded();

        #endregion //Internal

        #endregion //Methods
    }
}
