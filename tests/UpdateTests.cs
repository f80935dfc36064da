/*
 * Exercises update checking in two ways. The web API client asks the shared fixture's server,
 * whose latest version is 3.1, and UpdateModel changes its state flags as each setter is called.
 */
using System;
using Teldetix.Contracts;
using Teldetix.Updates;
using Xunit;

namespace Teldetix.Tests
{
    [Collection("server")]
    public class UpdateTests
    {
        /// <summary>
        /// Builds a request that names the program and the given version, so the tests vary only
        /// the version.
        /// </summary>
        private static UpdateValues Check(Version version)
        {
            return WebApiClient.Instance.GetUpdateValues(new UpdateValuesRequest
            {
                GeneralInfo = new GeneralInfo { ProgramName = "N'table", Version = version }
            });
        }

        [Fact]
        public void OlderClientGetsTheNewVersionAndItsInstaller()
        {
            var values = Check(new Version(3, 0, 0, 0));

            Assert.True(values.HasNewVersion);
            Assert.Equal(new Version(3, 1, 0, 0), values.NewVersion);
            // The fixture wrote the text installer into its setup.exe, so this reply shows the
            // update URL serves that file.
            Assert.Equal("installer", new WebClientExtended().DownloadString(values.UpdateUrl));
            // A client already at 3.1 equals the server's latest version, so it gets no update.
            Assert.False(Check(new Version(3, 1, 0, 0)).HasNewVersion);
        }

        [Fact]
        public void ModelStatesOfTheCheck()
        {
            var model = new UpdateModel();
            var newVersion = new Version(3, 1);

            model.SetChecking();
            Assert.True(model.CheckingIsInProgress);

            // Setting new updates clears CheckingIsInProgress, and the warning text is kept until
            // a later call passes null.
            model.SetNewUpdates(AddIn.Version, newVersion, "Close Excel first");
            Assert.True(model.NewVersionIsAvailable);
            Assert.False(model.CheckingIsInProgress);
            Assert.True(model.HasWarningMessage);
            Assert.Equal("Close Excel first", model.WarningText);
            Assert.Equal(newVersion, model.NewVersion);

            model.SetNewUpdates(AddIn.Version, newVersion, null);
            Assert.False(model.HasWarningMessage);
            Assert.Null(model.WarningText);

            model.SetNoNewUpdates(null);
            Assert.False(model.NewVersionIsAvailable || model.ServerDoesntRespond || model.CheckingIsInProgress);
            // With no update, NewVersion falls back to the current version.
            Assert.Equal(model.CurrentVersion, model.NewVersion);

            model.SetServerDoesntRespond();
            Assert.True(model.ServerDoesntRespond);
            Assert.False(model.NewVersionIsAvailable);
        }
    }
}
