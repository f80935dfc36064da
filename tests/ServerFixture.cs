using System;
using System.IO;
using System.Net;
using Microsoft.Office.Tools;
using Teldetix.Ntable;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Teldetix.Tests
{
    /// <summary>
    /// Runs the web site replacement in this process, sends the add-in's requests to it as their
    /// proxy, and starts the add-in through ThisAddIn as Excel would. Its latest version, 3.1, is
    /// above the add-in's 3.0.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public readonly WebApiServer.Server Server;
        public readonly StringWriter Log = new StringWriter();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "teldetix-tests-" + Guid.NewGuid());

        public ServerFixture()
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, "setup.exe"), "installer");
            Server = new WebApiServer.Server(0, Path.Combine(Folder, "store"), new Version(3, 1, 0, 0), Path.Combine(Folder, "setup.exe"), null)
            {
                Log = TextWriter.Synchronized(Log)
            };
            Server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Server.Port);
            var addIn = new ThisAddIn
            {
                Application = new Microsoft.Office.Interop.Excel.Application(),
                CustomTaskPanes = new CustomTaskPaneCollection()
            };
            addIn.OnStartup();
        }

        public void Dispose()
        {
            Server.Stop();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
