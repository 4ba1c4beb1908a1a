using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Display settings of one container flag (a connector on a container's border). Colour
    /// changes can spread to the flags of the same connector in the enclosing containers.
    /// </summary>
    [Serializable]
    public sealed class SettingsContainerFlag : SettingsBase
    {
        private readonly SelraTorContainerFlag mParent;

        public static Color DefaultBackColor => Color.White;

        public static Color DefaultForeColor => Color.Black;

        [Category("Data")]
        public SelraTorContainerFlag Parent => mParent;

        [Category("Data"), Description("Connector instance.")]
        public override SelraTorConnector Connector => mParent.Connector;

        [Category("Appearance"), Description("Get or sets the background color")]
        public override Color BackColor
        {
            get => mBackColor;
            set
            {
                // Transparent or empty colours are not stored; they are replaced by the default.
                if (value == Color.Transparent || value.IsEmpty)
                    value = DefaultBackColor;

                mBackColor = value;
            }
        }

        [Category("Appearance"), Description("Get or sets the foreground color.")]
        public override Color ForeColor
        {
            get => mForeColor;
            set
            {
                if (value == Color.Transparent || value.IsEmpty)
                    value = DefaultForeColor;

                mForeColor = value;
            }
        }

        internal SettingsContainerFlag(SelraTorContainerFlag parent)
        {
            mParent = parent ?? throw new ArgumentException(@"parent");
            mBackColor = DefaultBackColor;
            mForeColor = DefaultForeColor;
        }

        public override void SetBackColor(Color color, bool recursive = false)
        {
            foreach (var flag in GetFlags(recursive))
                flag.Settings.BackColor = color;
        }

        public override void SetForeColor(Color color, bool recursive = false)
        {
            foreach (var flag in GetFlags(recursive))
                flag.Settings.ForeColor = color;
        }

        /// <summary>
        /// This flag, and with recursion the flags of the same connector in every enclosing
        /// container.
        /// </summary>
        private IEnumerable<SelraTorContainerFlag> GetFlags(bool recursive)
        {
            var flags = new List<SelraTorContainerFlag> { mParent };

            if (!recursive)
                return flags;

            foreach (var container in SelraTorContainer.GetParents(mParent.Parent))
            {
                var flag = container.GetContainerFlag(Connector);

                if (flag != null)
                    flags.Add(flag);
            }

            return flags;
        }

        /// <summary>
        /// Copies colours, size, location and control points of the original; a reset puts the
        /// flag at the origin and keeps its own control points.
        /// </summary>
        public void Clone(SettingsContainerFlag original, bool resetLocation = false)
        {
            mBackColor = original.BackColor;
            mForeColor = original.ForeColor;
            mLocation = resetLocation ? PointF.Empty : original.Location;
            mBounds = new RectangleF(mLocation, original.Bounds.Size);

            if (!resetLocation)
                mControlPoints = original.ControlPoints;
        }
    }
}
