// Stand-in for the IP cameras that 012's VideoView asks: an HTTP server on loopback that serves
// the current scene as one JPEG (snapshot paths) or as an MJPEG stream (multipart/x-mixed-replace,
// stream paths), optionally behind HTTP basic authentication.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace NORREFEN.StandIns.Camera
{
    public sealed class CameraServer : IDisposable
    {
        private const string Boundary = "--frame";
        private readonly HttpListener listener = new HttpListener();
        private readonly object sceneLock = new object();
        private readonly Thread acceptThread;
        private Bitmap scene;
        private volatile bool running = true;

        /// <summary>Starts serving on http://127.0.0.1:port/.</summary>
        public CameraServer(int port, string username = null, string password = null)
        {
            Port = port;
            Username = username;
            Password = password;
            Scene = CreateScene(Color.Gray, Rectangle.Empty, Color.Empty);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            if (!string.IsNullOrEmpty(username))
                listener.AuthenticationSchemes = AuthenticationSchemes.Basic;
            listener.Start();
            acceptThread = new Thread(Accept) { IsBackground = true, Name = "Camera stand-in" };
            acceptThread.Start();
        }

        public int Port { get; }
        public string Username { get; }
        public string Password { get; }

        /// <summary>Address for VideoView.Server.</summary>
        public string Server => "127.0.0.1:" + Port;

        /// <summary>Frames sent so far.</summary>
        public int FramesSent { get; private set; }

        /// <summary>The picture the camera sees; frames are encoded from a copy of it.</summary>
        public Bitmap Scene
        {
            set
            {
                lock (sceneLock)
                {
                    scene?.Dispose();
                    scene = new Bitmap(value);
                }
            }
        }

        /// <summary>A 320 x 240 scene of one colour with an optional filled rectangle.</summary>
        public static Bitmap CreateScene(Color background, Rectangle rectangle, Color rectangleColor)
        {
            var bitmap = new Bitmap(320, 240, PixelFormat.Format24bppRgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(background);
                if (!rectangle.IsEmpty)
                    using (var brush = new SolidBrush(rectangleColor))
                        g.FillRectangle(brush, rectangle);
            }
            return bitmap;
        }

        private byte[] EncodeFrame()
        {
            using (var stream = new MemoryStream())
            {
                lock (sceneLock)
                    scene.Save(stream, ImageFormat.Jpeg);
                FramesSent++;
                return stream.ToArray();
            }
        }

        private void Accept()
        {
            while (running)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!running)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                new Thread(() => Serve(context)) { IsBackground = true }.Start();
            }
        }

        private bool Authorized(HttpListenerContext context)
        {
            if (string.IsNullOrEmpty(Username))
                return true;
            var identity = context.User?.Identity as HttpListenerBasicIdentity;
            return identity != null && identity.Name == Username && identity.Password == Password;
        }

        private static bool IsStream(string path)
        {
            path = path.ToLowerInvariant();
            return path.Contains("mjpeg") || path.Contains("mjpg") || path.Contains("nphmotionjpeg");
        }

        private static bool IsSnapshot(string path)
        {
            path = path.ToLowerInvariant();
            return path.EndsWith("/jpeg.cgi") || path.EndsWith("/jpg/image.cgi") || path.EndsWith("/jpg/image")
                || path.EndsWith("/snapshotjpeg") || path.EndsWith("/image.jpg");
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (!Authorized(context))
                {
                    response.StatusCode = 401;
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"camera\"");
                    response.Close();
                    return;
                }

                if (IsStream(path))
                {
                    int fps = 5;
                    int.TryParse(context.Request.QueryString["fps"], out fps);
                    if (fps <= 0)
                        fps = 5;
                    response.ContentType = "multipart/x-mixed-replace; boundary=" + Boundary;
                    response.SendChunked = true;
                    var output = response.OutputStream;
                    while (running)
                    {
                        byte[] jpeg = EncodeFrame();
                        byte[] header = Encoding.ASCII.GetBytes(Boundary + "\r\nContent-Type: image/jpeg\r\nContent-Length: " + jpeg.Length + "\r\n\r\n");
                        output.Write(header, 0, header.Length);
                        output.Write(jpeg, 0, jpeg.Length);
                        output.Write(new byte[] { 13, 10 }, 0, 2);
                        output.Flush();
                        Thread.Sleep(1000 / fps);
                    }
                }
                else if (IsSnapshot(path))
                {
                    byte[] jpeg = EncodeFrame();
                    response.ContentType = "image/jpeg";
                    response.ContentLength64 = jpeg.Length;
                    response.OutputStream.Write(jpeg, 0, jpeg.Length);
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is IOException || ex is ObjectDisposedException || ex is InvalidOperationException)
            {
                // The client went away.
            }
        }

        public void Dispose()
        {
            running = false;
            try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        }
    }
}
