/*
 * Runs VideoView against a local camera server that serves a 320 x 240 scene, and checks the
 * pictures the view paints. Each test builds a view with StartView, puts it in a form with Ui.Show
 * and calls SetDesignAndTestMode(false). It then swaps the server's scene and uses Ui.WaitFor to
 * poll the rendered colour at a rectangle's centre until the expected frame appears. The tests
 * cover MJPEG streaming and frame replacement, motion marking on single JPEG frames, and the
 * motion alarm level. FreePort is also used by the weather tests.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Events;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.StandIns.Camera;
using Xunit;

namespace NORREFEN.Tests.ScreenDesigner
{
    public class VideoViewTests
    {
        /// <summary>
        /// Binding to port 0 lets the system choose an unused loopback port. The listener is
        /// stopped straight away so the camera server can take the port.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static Color Center(VideoView view, Rectangle sceneRectangle)
        {
            using (var picture = Ui.Render(view))
            {
                // The view stretches the 320 x 240 scene over its picture; the centre of the
                // rectangle is looked up in the same proportion.
                int x = (sceneRectangle.Left + sceneRectangle.Width / 2) * picture.Width / 320;
                // Multiplying before dividing keeps integer precision. Example: the rectangle
                // (100, 80, 120, 80) has its centre at (160, 120), which is pixel (160, 120) on a
                // 320 x 240 picture and pixel (320, 240) on a 640 x 480 one.
                int y = (sceneRectangle.Top + sceneRectangle.Height / 2) * picture.Height / 240;
                return picture.GetPixel(x, y);
            }
        }

        /// <summary>
        /// Sets the server's address and credentials, an Unknown camera type and 10 frames per
        /// second. The tests show the view and leave design mode themselves before they expect
        /// frames.
        /// </summary>
        private static VideoView StartView(CameraServer camera, StreamTypes streamType, bool motionDetection)
        {
            var view = new VideoView
            {
                Size = new Size(320, 240),
                Server = camera.Server,
                Username = camera.Username,
                Password = camera.Password,
                CameraType = CameraTypes.Unknown,
                StreamType = streamType,
                FramesPerSeconds = FPSs.FPS10,
                MotionDetectionEnabled = motionDetection,
            };
            return view;
        }

        [Fact]
        public void VideoViewShowsTheFramesOfTheCamera()
        {
            using (var camera = new CameraServer(FreePort(), "viewer", "secret"))
            {
                var green = new Rectangle(100, 80, 120, 80);
                using (var scene = CameraServer.CreateScene(Color.Gray, green, Color.FromArgb(0, 200, 0)))
                    camera.Scene = scene;

                var view = StartView(camera, StreamTypes.MJpeg, false);
                using (var form = Ui.Show(view))
                {
                    view.SetDesignAndTestMode(false);
                    // The checks use thresholds rather than exact colours, because JPEG
                    // compression shifts pixel values. Green (0, 200, 0) must read G above 150 and
                    // R below 80.
                    Assert.True(Ui.WaitFor(() => Center(view, green).G > 150 && Center(view, green).R < 80, 15000), "no camera frame shown");
                    // Confirms that the server actually delivered frames.
                    Assert.True(camera.FramesSent > 0);

                    // A new frame replaces the one before, which is disposed.
                    var image = typeof(VideoView).GetField("mImage", BindingFlags.Instance | BindingFlags.NonPublic);
                    // mImage is read by reflection so the current frame object can be held and
                    // compared by reference.
                    var first = (Image)image.GetValue(view);
                    Assert.True(Ui.WaitFor(() => image.GetValue(view) != first, 5000), "no second frame");
                    // A disposed GDI+ Image throws ArgumentException when Width is read, which
                    // shows that the first frame was disposed.
                    Assert.Throws<ArgumentException>(() => first.Width);

                    // Frames over 40 KB (noise around a small square) are shown too.
                    var square = new Rectangle(140, 100, 40, 40);
                    using (var scene = CameraServer.CreateScene(Color.Gray, square, Color.FromArgb(0, 0, 200)))
                    {
                        // The fixed seed 1 gives the same noise, and so the same compressed frame
                        // size, on every run.
                        var random = new Random(1);
                        for (int y = 0; y < 240; y++)
                            for (int x = 0; x < 320; x++)
                                if (!square.Contains(x, y))
                                    scene.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                        camera.Scene = scene;
                    }
                    Assert.True(Ui.WaitFor(() => Center(view, square).B > 150 && Center(view, square).R < 80, 15000), "no large frame shown");

                    // A new url, then a new camera type, while shown: the stream goes on. The
                    // Windows visibility poll that reports the view on screen is raised by hand.
                    typeof(VideoView).GetMethod("OnControlVisibilityStatusChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(view, new object[] { null, new RealControlVisibilityEventArgs(ClipTypes.SimpleRegion) });
                    view.CameraUrl = "/video.mjpg";
                    // Red replaces green, so the check cannot pass on a frame shown before the url
                    // change.
                    using (var scene = CameraServer.CreateScene(Color.Gray, green, Color.FromArgb(200, 0, 0)))
                        camera.Scene = scene;
                    Assert.True(Ui.WaitFor(() => Center(view, green).R > 150 && Center(view, green).G < 80, 15000), "stream stopped after a url change");
                    // The camera type moves from Unknown to DLink, and the scene returns to green,
                    // so the check again needs a frame served after the change.
                    view.CameraType = CameraTypes.DLink;
                    using (var scene = CameraServer.CreateScene(Color.Gray, green, Color.FromArgb(0, 200, 0)))
                        camera.Scene = scene;
                    Assert.True(Ui.WaitFor(() => Center(view, green).G > 150 && Center(view, green).R < 80, 15000), "stream stopped after a camera type change");
                    view.Reset();
                }
            }
        }

        [Fact]
        public void MotionDetectorFlagsAChangedFrame()
        {
            // Built without a username or password, unlike the streaming test.
            using (var camera = new CameraServer(FreePort()))
            {
                var square = new Rectangle(100, 60, 120, 100);
                // Single JPEG pictures with motion detection turned on.
                var view = StartView(camera, StreamTypes.Jpeg, true);
                using (var form = Ui.Show(view))
                {
                    view.SetDesignAndTestMode(false);
                    // Still scene: the frame is shown as it is (grey), nothing is marked.
                    Assert.True(Ui.WaitFor(() => { var c = Center(view, square); return Math.Abs(c.R - 128) < 12 && Math.Abs(c.B - 128) < 12; }, 15000), "no still frame shown");

                    // Gray is (128, 128, 128), the value the still-frame check expects within 12.
                    // The white square is the change.
                    using (var scene = CameraServer.CreateScene(Color.Gray, square, Color.White))
                        camera.Scene = scene;

                    // The changed area is filled with the detection colour (blue over white).
                    Assert.True(Ui.WaitFor(() => { var c = Center(view, square); return c.B > 230 && c.B - c.R > 50; }, 15000), "change not marked");
                    view.Reset();
                }
            }
        }

        [Fact]
        public void MotionAlarmFillsTheFrameOnlyWhenTheChangedAreaReachesTheLevel()
        {
            using (var camera = new CameraServer(FreePort()))
            {
                var small = new Rectangle(20, 20, 60, 60);      // 3600 px, under a fifth of 320 x 240
                var large = new Rectangle(40, 20, 240, 200);    // 48000 px, over a fifth
                // A 10 x 10 patch in the bottom-right corner that no scene change covers, so it
                // can turn red only through the alarm fill.
                var outside = new Rectangle(300, 225, 10, 10);
                var view = StartView(camera, StreamTypes.Jpeg, true);
                view.MotionAlertEnabled = true;
                // By the comments above, a fifth of the 76,800-pixel frame is 15,360 px. The 3,600
                // px square stays below that and the 48,000 px rectangle goes above it.
                view.MotionAlertLevel = 5;
                view.MotionAlertColor = Color.Red;
                using (var form = Ui.Show(view))
                {
                    view.SetDesignAndTestMode(false);
                    // Waits until the untouched corner shows grey, that is, a still frame without
                    // an alarm.
                    Assert.True(Ui.WaitFor(() => Math.Abs(Center(view, outside).R - 128) < 12, 15000), "no still frame shown");

                    using (var scene = CameraServer.CreateScene(Color.Gray, small, Color.White))
                        camera.Scene = scene;
                    // The small change is marked in blue, as in the detection test, while the
                    // corner is then expected to stay grey.
                    Assert.True(Ui.WaitFor(() => Center(view, small).B - Center(view, small).R > 50, 15000), "small change not marked");
                    Assert.True(Math.Abs(Center(view, outside).R - 128) < 12, "alarm for a small change");

                    using (var scene = CameraServer.CreateScene(Color.Gray, large, Color.White))
                        camera.Scene = scene;
                    // The red alarm colour reaches the corner: R above 200 and G below 60.
                    Assert.True(Ui.WaitFor(() => { var c = Center(view, outside); return c.R > 200 && c.G < 60; }, 15000), "no alarm for a large change");
                    view.Reset();
                }
            }
        }
    }
}
