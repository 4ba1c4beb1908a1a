using System;
using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Display settings of a container's diagram: its zoom factor and whether links are drawn
    /// with right angles.
    /// </summary>
    [Serializable]
    public sealed class SettingsContainer
    {
        /// <summary>
        /// Zoom factor of a container shown for the first time (100 %).
        /// </summary>
        public const float DefaultZoomFactor = 1f;

        private readonly SelraTorContainer mParent;

        private float mZoomFactor = DefaultZoomFactor;

        private bool mRectangularLinks;

        [Category("Data")]
        public SelraTorContainer Parent => mParent;

        /// <summary>
        /// The zoom factor of the container's diagram; -1 lets the editor fit the diagram.
        /// </summary>
        [Category("Appearance"), Description("Get or sets the zoom factor.")]
        public float ZoomFactor
        {
            get => mZoomFactor;
            set => mZoomFactor = value;
        }

        [Category("Appearance"), Description("Get or sets whether links are drawn with right angles.")]
        public bool RectangularLinks
        {
            get => mRectangularLinks;
            set => mRectangularLinks = value;
        }

        internal SettingsContainer(SelraTorContainer parent)
        {
            mParent = parent ?? throw new ArgumentException(@"parent");
        }

        /// <summary>
        /// A new container takes over the link style of its parent.
        /// </summary>
        internal SettingsContainer(SelraTorContainer parent, bool rectangularLinks) : this(parent)
        {
            mRectangularLinks = rectangularLinks;
        }

        public void Clone(SettingsContainer original)
        {
            mZoomFactor = original.ZoomFactor;
            mRectangularLinks = original.RectangularLinks;
        }
    }
}
