// Stand-in for the IP cameras that 012's VideoView asks: serves a scene with a moving square on
// http://127.0.0.1:PORT/ until Enter is pressed. Usage: CameraStandIn.exe [port] [user] [password]
using System;
using System.Drawing;
using System.Threading;

namespace NORREFEN.StandIns.Camera
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8554;
            using (var server = new CameraServer(port, args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null))
            {
                Console.WriteLine("Camera stand-in on http://" + server.Server + "/ (Enter ends)");
                var timer = new Timer(state =>
                {
                    int x = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond / 20 % 260);
                    using (var scene = CameraServer.CreateScene(Color.Gray, new Rectangle(x, 90, 60, 60), Color.White))
                        server.Scene = scene;
                }, null, 0, 200);
                Console.ReadLine();
                timer.Dispose();
            }
        }
    }
}
