using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>
    ///     The RealControlVisibility class is used to determine if the control is partially or completely hidden
    ///     behind a Window form. The type coding is based on the Window GDI ClipBox. Use the events to determine
    ///     if your control is fully visible.
    /// </summary>
    public sealed class RealControlVisibility : IDisposable
    {
        #region Fields

        private readonly Control control;

        private readonly IntPtr controlHandle;

        private ClipTypes earlierClipBox;

        private Thread observerThread;

        #endregion Fields

        #region Methods

        /// <summary>
        ///     Initialize an instance of the real control visibility class
        /// </summary>
        /// <param name="control">Control to observer the real visibility state of</param>
        /// <exception cref="System.ArgumentNullException"> thrown if control is <c>null</c></exception>
        /// <exception cref="ArgumentException"> thrown if the control handle does not exist</exception>
        public RealControlVisibility(Control control)
        {
            // Checked before the handle tests, since those read members of the control.
            this.control = control ?? throw new ArgumentNullException("control");

            // Reading Handle on a control without one would create it, so a missing handle is
            // rejected instead.
            if (!control.IsHandleCreated)
                throw new ArgumentException("Control Handle must exist", "control");

            if (control.Handle == IntPtr.Zero)
                throw new ArgumentException("Control Handle must exist", "control");

            // The handle is cached here and never refreshed; a recreated control handle is not
            // followed.
            controlHandle = control.Handle;
        }

        // Observer
        private void ObserverThread()
        {
            // The loop has no exit condition and ends only through Stop or Dispose aborting the
            // thread.
            while (true)
            {
                ClipTypes currentClipBox = GetRealVisibility();

                if (earlierClipBox != currentClipBox)
                {
                    // The event is raised on the observer thread, not the UI thread, so handlers
                    // must marshal to touch controls. It carries the new state.
                    ControlsVisibility?.Invoke(this, new RealControlVisibilityEventArgs(currentClipBox));

                    // Updated after raising, so every change raises once; the first poll raises
                    // too when the state differs from the default value.
                    earlierClipBox = currentClipBox;
                }

                // Polls every 100 milliseconds, so changes can be reported up to that late.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        ///     Starts monitoring the real control visibility
        /// </summary>
        public void Start()
        {
            // A second Start while running does nothing.
            if (observerThread != null)
                return;

            observerThread = new Thread(ObserverThread) {Name = "ControlsRealVisibility", IsBackground = true};
            observerThread.Start();
        }

        /// <summary>
        ///     Stops monitoring the real control visibility
        /// </summary>
        public void Stop()
        {
            if (observerThread == null)
                return;

            observerThread.Abort();
            // Clearing the field lets Start create a new thread later.
            observerThread = null;
        }

        /// <summary>
        ///     Gets the control visibility at the time of the invocation
        /// </summary>
        /// <returns>
        ///     Returns an identifier which indicates if the control is Invalid, Null, Simple or Complex
        /// </returns>
        public ClipTypes GetRealVisibility()
        {
            try
            {
                var dc      = NativeMethods.GetDC(new HandleRef(control, controlHandle));
                // The rectangle is discarded; only the region complexity returned by GetClipBox is
                // used.
                var res     = NativeMethods.GetClipBox(new HandleRef(control, dc), out _);
                // Released on the handle it was taken from, before the cast, so the DC is released
                // on success.
                NativeMethods.ReleaseDC(new HandleRef(control, controlHandle), dc);
                var clipBox = (ClipTypes) res;

                return clipBox;
            }
            catch
            {
                // Any failure of the native calls reports Invalid rather than throwing.
                return ClipTypes.Invalid;
            }
        }

        /// <summary>
        ///     Raised when the visibility of the control changes. This can be a partially hidden control
        ///     or invalid control.
        /// </summary>
        public event EventHandler<RealControlVisibilityEventArgs> ControlsVisibility;

        /// <summary>
        ///     Disposes the Real Control Visibility instance
        /// </summary>
        public void Dispose()
        {
            ProtDispose(true);
        }

        #region IDisposable related members

        private bool disposed;

        private void ProtDispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;

            if (!disposing)
                return;

            Stop();

            // Clearing the event detaches all subscribers.
            ControlsVisibility = null;
        }

        #endregion IDisposable related members

        #endregion Methods
    }
}
