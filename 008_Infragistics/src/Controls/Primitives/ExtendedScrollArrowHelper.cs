using System;

namespace Infragistics.Controls.Primitives
{
    /// <summary>
    /// ScrollBarInfo only behaves as a normal scrollbar when SmallChange and LargeChange are both set to 1, so this helper
    /// handles the increments manually by forwarding them to the scroll callback instead of relying on the ScrollBarInfo value.
    /// </summary>
    internal class ExtendedScrollArrowHelper : ExtendedScrollArrowHelperBase
    {
        internal ExtendedScrollArrowHelper(Action<ScrollInfoAmount, double> callback)
            : base(callback)
        {
        }

        /// <summary>
        /// Unhooking the old bar first means a replaced adapter stops forwarding Scroll events
        /// here.
        /// </summary>
        protected override void OnScrollBarChanged(IPlatformScrollBarAdapter oldValue, IPlatformScrollBarAdapter newValue)
        {
            //Note: we don't use the generic IPlatformScrollBarAdapter.Scroll, as it requires some other custom settings for ValueChanged. See that 
            //class's comments for more detail (preScrollValue is the reason for this)
            var oldBar = WfScrollBarInfoAdapter.ToScrollBar(oldValue);
            var newBar = WfScrollBarInfoAdapter.ToScrollBar(newValue);
            if (oldBar != null)
                oldBar.Scroll -= OnScrollBarInfoScroll;

            if (newBar != null)
                newBar.Scroll += OnScrollBarInfoScroll;
        }

        private Infragistics.Win.UltraWinScrollBar.ScrollBarInfo ScrollBarInfo
        {
            get { return WfScrollBarInfoAdapter.ToScrollBar(ScrollBar); }
        }

        /// <summary>
        /// Arrow and page clicks are turned into ScrollInfoAmount requests for the sheet, so the
        /// bar's own Value is never the source of the new position.
        /// </summary>
        private void OnScrollBarInfoScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            //note: we're ignoring the base ScrollBarInfo value altogether
            switch (e.Type)
            {
                // ThumbTrack fires for every move of the thumb, but the base only starts a drag
                // once, so repeats are harmless.
                case System.Windows.Forms.ScrollEventType.ThumbTrack:
                    OnThumbDragStarted();
                    break;
                // EndScroll follows arrow and page actions as well as thumb drags;
                // OnThumbDragEnded does nothing unless a drag was started.
                case System.Windows.Forms.ScrollEventType.EndScroll:
                    OnThumbDragEnded();
                    break;

                //Override the default arrow behavior
                case System.Windows.Forms.ScrollEventType.SmallDecrement:
                    // Setting NewValue to the current Value cancels the bar's own small step, so
                    // only the callback moves the sheet.
                    e.NewValue = ScrollBarInfo.Value;
                    ScrollCallback(ScrollInfoAmount.SmallDecrement, ScrollBarInfo.Value);
                    break;
                case System.Windows.Forms.ScrollEventType.SmallIncrement:
                    // As with the decrement, the bar stays where it is and the sheet decides how
                    // far one small step goes.
                    e.NewValue = ScrollBarInfo.Value;
                    ScrollCallback(ScrollInfoAmount.SmallIncrement, ScrollBarInfo.Value);
                    break;
                case System.Windows.Forms.ScrollEventType.LargeDecrement:
                    // Pinning NewValue keeps the bar from applying its LargeChange page step on
                    // its own.
                    e.NewValue = ScrollBarInfo.Value;
                    ScrollCallback(ScrollInfoAmount.LargeDecrement, ScrollBarInfo.Value);
                    break;
                case System.Windows.Forms.ScrollEventType.LargeIncrement:
                    // The page step is left to the callback; the value passed is the position
                    // before the step.
                    e.NewValue = ScrollBarInfo.Value;
                    ScrollCallback(ScrollInfoAmount.LargeIncrement, ScrollBarInfo.Value);
                    break;
            }
        }
    }
}
