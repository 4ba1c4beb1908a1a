// Stand-in for the weather service that 012's Weather control asks: serves weather XML on
// http://127.0.0.1:PORT/weather until Enter is pressed. Usage: WeatherStandIn.exe [port]
using System;

namespace NORREFEN.StandIns.Weather
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8555;
            using (var server = new WeatherServer(port))
            {
                Console.WriteLine("Weather stand-in on " + server.Url + " (Enter ends)");
                Console.ReadLine();
            }
        }
    }
}
