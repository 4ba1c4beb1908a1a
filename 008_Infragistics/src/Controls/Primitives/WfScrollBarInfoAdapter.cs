/*
 * Adapts an Infragistics ScrollBarInfo to IPlatformScrollBarAdapter. It rounds the interface's
 * double values to ints, adds LargeChange to the maximum, and forwards ValueChanged to a single
 * optional callback.
 */
using System;

namespace Infragistics.Controls.Primitives
{
    /// <summary>
    /// Handles the implementation specific implementation of functionality for our WinForms ScrollBarInfo instances. (a UIElementBased scrollbar that 
    /// behaves exactly like a windows scrollbar.
    /// </summary>
    internal class WfScrollBarInfoAdapter : IPlatformScrollBarAdapter
    {
        #region Members

        internal readonly Infragistics.Win.UltraWinScrollBar.ScrollBarInfo ScrollBar;
        private Action<double> _valueChangeCallback;

        #endregion //Members

        #region Constructor

        internal WfScrollBarInfoAdapter(Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBar)
        {
            scrollBar.ValidateNotNull();

            ScrollBar = scrollBar;
        }

        #endregion //Constructor

        #region Base Overrides

        internal static IPlatformScrollBarAdapter Create(Infragistics.Win.UltraWinScrollBar.ScrollBarInfo scrollBar)
        {
            // A null scrollbar yields a null adapter rather than an exception.
            return scrollBar != null
                ? new WfScrollBarInfoAdapter(scrollBar)
                : null;
        }

        private void OnScrollBarValueChanged(object sender, EventArgs e)
        {
            // Reports the scrollbar's integer Value, not the value that was requested.
            if (_valueChangeCallback != null)
                _valueChangeCallback(ScrollBar.Value);
        }

        #endregion //Base Overrides

        #region Methods

        internal static Infragistics.Win.UltraWinScrollBar.ScrollBarInfo ToScrollBar(IPlatformScrollBarAdapter adapter)
        {
            // Returns null for a null adapter or for any other adapter type.
            if (!(adapter is WfScrollBarInfoAdapter))
                return null;

            return ((WfScrollBarInfoAdapter)adapter).ScrollBar;
        }

        private static int ToInt(double d)
        {
            // Math.Round uses banker's rounding: 2.5 becomes 2 and 3.5 becomes 4.
            return (int)Math.Round(d);
        }

        #endregion //Methods

        #region IPlatformScrollBarAdapter Members

        public void Initialize(double minimum, double maximum, double viewportSize, double value, double largeChange, double smallChange)
        {
            var scroller = ScrollBar;
            // LargeChange is added to the maximum, matching SetMaximum; for example, maximum 100
            // with large change 10 becomes 110. viewportSize is ignored.
            scroller.Initialize(ToInt(minimum), ToInt(maximum) + ToInt(largeChange), ToInt(smallChange), ToInt(largeChange));

            //we must initialize before setting the value
            scroller.Value = ToInt(value);
        }

        public double GetValue()
        {
            return ScrollBar.Value;
        }

        public void SetMinimum(double value)
        {
            ScrollBar.Minimum = ToInt(value);
        }

        public void SetMaximum(double value)
        {
            // This uses the current LargeChange, so when both change, SetLargeChange should come
            // first.
            ScrollBar.Maximum = ToInt(value) + ScrollBar.LargeChange;
        }

        public void SetViewportSize(double value)
        {
            //no-op, the scrollbar has no viewport size
        }

        public void SetValue(double value)
        {
            ScrollBar.Value = ToInt(value);
        }

        public void SetLargeChange(double value)
        {
            ScrollBar.LargeChange = ToInt(value);
        }

        public void SetSmallChange(double value)
        {
            ScrollBar.SmallChange = ToInt(value);
        }

        public void SetIsEnabled(bool value)
        {
            ScrollBar.Enabled = value;
        }

        public void SetIsVisible(bool value)
        {
            ScrollBar.Visible = value;
        }

        /// <summary>
        /// Subscribes to ValueChanged only when moving from no callback to one; replacing a
        /// callback keeps the single subscription, and null unsubscribes.
        /// </summary>
        public void SetOnValueChangeCallback(Action<double> callback)
        {
            if (callback != null)
            {
                var oldValue = _valueChangeCallback;
                _valueChangeCallback = callback;
                if (oldValue == null)
                {
                    ScrollBar.ValueChanged += OnScrollBarValueChanged;
                }
            }
            else if (_valueChangeCallback != null)
            {
                _valueChangeCallback = null;
                ScrollBar.ValueChanged -= OnScrollBarValueChanged;
            }
        }

        #endregion // IPlatformScrollBarAdapter Members
    }
}
