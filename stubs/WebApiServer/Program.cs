// Starts the web site replacement:
//   WebApiServer.exe --port 8089 --store DIR --latest 3.1.0.0 [--installer FILE] [--warning TEXT]
using System;
using System.Collections.Generic;
using System.Threading;

namespace WebApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (var i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            options.TryGetValue("installer", out var installer);
            options.TryGetValue("warning", out var warning);
            var server = new Server(int.Parse(options["port"]), options["store"], new Version(options["latest"]), installer, warning);
            server.Start();
            Console.WriteLine($"Listening on 127.0.0.1:{server.Port}");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
