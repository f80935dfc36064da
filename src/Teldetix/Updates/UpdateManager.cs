/*
 * Checks the server for a newer version and installs it. Init runs a silent background check that
 * shows a clickable taskbar notice only when an update exists. Check shows the update dialog at
 * once, retries the query and fills the dialog with the outcome on the main thread. Install,
 * started by the dialog's install request, downloads the installer to a temporary .exe, runs it
 * passively and reports its exit code in a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Teldetix.Contracts;
using Teldetix.Controls;
using MessageBox = System.Windows.MessageBox;

namespace Teldetix.Updates
{
    public static class UpdateManager
    {
        public static void Init()
        {
            // Errors from the startup check are swallowed, so failing to reach the server at that
            // point shows nothing.
            AddIn.ExecAsync(() =>
            {
                try
                {
                    CheckingProcess(true);
                }
                catch
                {
                }
            });
        }

        public static void Check()
        {
            var cancel = false;
            var model = new UpdateModel();
            // The background task below captures the cancel flag but checks it only after its
            // retries finish, so cancelling stops the dialog update, not the request.
            model.CancelRequest += () => cancel = true;
            new UpdateDialog { Model = model }.Show();
            model.SetChecking();

            AddIn.ExecAsync(() =>
            {
                UpdateValues result = null;
                //trying to get actual data
                for (var i = 0; i < 3; i++)
                {
                    try
                    {
                        result = CheckingProcess(false);
                    }
                    catch
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    break;
                }

                if (cancel) //check cancel flag
                    return;
                AddIn.ExecSafeInMainThread(() =>
                {
                    if (result != null)
                    {
                        if (result.HasNewVersion)
                        {
                            model.SetNewUpdates(AddIn.Version, result.NewVersion, result.WarningMessage);
                            // Subscribing only here means the Install button does nothing until a
                            // newer version is found; the install itself runs off the UI thread.
                            model.InstallRequest += () => AddIn.ExecAsync(() => Install(result));
                        }
                        else
                        {
                            model.SetNoNewUpdates(result.NewVersion);
                        }
                    }
                    else
                    {
                        model.SetServerDoesntRespond();
                    }
                });
            });
        }

        private static void Install(UpdateValues updateValues)
        {
            NotifyIconManager.NotifyTaskbar("Installing update",
                "You can continue working – installation will be performed in the background. You will be notified when it is complete.",
                ToolTipIcon.Info,
                15 * 1000);

            try
            {
                // A null path means the result carried no download URL.
                var fileToInstall = DownloadFile(updateValues);
                if (fileToInstall == null)
                {
                    ShowCantInstallMessageBox();
                    return;
                }



                // The installer runs with "/passive /quiet"; EnableRaisingEvents is needed for
                // Exited to fire.
                var process = new Process
                {
                    StartInfo = new ProcessStartInfo(fileToInstall, "/passive /quiet"),
                    EnableRaisingEvents = true
                };
                // Exited is raised off the UI thread, so both message boxes marshal to the main
                // thread. Exit code 0 counts as success, and the installer file is deleted
                // afterwards.
                process.Exited += (sender, e) =>
                {
                    if (process.ExitCode == 0)
                        ShowInstalledSuccessfullyMessageBox();
                    else
                        ShowCantInstallMessageBox();
                    File.Delete(fileToInstall);
                };
                process.Start();
            }
            catch
            {
                ShowCantInstallMessageBox();
            }
        }

        private static void ShowCantInstallMessageBox()
        {
            AddIn.ExecSafeInMainThread(() => MessageBox.Show(
                $"An error occurred during the installation process.{Environment.NewLine}" +
                $"The update could not be installed automatically. Please install the latest {AddIn.ProgramName} manually from {Constants.WebUrls.DownloadUrl}.",
                "Warning", MessageBoxButton.OK, MessageBoxImage.Warning));
        }

        private static void ShowInstalledSuccessfullyMessageBox()
        {
            AddIn.ExecSafeInMainThread(() => MessageBox.Show(
                $"The update has been successfully installed. {Environment.NewLine}{Environment.NewLine}" +
                 $"The next time you launch {AddIn.OfficeProgramName}, you will be using the the latest version of {AddIn.ProgramName}.",
                "Success", MessageBoxButton.OK, MessageBoxImage.Information));
        }

        private static string DownloadFile(UpdateValues updateValues)
        {
            if (updateValues?.UpdateUrl == null)
                return null;

            // GetTempFileName creates an empty file. Moving it to the same name plus ".exe" keeps
            // the unique name and gives Process.Start a runnable extension, for example
            // tmp1A2B.tmp becomes tmp1A2B.tmp.exe.
            var path = Path.GetTempFileName();
            var installerPath = path + ".exe";
            File.Move(path, installerPath);
            var webClient = new WebClientExtended();

            webClient.DownloadFile(updateValues.UpdateUrl, installerPath);
            return installerPath;
        }

        private static UpdateValues CheckingProcess(bool showNotifyIconMessageOnSuccess)
        {
            var result = WebApiClient.Instance.GetUpdateValues(new UpdateValuesRequest { GeneralInfo = AddIn.GeneralInfo });

            // Only the startup check passes true; clicking the notice opens the dialog already
            // showing the new version.
            if (showNotifyIconMessageOnSuccess && result.HasNewVersion)
            {
                AddIn.ExecSafeAsyncInMainThread(
                    () =>
                        NotifyIconManager.NotifyTaskbar(
                            $"A new version of {AddIn.ProgramName} is available",
                            $"Your current version: {AddIn.Version}{Environment.NewLine}The new version: {result.NewVersion}. Click here to install the update.",
                            ToolTipIcon.Info,
                            10000,
                            () => ShowUpdateDialog(result)));
            }

            return result;
        }

        /// <summary>
        /// Unlike Check, the dialog starts straight in the new-version state and reuses the result
        /// from the startup check.
        /// </summary>
        private static void ShowUpdateDialog(UpdateValues result)
        {
            var model = new UpdateModel();
            new UpdateDialog { Model = model }.Show();

            model.SetNewUpdates(AddIn.Version, result.NewVersion, result.WarningMessage);
            model.InstallRequest += () => AddIn.ExecAsync(() => Install(result));
        }
    }
}
