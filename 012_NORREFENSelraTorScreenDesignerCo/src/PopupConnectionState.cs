/*
 * Shows a popup that reports whether a connection is lost or re-established, rebuilding its
 * headlines, message and header icon from the Connected flag and any custom texts. Each
 * custom-text setter and the Connected setter call UpdateMessage, so the visible text always
 * follows the latest state. When the popup switches to connected with a positive AutoCloseDelay, a
 * background thread counts down whole seconds, marshals each update and the final Close onto the
 * UI thread, and ends early if the popup goes back to disconnected.
 */
using StandardResources = global::SelraTor.ScreenDesigner.ControlsStandard.Properties.Resources;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public class PopupConnectionState : PopupForm
    {
        private Thread _thr;
        private bool _connected;
        private string _headline1;
        private string _headline2;
        private string _cetxt1;
        private string _cetxt2;
        private string _cltxt1;
        private Label lblMessage;

        /// <summary>
        /// Delay in milliseconds. Values from 1 to 999 are raised to 1000, so an active auto-close
        /// always lasts at least one second; zero or negative values are stored unchanged and
        /// disable auto-close.
        /// </summary>
        public int AutoCloseDelay
        {
            get { return _autoCloseDelay; }
            set
            {
                var doIt = value > 0 && value < 1000;

                if (doIt)
                {
                    value = 1000;
                }

                _autoCloseDelay = value;
            }
        }

        /// <summary>
        /// Setting this to true allows closing and shows the single OK button; setting it to false
        /// blocks closing. A running countdown thread is stopped before any new one starts, so at
        /// most one countdown runs.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set
            {
                _connected = value;
                CanClose = _connected;

                if (_thr != null)
                {
                    _thr.Abort();
                    _thr = null;
                }

                HeaderImage = Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Server, _connected ? NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Connection_Reconnect : NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Popup_Connection_Lost, DrawingSettings.General.Replace, DrawingSettings.Popup.InactiveIcon, _connected ? DrawingSettings.Popup.InformationIconColor : DrawingSettings.Popup.WarningIconColor, Point.Empty, true);

                UpdateMessage();

                ShowSingleOkButton = _connected;

                // The thread starts last, after the text is set, so its first countdown update
                // overwrites the empty Headline2 that UpdateMessage writes.
                if (_connected && _autoCloseDelay > 0)
                {
                    _thr = new Thread(_closeit)
                    {
                        Name = "AutoClose" + Name
                    };
                    _thr.Start();
                }
            }
        }

        /// <summary>
        /// This setter and the other custom-text setters compare ordinally and skip UpdateMessage
        /// when the value is unchanged; null against null counts as equal.
        /// </summary>
        public string CustomizedConnectionEstablishedHeadline
        {
            get { return _cetxt1; }
            set
            {
                if (string.Compare(_cetxt1, value, StringComparison.Ordinal) != 0)
                {
                    _cetxt1 = value;
                    UpdateMessage();
                }
            }
        }

        public string CustomizedConnectionEstablishedMessage
        {
            get { return _cetxt2; }
            set
            {
                if (string.Compare(_cetxt2, value, StringComparison.Ordinal) != 0)
                {
                    _cetxt2 = value;
                    UpdateMessage();
                }
            }
        }

        public string CustomizedConnectionLostHeadline1
        {
            get { return _headline1; }
            set
            {
                if (string.Compare(_headline1, value, StringComparison.Ordinal) != 0)
                {
                    _headline1 = value;
                    UpdateMessage();
                }
            }
        }

        public string CustomizedConnectionLostHeadline2
        {
            get { return _headline2; }
            set
            {
                var doIt = string.Compare(_headline2, value, StringComparison.Ordinal) != 0;

                if (doIt)
                {
                    _headline2 = value;
                    UpdateMessage();
                }
            }
        }

        public string CustomizedConnectionLostMessage
        {
            get { return _cltxt1; }
            set
            {
                if (string.Compare(_cltxt1, value, StringComparison.Ordinal) != 0)
                {
                    _cltxt1 = value;
                    UpdateMessage();
                }
            }
        }

        /// <summary>
        /// _initializeLayout must run before UpdateMessage, because UpdateMessage writes to
        /// lblMessage.
        /// </summary>
        public PopupConnectionState()
        {
            _initializeLayout();

            ShowSingleOkButton = false;
            CanClose = false;
            UpdateMessage();
        }

        /// <summary>
        /// Stays 0 until AutoCloseDelay is set, so by default the connected popup does not close
        /// itself.
        /// </summary>
        private int _autoCloseDelay = 0;

        /// <summary>
        /// Runs on the countdown thread. Whole seconds only: 2500 gives 2, so the loop sleeps
        /// twice, shows 1 and then 0, and closes on the next pass. A delay under 1000 gives 0 and
        /// closes at once without sleeping, though the AutoCloseDelay setter keeps values from 1 to
        /// 999 out.
        /// </summary>
        private void _closeit()
        {
            var delay = _autoCloseDelay / 1000;

            while (true)
            {
                var handle = delay >= 1;

                if (!handle)
                {
                    _handleCloseFormThreadSafe();
                    return;
                }

                // Checked before each sleep, so a switch to disconnected stops the countdown
                // within about one second even if the thread is not stopped directly.
                if (!_connected)
                {
                    return; // abort the thread
                }

                System.Threading.Thread.Sleep(1000);

                delay--;

                _updateUiRemainingSeconds(delay);
            }
        }

        /// <summary>
        /// Called from the countdown thread, so the call re-posts itself with BeginInvoke and
        /// touches Headline2 only on the UI thread.
        /// </summary>
        private void _updateUiRemainingSeconds(int remaining)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => _updateUiRemainingSeconds(remaining)));
                return;
            }

            Headline2 = string.Format(StandardResources.PopupConnectionEstablishedHeadline2, remaining);
        }

        private void _handleCloseFormThreadSafe()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(_handleCloseFormThreadSafe));
                return;
            }

            Close();
        }

        /// <summary>
        /// Empty or null custom texts fall back to the resource defaults. In the connected state
        /// Headline2 is always cleared, whatever CustomizedConnectionLostHeadline2 holds.
        /// </summary>
        private void UpdateMessage()
        {
            var handle = _connected;

            if (!handle)
            {
                Headline1 = !string.IsNullOrEmpty(_headline1) ? _headline1 : StandardResources.PopupConnectionLostHeadline1;
                Headline2 = !string.IsNullOrEmpty(_headline2) ? _headline2 : StandardResources.PopupConnectionLostHeadline2;

                lblMessage.PreText = !string.IsNullOrEmpty(_cltxt1) ? _cltxt1 : StandardResources.PopupConnectionLostMessage;
                return;
            }

            if (string.IsNullOrEmpty(_cetxt1))
            {
                Headline1 = StandardResources.PopupConnectionEstablishedHeadline1;
                Headline2 = string.Empty;
            }
            else
            {
                Headline1 = _cetxt1;
                Headline2 = string.Empty;
            }

            lblMessage.PreText = !string.IsNullOrEmpty(_cetxt2) ? _cetxt2 : StandardResources.PopupConnectionEstablishedMessage;
        }

        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed && disposing)
            {
                if (_thr != null)
                {
                    _thr.Abort();
                    _thr = null;
                }

                // The loop runs backwards because setting Parent to null removes the control from
                // this Controls collection, which would shift the indexes in a forward loop.
                for (var index = Controls.Count - 1; index >= 0; index--)
                {
                    var control = Controls[index];
                    control.Parent = null;
                    control.Dispose();
                }

                Controls.Clear();
            }

            base.Dispose(disposing);
        }

        private void _initializeLayout()
        {
            lblMessage = new Label();
            SuspendLayout();

            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.BackColor = Color.Transparent;
            lblMessage.DestinationScreen = "";
            lblMessage.Location = new Point(27, 125);
            lblMessage.Name = "lblMessage";
            lblMessage.PreText = "";
            lblMessage.ShowValue = false;
            lblMessage.Size = new Size(535, 122);
            lblMessage.TabIndex = 48;
            lblMessage.TextAlign = ContentAlignment.TopLeft;

            ClientSize = new Size(584, 324);
            Controls.Add(lblMessage);
            Name = "PopupConnectionState";
            // Index 0 puts the label at the front of the z-order, above the controls added by
            // PopupForm.
            Controls.SetChildIndex(lblMessage, 0);
            ResumeLayout(false);
        }
    }
}
