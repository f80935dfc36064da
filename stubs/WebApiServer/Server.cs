// Small working replacement for the product's web site and web API (the real site is not here).
// It listens on 127.0.0.1 and is reached as the HTTP proxy of the add-in's requests, so each
// request line carries the site's full address. It serves the web API pointer, stores the
// feedback and bug reports it receives, answers update checks and sends the installer file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Teldetix.Contracts;

namespace WebApiServer
{
    public class Server
    {
        public const string WebApiBase = "http://teldetix.example/webapi/";
        private const string PointerPath = "/link/ntable/server-info-v3.php";
        private const string DownloadPath = "/webapi/download/setup.exe";

        private readonly TcpListener _listener;
        private readonly string _storeFolder;
        private readonly Version _latestVersion;
        private readonly string _installerPath;
        private readonly string _warning;

        public Server(int port, string storeFolder, Version latestVersion, string installerPath, string warning)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _storeFolder = storeFolder;
            _latestVersion = latestVersion;
            _installerPath = installerPath;
            _warning = warning;
            Directory.CreateDirectory(storeFolder);
        }

        public TextWriter Log { get; set; } = Console.Out;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = _listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(_ => Handle(client));
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Handle(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var request = ReadLine(stream).Split(' ');
                var contentLength = 0;
                string header;
                while ((header = ReadLine(stream)) != "")
                {
                    var lower = header.ToLowerInvariant();
                    if (lower.StartsWith("content-length:"))
                        contentLength = int.Parse(header.Substring(15).Trim());
                    else if (lower == "expect: 100-continue")
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                var body = new byte[contentLength];
                for (var read = 0; read < contentLength;)
                    read += stream.Read(body, read, contentLength - read);

                string note;
                var status = 200;
                var contentType = "application/xml";
                byte[] answer;
                var path = new Uri(new Uri("http://teldetix.example"), request[1]).AbsolutePath;
                try
                {
                    answer = Answer(request[0], path, body, out note, ref contentType);
                    if (answer == null)
                    {
                        status = 404;
                        answer = Encoding.UTF8.GetBytes("Not found");
                    }
                }
                catch (Exception ex)
                {
                    status = 400;
                    note = ex.Message;
                    answer = Encoding.UTF8.GetBytes("Cannot read the request: " + ex.Message);
                }
                Log.WriteLine($"{request[0]} {request[1]} -> {status} {note}");
                Write(stream, $"HTTP/1.1 {status} {(status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request")}\r\n" +
                              $"Content-Type: {contentType}\r\nContent-Length: {answer.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(answer, 0, answer.Length);
            }
        }

        /// <summary>
        /// The answer's body, or null when nothing is at the path. A body that cannot be read throws.
        /// </summary>
        private byte[] Answer(string method, string path, byte[] body, out string note, ref string contentType)
        {
            note = "";
            if (method == "GET" && path == PointerPath)
            {
                contentType = "text/plain";
                return Encoding.UTF8.GetBytes(WebApiBase);
            }
            if (method == "GET" && path == DownloadPath && _installerPath != null)
            {
                contentType = "application/octet-stream";
                return File.ReadAllBytes(_installerPath);
            }
            if (method != "POST")
                return null;
            switch (path)
            {
                case "/webapi/SendFeedback":
                    var feedback = Read<Feedback>(body);
                    note = $"{Sender(feedback.GeneralInfo)} feedback, rating {feedback.Rating}";
                    Store("feedback", body);
                    return Reply(new SendFeedbackResponse { Message = $"Thank you! Your feedback ({feedback.Rating}) was received." });
                case "/webapi/SendBugReport":
                    var bugReport = Read<BugReport>(body);
                    var exception = bugReport.ExceptionWrapper?.TypeName == null
                        ? "no exception"
                        : $"{bugReport.ExceptionWrapper.TypeName}: {bugReport.ExceptionWrapper.Message}";
                    note = $"{Sender(bugReport.GeneralInfo)} bug report, {exception}";
                    Store("bugreport", body);
                    return Reply(new SendFeedbackResponse { Message = $"Thank you! Your bug report ({exception}) was received." });
                case "/webapi/GetUpdateValues":
                    var request = Read<UpdateValuesRequest>(body);
                    var values = new UpdateValues
                    {
                        HasNewVersion = _latestVersion > request.GeneralInfo.Version,
                        NewVersion = _latestVersion,
                        WarningMessage = _warning,
                        UpdateUrl = _installerPath == null ? null : "http://teldetix.example" + DownloadPath
                    };
                    note = $"{Sender(request.GeneralInfo)} update check, latest {_latestVersion}, new version: {values.HasNewVersion}";
                    return Reply(values);
                default:
                    return null;
            }
        }

        private static string Sender(GeneralInfo generalInfo)
        {
            return $"{generalInfo.ProgramName} {generalInfo.Version} ({generalInfo.Guid})";
        }

        private static T Read<T>(byte[] body)
        {
            return (T)new DataContractSerializer(typeof(T)).ReadObject(new MemoryStream(body));
        }

        private static byte[] Reply<T>(T value)
        {
            var stream = new MemoryStream();
            new DataContractSerializer(typeof(T)).WriteObject(stream, value);
            return stream.ToArray();
        }

        private void Store(string kind, byte[] body)
        {
            File.WriteAllBytes(Path.Combine(_storeFolder, $"{kind}-{DateTime.UtcNow.Ticks}.xml"), body);
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1 && b != '\n')
            {
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }

        private static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
