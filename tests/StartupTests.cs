/*
 * Checks that the add-in, started once by the shared server fixture, has set its constants and
 * names and has asked the fixture's server for update values.
 */
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace Teldetix.Tests
{
    [Collection("server")]
    public class StartupTests
    {
        private readonly ServerFixture _fixture;

        public StartupTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void StartupSetsConstantsAndNamesAndChecksForUpdates()
        {
            Assert.Equal("http://teldetix.example/link/ntable/server-info-v3.php", Constants.WebUrls.WebApiServiceUrlPointer);
            Assert.NotNull(Constants.Icon);
            Assert.Equal("N'table", AddIn.ProgramName);
            Assert.Equal("Excel", AddIn.OfficeProgramName);
            Assert.True(AddIn.IsOffice1316);

            // The update request may not have reached the server yet, so the test polls the
            // fixture's log every 100 ms for up to 20 seconds before asserting.
            var watch = Stopwatch.StartNew();
            while (!_fixture.Log.ToString().Contains("GetUpdateValues") && watch.ElapsedMilliseconds < 20000)
                Thread.Sleep(100);
            Assert.Contains("GetUpdateValues -> 200 N'table 3.0.0.0", _fixture.Log.ToString());
        }
    }
}
