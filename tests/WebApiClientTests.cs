/*
 * Sends feedback and bug reports through WebApiClient.Instance to the fixture's server and checks
 * both the reply and what the server stored. It then checks two failure paths: a FaultException
 * when the server refuses an item, and a WebException when nothing listens at the proxy address.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using Teldetix.Contracts;
using Xunit;

namespace Teldetix.Tests
{
    [Collection("server")]
    public class WebApiClientTests
    {
        private readonly ServerFixture _fixture;

        public WebApiClientTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Reads the one stored file whose name starts with the kind and a dash; Single throws
        /// unless exactly one such file exists in the store.
        /// </summary>
        private string Stored(string kind)
        {
            return File.ReadAllText(Directory.GetFiles(Path.Combine(_fixture.Folder, "store"), kind + "-*").Single());
        }

        [Fact]
        public void SendFeedbackDeliversTheRating()
        {
            var response = WebApiClient.Instance.SendFeedback(new Feedback
            {
                Message = "Nice", Rating = Feedback.RatingEnum.Good, GeneralInfo = AddIn.GeneralInfo
            });

            Assert.Contains("Good", response.Message);
            Assert.Contains("<Rating>Good</Rating>", Stored("feedback"));
        }

        [Fact]
        public void SendBugReportDeliversTheException()
        {
            // The inner exception checks that the wrapper carries the whole chain into the stored
            // report.
            var exception = new InvalidOperationException("Broken", new ArgumentException("inner"));

            var response = WebApiClient.Instance.SendBugReport(new BugReport
            {
                ExceptionWrapper = new SerializableExceptionWrapper(exception), GeneralInfo = AddIn.GeneralInfo
            });

            Assert.Contains("System.InvalidOperationException: Broken", response.Message);
            var stored = Stored("bugreport");
            Assert.Contains("System.InvalidOperationException", stored);
            Assert.Contains("System.ArgumentException", stored);
        }

        [Fact]
        public void ItemTheServerRefusesGivesFaultException()
        {
            // Without GeneralInfo the feedback names no program, and the server refuses it.
            Assert.Throws<FaultException>(() => WebApiClient.Instance.SendFeedback(new Feedback { Message = "no product named" }));
        }

        [Fact]
        public void NoServerGivesTheNetworksException()
        {
            var proxy = WebRequest.DefaultWebProxy;
            // Port 0 makes the OS pick a free port, and stopping the listener leaves that port
            // with nothing listening, so the proxied request fails to connect.
            var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + closedPort);
            try
            {
                Assert.Throws<WebException>(() => WebApiClient.Instance.SendBugReport(new BugReport { GeneralInfo = AddIn.GeneralInfo }));
            }
            finally
            {
                // Restores the fixture's proxy so later tests in the collection still reach the
                // server.
                WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
