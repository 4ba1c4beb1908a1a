/*
 * Fetches single JPEG images from a camera url on a background thread, one HTTP request per image,
 * and raises Frame with each decoded picture. The worker reads every response into one reusable
 * 512 KB buffer and counts it. It decodes and raises the image only when the interval derived from
 * FramesPerSecond has passed since the last raised image. Stop clears the reload flag that both
 * worker loops test and aborts the thread. The byte and frame counters are written by the worker
 * and reset by each read of their properties.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Drawing;
using System.Globalization;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    // JPEG video source
    public partial class VideoView
    {
        #region Operations

        internal partial class JPEGSource : IVideoSource {
            #region Constants

            // size of the internal JPEG buffer, 512k
            const int Length = 524288;

            // size of one read chunk
            const int LengthOfJpegBuffer = 1024;
            #endregion

            #region Member

            private int mFramesReceived;
            private int mBytesReceived;
            private bool mReload;

            private Thread mWebQueryThread;
            #endregion

            #region Events

            /// <summary>
            /// New frame received.
            /// </summary>
            public event EventHandler<Bitmap> Frame;
            #endregion

            #region Operations

            /// <summary>
            /// Starts the request thread.
            /// </summary>
            public void Start() {
                // An existing worker makes a second Start a no-op; Stop sets the field back to
                // null so a later Start can create a new thread.
                if (mWebQueryThread != null)
                    return;

                mFramesReceived = 0;
                mBytesReceived = 0;

                mWebQueryThread = new Thread(RequestRunning);
                mWebQueryThread.Name = "JPEGSource";
                mWebQueryThread.Start();
            }

            /// <summary>
            /// Stops the request thread.
            /// </summary>
            public void Stop() {
                mReload = false;

                if (mWebQueryThread == null)
                    return;

                // Abort raises ThreadAbortException in the worker, and the runtime rethrows it
                // after the worker's catch block, so the worker's finally block still aborts the
                // open request.
                mWebQueryThread.Abort();
                mWebQueryThread = null;
            }

            #endregion
            #region Property providers
            /// <summary>
            /// Returns the received frames, and resets the counter.
            /// </summary>
            public int FramesReceived {
                get {
                    // Read and reset in one step, so each read returns only the frames finished
                    // since the previous read; reading once per second yields frames per second.
                    var lFrames = mFramesReceived;
                    mFramesReceived = 0;
                    return lFrames;
                }
            }

            /// <summary>
            /// Returns the received bytes, and resets the counter.
            /// </summary>
            public int BytesReceived {
                get {
                    var lBytes = mBytesReceived;
                    mBytesReceived = 0;
                    return lBytes;
                }
            }

            #endregion

            #region Internal operations

            /// <summary>
            /// JPEG request thread worker method.
            /// </summary>
            private void RequestRunning() {
                mReload = true;

                var lBuffer = new byte[Length];
                var lLastReceivedAt = DateTime.Now;
                HttpWebRequest lRequest = null;

                while (mReload) {
                    var lReadValue = 0;
                    var lCurrentSize = 0;

                    try {
                        try {
                            // create request
                            lRequest = (HttpWebRequest) WebRequest.Create(VideoSource);
                            if (!string.IsNullOrWhiteSpace(Username))
                                lRequest.Credentials = new NetworkCredential(Username, Password);
                            lRequest.UserAgent = "Mozilla/5.0";
                            lRequest.Accept = "*/*";
                            // Timeout bounds the wait for the response and ReadWriteTimeout bounds
                            // each stream read, both at 30 s. An expiry throws into the catch
                            // below, which waits 250 ms before the next pass.
                            lRequest.Timeout = 30000;
                            lRequest.ReadWriteTimeout = 30000;
                            // The instance hash code as group name keeps this source's pooled
                            // connections apart from other requests made by the process.
                            lRequest.ConnectionGroupName = GetHashCode().ToString(CultureInfo.InvariantCulture);

                            using (var lResponse = lRequest.GetResponse())
                            using (var stream = lResponse.GetResponseStream()) {
                                while (mReload) {
                                    // buffer overflow
                                    if (lCurrentSize > Length - LengthOfJpegBuffer)
                                        lCurrentSize = 0;

                                    // With the reset just above, offset plus 1024 never passes the
                                    // 524288-byte buffer: once more than 523264 bytes are held,
                                    // writing restarts at index 0 over the earlier bytes. Read
                                    // returning 0 ends the body.
                                    if ((lReadValue = stream.Read(lBuffer, lCurrentSize, LengthOfJpegBuffer)) == 0)
                                        break;

                                    lCurrentSize += lReadValue;
                                    mBytesReceived += lReadValue;
                                }

                                ++mFramesReceived;

                                // raise event if the frame interval is over
                                if (Frame != null) {
                                    // Milliseconds left in the frame interval. For a
                                    // FramesPerSecond value of 10 the interval is 100 ms: 120 ms
                                    // since the last raise gives -20 and the image is raised,
                                    // while 60 ms gives 40 and it is skipped.
                                    var lWaitTime = 1000 / (int) FramesPerSecond -
                                                    (int) DateTime.Now.Subtract(lLastReceivedAt).TotalMilliseconds;
                                    if (lWaitTime < 0) {
                                        lLastReceivedAt = DateTime.Now;
                                        // Decodes only the bytes of this response; the Bitmap is
                                        // disposed as soon as the handlers return, which is why
                                        // DrawVideoFrame in VideoView clones it.
                                        using (var ms = new MemoryStream(lBuffer, 0, lCurrentSize)) {
                                            using (var lBmp = (Bitmap) Image.FromStream(ms)) {
                                                Frame(this, lBmp);
                                            }
                                        }
                                    }
                                }
                            }
                        } catch {
                            // retry
                            Thread.Sleep(250);
                        }
                    } finally {
                        if (lRequest != null) {
                            lRequest.Abort();
                            lRequest = null;
                        }
                    }

                    Thread.Sleep(1);
                }
            }

            #endregion
        }

        #endregion
    }
}
