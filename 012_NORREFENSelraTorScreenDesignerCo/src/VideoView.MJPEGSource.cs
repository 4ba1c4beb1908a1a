/*
 * Reads a multipart MJPEG stream on a background thread and raises Frame with decoded JPEG images,
 * at most one per interval derived from FramesPerSecond. The worker keeps one request open, takes
 * the part boundary from the content type and appends 1024-byte reads to a 1 MB buffer. A small
 * state machine scans it for the opening boundary and its line-end style, then the blank line
 * ending each part's headers, then the next boundary ending the image. The remainder after that
 * boundary is moved to the buffer start. Any failure or end of stream reconnects after 250 ms
 * until Stop clears the reload flag.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Globalization;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    // MJPEG video source
    public partial class VideoView
    {
        #region Operations
        /// <summary>
        /// The actual implementation of the MJPEGSource.
        /// </summary>
        internal partial class MJPEGSource : IVideoSource
        {
            #region Constants

            // specifies the size of internal MJPEG frame buffer, 1 MB, enough for ordinary camera frames
            const int Length = 1024 * 1024;                       

            // size of one read chunk
            const int LengthOfJpegBuffer = 1024;

            #endregion
           
            #region Member

            private int mFramesReceived;
            private int mBytesReceived;
            /// <summary>
            /// Both worker loops test this flag; Start sets it, RequestRunning sets it again on
            /// entry, and Stop clears it.
            /// </summary>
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
                // A running worker makes Start a no-op, so each source holds at most one open
                // connection.
                if (mWebQueryThread != null)
                    return;

                mFramesReceived = 0;
                mBytesReceived = 0;

                // Set here and not only by the worker, so a Stop right after Start still aborts it.
                mReload = true;
                mWebQueryThread = new Thread(RequestRunning);
                mWebQueryThread.Name = "MJPEGSource";
                mWebQueryThread.Start();
            }

            /// <summary>
            /// Stops the request thread.
            /// </summary>
            public void Stop() {
                // The reload flag is set by Start, so Stop returns only when nothing was started.
                if (!mReload)
                    return;

                mReload = false;
                if (mWebQueryThread != null) {
                    // Abort raises ThreadAbortException in the worker, which its catch block
                    // cannot end, so the worker's finally block still aborts the request and
                    // closes the response.
                    mWebQueryThread.Abort();
                    mWebQueryThread = null;
                }
            }

            #endregion
            #region Property providers

            /// <summary>
            /// Returns the received frames, and resets the counter.
            /// </summary>
            public int FramesReceived {
                get {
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
            /// MJPEG request thread worker method.
            /// </summary>
            private void RequestRunning() {
                mReload = true;

                // One image has to fit in 1 MB minus one chunk, or the buffer restarts, the image
                // is lost and reading goes on at the next boundary.
                var lChunkBuffer = new byte[Length];
                var lFpsTime = DateTime.Now;
                HttpWebRequest lRequest = null;
                WebResponse lResponse = null;

                // Each pass is one connection, and the parse state below starts fresh for it, so
                // after a reconnect the scan looks for the opening boundary again.
                while (mReload) {
                    byte[] lBoundary;
                    byte[] lDelimiter = null;
                    var lBoundaryLength = 0;
                    var lDelimiterLength = 0;
                    var lLineEndLength = 0;
                    var lTotalBytes = 0;
                    var lPosition = 0;
                    var lBytesLeft = 0;
                    // Parse stage: 1 means the part headers are being skipped, and 2 means JPEG
                    // bytes are collected until the next boundary. A null lDelimiter means the
                    // opening boundary has not been found yet.
                    var lAlign = 1;
                    var lJpegStartIndex = 0;

                    try {
                        try {
                            // create request
                            lRequest = (HttpWebRequest) WebRequest.Create(VideoSource);
                            if (!string.IsNullOrEmpty(Username))
                                lRequest.Credentials = new NetworkCredential(Username, Password);
                            lRequest.UserAgent = "Mozilla/5.0";
                            lRequest.Accept = "*/*";
                            lRequest.Timeout = 30000;
                            lRequest.ReadWriteTimeout = 30000;
                            lRequest.ConnectionGroupName = GetHashCode().ToString(CultureInfo.InvariantCulture);

                            lResponse = lRequest.GetResponse();

                            // the boundary is part of the content type
                            var lContentType = lResponse.ContentType;
                            // A response that is not a multipart replace stream throws into the
                            // catch, which waits 250 ms and reconnects.
                            if (lContentType.IndexOf("multipart/x-mixed-replace", StringComparison.OrdinalIgnoreCase) == -1)
                                throw new ArgumentException("Invalid content type");

                            var lEncoding = new ASCIIEncoding();
                            // The boundary is taken as all text after "boundary=", 9 characters
                            // long, without surrounding quotes.
                            lBoundary = lEncoding.GetBytes(lContentType.Substring(lContentType.IndexOf("boundary=", 0, StringComparison.OrdinalIgnoreCase) + 9).Trim('"'));
                            // For a content type ending in boundary="frame" the boundary bytes are
                            // the 5 ASCII characters frame, so lBoundaryLength is 5.
                            lBoundaryLength = lBoundary.Length;

                            using (var stream = lResponse.GetResponseStream()) {
                                while (mReload) {
                                    // buffer overflow
                                    if (lTotalBytes > Length - LengthOfJpegBuffer) {
                                        // Clears all parse state, including the line-end style, so
                                        // scanning restarts with the opening boundary search over
                                        // the data that follows.
                                        lTotalBytes = 0;
                                        lPosition = 0;
                                        lBytesLeft = 0;
                                        lDelimiter = null;
                                        lAlign = 1;
                                    }

                                    int lRead;
                                    // Each read appends at most 1024 bytes after the held data; a
                                    // stream end throws, so the connection is reopened.
                                    if ((lRead = stream.Read(lChunkBuffer, lTotalBytes, LengthOfJpegBuffer)) == 0)
                                        throw new ArgumentException();

                                    lTotalBytes += lRead;
                                    lBytesLeft += lRead;
                                    mBytesReceived += lRead;

                                    // find the first boundary and the type of line end
                                    if (lDelimiter == null) {
                                        lPosition = ByteArrayUtils.IndexOfNeedle(lChunkBuffer, lBoundary, lPosition, lBytesLeft);
                                        if (lPosition == -1) {
                                            // With no boundary found, only the last
                                            // lBoundaryLength - 1 bytes stay as the search window,
                                            // so a boundary split across two reads is still found.
                                            // With a 10-byte boundary and 1024 bytes held, the
                                            // next search starts at index 1015 with 9 old bytes
                                            // plus the new read.
                                            lBytesLeft = lBoundaryLength - 1;
                                            lPosition = lTotalBytes - lBytesLeft;
                                            continue;
                                        }

                                        lBytesLeft = lTotalBytes - lPosition;
                                        if (lBytesLeft < 2)
                                            continue;

                                        // A line feed right after the boundary selects LF line
                                        // ends, so headers end at LF LF; any other byte selects CR
                                        // LF CR LF. The choice holds for the rest of the
                                        // connection unless the overflow reset clears it.
                                        if (lChunkBuffer[lPosition + lBoundaryLength] == 10) {
                                            lDelimiter = new byte[] {10, 10};
                                            lLineEndLength = 1;
                                            lDelimiterLength = 2;
                                        } else {
                                            lDelimiter = new byte[] {13, 10, 13, 10};
                                            lLineEndLength = 2;
                                            lDelimiterLength = 4;
                                        }

                                        lPosition += lBoundaryLength + lLineEndLength;
                                        lBytesLeft = lTotalBytes - lPosition;
                                    }

                                    // find the start of the JPEG data behind the headers
                                    if (lAlign == 1) {
                                        // Searches for the blank line that ends the part headers;
                                        // the JPEG bytes start right after it.
                                        lJpegStartIndex = ByteArrayUtils.IndexOfNeedle(lChunkBuffer, lDelimiter, lPosition, lBytesLeft);
                                        if (lJpegStartIndex == -1) {
                                            // Keeps the last lDelimiterLength - 1 bytes so a
                                            // header end split across reads is still found: 3
                                            // bytes for CR LF CR LF, 1 byte for LF LF.
                                            lBytesLeft = lDelimiterLength - 1;
                                            lPosition = lTotalBytes - lBytesLeft;
                                            continue;
                                        }

                                        lJpegStartIndex += lDelimiterLength;
                                        lPosition = lJpegStartIndex;
                                        lBytesLeft = lTotalBytes - lPosition;
                                        lAlign = 2;
                                    }

                                    // find the end of the JPEG data at the next boundary
                                    while (lAlign == 2 &&
                                           lBytesLeft >= lBoundaryLength) {
                                        // The JPEG bytes run from lJpegStartIndex up to the start
                                        // of the next boundary found here.
                                        var lStartEnd = ByteArrayUtils.IndexOfNeedle(lChunkBuffer, lBoundary, lPosition, lBytesLeft);
                                        if (lStartEnd == -1) {
                                            // No end yet: the last lBoundaryLength - 1 bytes stay
                                            // as the search window and more is read.
                                            // lJpegStartIndex stays valid because data is only
                                            // appended until the image completes or the overflow
                                            // reset drops it.
                                            lBytesLeft = lBoundaryLength - 1;
                                            lPosition = lTotalBytes - lBytesLeft;
                                            break;
                                        }

                                        lPosition = lStartEnd;
                                        lBytesLeft = lTotalBytes - lPosition;
                                        ++mFramesReceived;

                                        // raise event if the frame interval is over
                                        if (Frame != null) {
                                            // Same interval rule as in JPEGSource: for a
                                            // FramesPerSecond value of 10, an image is decoded and
                                            // raised only when more than 100 ms have passed since
                                            // the last raised one. Skipped images are still
                                            // counted above.
                                            var lWaitTime = 1000 / (int) FramesPerSecond -
                                                            (int) DateTime.Now.Subtract(lFpsTime).TotalMilliseconds;
                                            if (lWaitTime < 0) {
                                                lFpsTime = DateTime.Now;
                                                // Decodes straight from the buffer between the
                                                // header end and the boundary; the Bitmap is
                                                // disposed once the handlers return.
                                                using (var lStream = new MemoryStream(lChunkBuffer, lJpegStartIndex, lStartEnd - lJpegStartIndex)) {
                                                    using (var lBmp = (Bitmap) Image.FromStream(lStream)) {
                                                        Frame(this, lBmp);
                                                    }
                                                }
                                            }
                                        }

                                        // remove data of image from buffer
                                        lPosition = lStartEnd + lBoundaryLength;
                                        lBytesLeft = lTotalBytes - lPosition;
                                        // The bytes after the boundary may already hold the next
                                        // part's headers and image. Array.Copy handles the
                                        // overlapping ranges correctly. After the next read the
                                        // next part is parsed from index 0, starting with the
                                        // header search.
                                        Array.Copy(lChunkBuffer, lPosition, lChunkBuffer, 0, lBytesLeft);
                                        lTotalBytes = lBytesLeft;
                                        lPosition = 0;
                                        lAlign = 1;
                                    }
                                }
                            }
                        }
                        catch {
                            // retry
                            Thread.Sleep(250);
                        }
                    } finally {
                        // Runs on success, failure and thread abort alike; aborting the request
                        // and closing the response free the connection before a reconnect.
                        if (lRequest != null) {
                            lRequest.Abort();
                            lRequest = null;
                        }

                        if (lResponse != null) {
                            lResponse.Close();
                            lResponse = null;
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
