/*
 * Turns left-button drags into scrolling of a ScrollableControl, with one provider per control
 * kept in a static registry through Enable and Disable. The constructor collects the control and
 * its descendants and attaches mouse handlers to them while the control is enabled, detaching them
 * while it is disabled. A press records the pointer and scroll position; past the drag threshold
 * BeginScroll runs and each move sets ScrollPosition from the pointer's total travel; release
 * calls EndScroll and resets state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public class TouchScrollProvider : IDisposable
    {
        /// <summary>
        /// Holds a strong reference to each enabled control until Disable removes its entry.
        /// </summary>
        private static readonly Dictionary<Control,TouchScrollProvider> _providers = new Dictionary<Control, TouchScrollProvider>();
        private readonly ScrollableControl _scrollableControl;
        /// <summary>
        /// Screen position of the left press; Point.Empty marks that no press is recorded, which
        /// MouseMove and MouseUp test.
        /// </summary>
        private Point _mouseDown;
        private Point _scrollPosition;
        private readonly List<Control> _controls = new List<Control>();
        private bool _isDragging;
        private Point _lastMousePosition;

        public static void Enable(ScrollableControl scrollableControl)
        {
            // Only AutoScroll controls get a provider, and a second Enable for the same control is
            // ignored, so this call never attaches handlers twice.
            if (scrollableControl.AutoScroll && !_providers.TryGetValue(scrollableControl, out _))
                _providers[scrollableControl] = new TouchScrollProvider(scrollableControl);
        }

        public TouchScrollProvider(ScrollableControl scrollableControl)
        {
            _scrollableControl = scrollableControl ?? throw new ArgumentException("Scrollable control cannot be null.");
            _scrollableControl.EnabledChanged += Handle_EnabledChanged;
            _controls.Add(scrollableControl);
            Prepare(scrollableControl);
            Prepare();
        }

        public static void Disable(ScrollableControl scrollableControl)
        {
            if (scrollableControl != null)
            {
                if (_providers.TryGetValue(scrollableControl, out var touchScroll))
                {
                    // The entry is removed before Dispose; calling Dispose directly leaves the
                    // registry entry in place.
                    _providers.Remove(scrollableControl);
                    touchScroll.Dispose();
                }
            }
            else
                throw new ArgumentNullException(nameof(scrollableControl));
        }

        /// <summary>
        /// The list is filled only during construction, so children added later get no handlers.
        /// </summary>
        private void Prepare(Control c)
        {
            foreach (var control in c.Controls)
            {
                var childControl = (Control)control;
                // ScrollBar controls get no drag handlers, yet the recursion still visits their
                // children.
                bool fInvalid = childControl is ScrollBar;

                if (!fInvalid)
                    _controls.Add(childControl);
                Prepare(childControl);
            }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _mouseDown = Control.MousePosition;
                _scrollPosition = _scrollableControl.ScrollPosition;
            }
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            // Repeated moves at the same screen point are ignored; the last position is recorded
            // only while dragging.
            if (_lastMousePosition == Control.MousePosition)
                return;

            if (e.Button == MouseButtons.Left && !_mouseDown.IsEmpty && (DragDropLayer.MinDragSizeExceeded(_mouseDown, Control.MousePosition) || _isDragging))
            {
                if (!_isDragging)
                {
                    _isDragging = true;
                    _scrollableControl.BeginScroll();
                }

                // Example: press at (100,200) with scroll (0,50), pointer now at (100,170): offset
                // (0,-30), target (0,80); with current scroll (0,60) the delta is (0,-20), and the
                // assignment below sets (0,60)-(0,-20) = (0,80), so the net effect is
                // ScrollPosition = target.
                Point offset = Control.MousePosition - (Size) _mouseDown;
                Point targetPosition = _scrollPosition - (Size) offset;
                Point scrollPosition = _scrollableControl.ScrollPosition - (Size) targetPosition;
                _scrollableControl.ScrollPosition = _scrollableControl.ScrollPosition - (Size) scrollPosition;
                _lastMousePosition = Control.MousePosition;
            }
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_mouseDown.IsEmpty)
            {
                // EndScroll runs for any recorded press, then all drag state returns to empty.
                _scrollableControl.EndScroll();
                _mouseDown = Point.Empty;
                _scrollPosition = Point.Empty;
                _lastMousePosition = Point.Empty;
                _isDragging = false;
            }
        }

        private void Handle_EnabledChanged(object sender, EventArgs e)
        {
            // Re-applies attach or detach to the same collected controls whenever Enabled changes.
            Prepare();
        }

        private void Prepare()
        {
            if (_scrollableControl.Enabled)
            {
                ManageScrollingEvents(_controls.ToArray());
            }
            else
            {
                ReleaseScrollingEvents(_controls.ToArray());
            }
        }

        private void ManageScrollingEvents(params Control[] c)
        {
            for (int i = 0; i < c.Length; i++)
            {
                var control = (Control)c[i];
                control.MouseDown += Control_MouseDown;
                control.MouseMove += Control_MouseMove;
                control.MouseUp += Control_MouseUp;
            }
        }

        private void ReleaseScrollingEvents(params Control[] c)
        {
            for (int i = 0; i < c.Length; i++)
            {
                var control = (Control)c[i];
                control.MouseDown -= Control_MouseDown;
                control.MouseMove -= Control_MouseMove;
                control.MouseUp -= Control_MouseUp;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool fDisposing)
        {
            if (fDisposing)
            {
                ReleaseScrollingEvents(_controls.ToArray());
                _controls.Clear();
                _scrollableControl.EnabledChanged -= Handle_EnabledChanged;
            }
        }
    }
}
