/*
 * Polls registered WinForms controls on a background thread about every 100 ms. For each control
 * it asks Windows for the clip box of the control's device context, and it calls that control's
 * callback whenever the resulting ClipTypes value differs from the last one seen. Register and
 * Unregister change a shared dictionary under _syncObject. The polling thread copies the
 * dictionary's values under the same lock and then works outside it. Each ControlWrapper keeps the
 * last clip type, so change detection sits in its ClipType setter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    public static class ControlVisibilityManager
    {
        #region Fields

        /// <summary>
        /// Guards _controlDictionary, which callers of Register and Unregister and the polling
        /// thread all touch.
        /// </summary>
        private static readonly object                                  _syncObject = new object();
        private static readonly Thread                                  _thread;
        private static readonly Dictionary<Control, ControlWrapper> _controlDictionary;

        #endregion

        static ControlVisibilityManager()
        {
            // The thread starts in the static constructor, so polling begins on first use of the
            // class. IsBackground lets the process exit while this endless loop is still running.
            _thread = new Thread(_cycleThread)
                      {
                              Name = "Control Visibility Manager",
                              IsBackground = true
                      };

            _controlDictionary = new Dictionary<Control, ControlWrapper>();
            _thread.Start();
        }

        /// <summary>
        /// Returns true only when a new wrapper was added. Null arguments give false, and so does a
        /// control already present, which keeps its first callback.
        /// </summary>
        public static bool Register(Control          control,
                                    Action<ControlVisibilityEventArgs> onVisibilityChanged)
        {
            if(control == null || onVisibilityChanged == null) return false;

            bool isRegesterd = false;

            lock(_syncObject)
            {
                if(_controlDictionary.ContainsKey(control))
                {
                    isRegesterd = false;
                }
                else
                {
                    ControlWrapper wrapper = new ControlWrapper(control, onVisibilityChanged);
                    _controlDictionary.Add(control, wrapper);

                    isRegesterd = true;
                }
            }

            return isRegesterd;
        }

        public static void Unregister(Control control)
        {
            if(control == null) return;

            lock(_syncObject)
            {
                // The dictionary keeps each control referenced until this removal. A pass already
                // under way may still check the removed control once, because it works on a copy
                // of the values.
                _controlDictionary.Remove(control);
            }
        }

        #region Methods

        /// <summary>
        /// Each pass takes a snapshot of the registered controls under the lock. Callbacks run on
        /// this thread, not the UI thread, after the lock is released.
        /// </summary>
        private static void _cycleThread()
        {
            while(true)
            {
                try
                {
                    List<ControlWrapper> wrappers;

                    lock(_syncObject)
                    {
                        // Copying the values lets the Win32 calls and callbacks run without
                        // holding the lock, so Register and Unregister are not blocked by them.
                        wrappers = new List<ControlWrapper>(_controlDictionary.Values);
                    }

                    foreach(ControlWrapper wrapper in wrappers)
                    {
                        try
                        {
                            // Assigning through the setter fires the callback only when the value
                            // changes. Any exception from the check or the callback is swallowed,
                            // so one control cannot stop the rest of the pass.
                            wrapper.ClipType = _getClipType(wrapper);
                        }
                        catch
                        {
                        }
                    }

                    // Gives a polling period of roughly 100 ms between passes, so each control is
                    // checked at most about ten times a second.
                    Thread.Sleep(100);
                }
                catch(ThreadAbortException)
                {
                    // Cancels a thread abort so the loop keeps running instead of the thread
                    // ending.
                    Thread.ResetAbort();
                }
            }
        }

        /// <summary>
        /// Gets a device context for the control's window and casts the integer returned by
        /// GetClipBox to ClipTypes. It releases the DC in finally. A handle that was never created,
        /// or any exception, yields ClipTypes.Invalid.
        /// </summary>
        private static ClipTypes _getClipType(ControlWrapper c)
        {
            IntPtr handlerOfDesktopWindow = IntPtr.Zero;

            if(!c.IsHandleValid)
                return ClipTypes.Invalid;
            else
            {
                Control control = c.Control;
                IntPtr  handle  = c.Handle;

                try
                {
                    handlerOfDesktopWindow = NativeMethods.GetDC(new global::System.Runtime.InteropServices.HandleRef(control,
                                                                                                                       handle));

                    return (ClipTypes) NativeMethods.GetClipBox(new global::System.Runtime.InteropServices.HandleRef(control,
                                                                                                                     handlerOfDesktopWindow),
                                                                out Rectangle rectangle);
                }
                catch
                {
                    return ClipTypes.Invalid;
                }
                finally
                {
                    // Only a DC that GetDC actually returned is released, and it is released
                    // against the same window handle it was obtained for.
                    if(handlerOfDesktopWindow != IntPtr.Zero)
                        NativeMethods.ReleaseDC(new global::System.Runtime.InteropServices.HandleRef(control,
                                                                                                     handle),
                                                handlerOfDesktopWindow);
                }
            }
        }

        #endregion

        #region Внутренние типы

        private sealed class ControlWrapper
        {
            /// <summary>
            /// Starts at default(ClipTypes), so the first computed value that differs from that
            /// default raises the callback.
            /// </summary>
            private ClipTypes _clipType;
            public  Action<ControlVisibilityEventArgs> VisibilityChanged { get; }
            public ClipTypes ClipType
            {
                get => _clipType;
                set
                {
                    if(_clipType == value) return;

                    _clipType = value;
                    // The callback receives the control and the new clip type; the previous value
                    // is not passed.
                    VisibilityChanged(new ControlVisibilityEventArgs(Control, _clipType));
                }
            }

            public Control Control { get; private set; }
            public IntPtr Handle => IsHandleValid ? Control.Handle : IntPtr.Zero;
            /// <summary>
            /// Because of the &amp;&amp; order, Control.Handle is read only after IsHandleCreated
            /// is true.
            /// </summary>
            public bool IsHandleValid => Control.IsHandleCreated && Control.Handle != IntPtr.Zero;

            public ControlWrapper(Control control,
                                  Action<ControlVisibilityEventArgs> visibilityChanged)
            {
                Control           = control           ?? throw new ArgumentNullException("control");
                VisibilityChanged = visibilityChanged ?? throw new ArgumentNullException("visibilityChanged");
            }
        }

        #endregion
    }
}
