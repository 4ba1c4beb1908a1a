using System;

namespace Infragistics.Controls.Primitives
{
    /// <summary>
    /// Serves as a managed base class for the shared aspects of logic for a scroll arrow helper. This handles defining the core reason for this object instance, which is to take
    /// external platform information about the start and end of scroll operations and how they map to ScrollInfoAmounts. This provides those signals for us to put towards more
    /// complex scrolling logic, as that logic becomes necessary.
    /// </summary>
    internal abstract class ExtendedScrollArrowHelperBase
    {
        #region Members

        /// <summary>
        /// Keeps the bar adapter, the scroll callback and the drag state; while a thumb drag is
        /// active, range changes on an ExtendedRangeScrollInfo are suspended.
        /// </summary>
        private IPlatformScrollBarAdapter _scrollBar;
        protected readonly Action<ScrollInfoAmount, double> ScrollCallback;
        private ScrollInfo _scrollInfo;
        private bool _isInThumbDrag;

        #endregion //Members	

        #region Methods

        /// <summary>
        /// Allows sealed implementations to respond to a specific host implementation being set as the platform specific scrollbar associated.
        /// In WinForms, this would typically clear/add the Scroll event for the <see cref="Win.UltraWinScrollBar.ScrollBarInfo"/> that is associated w/ this object.
        /// </summary>
        /// <param name="oldValue">A <see cref="IPlatformScrollBarAdapter"/>.</param>
        /// <param name="newValue"></param>
        protected abstract void OnScrollBarChanged(IPlatformScrollBarAdapter oldValue, IPlatformScrollBarAdapter newValue);

        #endregion //Methods	

        #region Constructor

        internal ExtendedScrollArrowHelperBase(Action<ScrollInfoAmount, double> callback)
        {
            // A null callback is rejected, so ScrollCallback can be invoked without a check.
            callback.ValidateNotNull();
            ScrollCallback = callback;
        }

        #endregion //Constructor	

        #region Properties

        internal bool IsInThumbDrag
        {
            get { return _isInThumbDrag; }
        }

        internal IPlatformScrollBarAdapter ScrollBar
        {
            get { return _scrollBar; }
            set
            {
                // Subclasses are told only of real changes, so an event is never hooked twice for
                // the same bar.
                if (value != _scrollBar)
                {
                    var oldValue = _scrollBar;
                    _scrollBar = value;
                    OnScrollBarChanged(oldValue, _scrollBar);
                }
            }
        }

        internal ScrollInfo ScrollInfo
        {
            get { return _scrollInfo; }
            set
            {
                if (value != _scrollInfo)
                {
                    var oldInfo = _scrollInfo;
                    _scrollInfo = value;
                    // During a drag the suspension moves with the scroll info: the old one is
                    // resumed and the new one is suspended, so neither is left stuck.
                    if (IsInThumbDrag)
                    {
                        var oldRangeInfo = oldInfo as ExtendedRangeScrollInfo;
                        var newRangeInfo = value as ExtendedRangeScrollInfo;
                        if (oldRangeInfo != null)
                        {
                            oldRangeInfo.ResumeRangeChange();
                        }
                        if (newRangeInfo != null)
                        {
                            newRangeInfo.SuspendRangeChange();
                        }
                    }
                }
            }
        }

        protected void OnThumbDragEnded()
        {
            // Guarded so that repeated end signals resume the range only once, pairing with the
            // single suspend below.
            if (_isInThumbDrag)
            {
                _isInThumbDrag = false;
                var rangeInfo = _scrollInfo as ExtendedRangeScrollInfo;
                if (rangeInfo != null)
                {
                    rangeInfo.ResumeRangeChange();
                }
            }
        }

        protected void OnThumbDragStarted(double? preScrollValue = null)
        {
            // Only the first start signal suspends, matching the single resume in
            // OnThumbDragEnded.
            if (!_isInThumbDrag)
            {
                _isInThumbDrag = true;
                var rangeInfo = _scrollInfo as ExtendedRangeScrollInfo;
                if (rangeInfo != null)
                {
                    rangeInfo.SuspendRangeChange(preScrollValue); //pass the scroll info property scroll value
                }
            }
        }

        #endregion //Properties
    }
}
