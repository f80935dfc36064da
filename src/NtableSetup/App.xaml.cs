/*
 * Starts the installer by locating setup.msi next to the running executable. If a quiet switch is
 * passed, it hands the package to msiexec with no UI. Otherwise it opens an install wizard or a
 * maintenance wizard, depending on whether the package is already installed. Any failure is shown
 * in a message box.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.IO;

namespace NtableSetup {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {
	    
	    private void Application_Startup(object sender, StartupEventArgs e) {

			try {

                // The CodeBase URI is turned into a local path, so setup.msi is found beside the
                // executable whatever the working directory is.
                var assemblyLocation = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

                var msiPath = Path.Combine(assemblyLocation, "setup.msi");
                var quiet = false;
                foreach (var arg in e.Args) {
	                var lower = arg.ToLowerInvariant();
					// The check is case-insensitive, so "/QN" also selects silent mode.
					if (lower == "/qn" || lower == "/quiet" || lower == "/passive") quiet = true;
				}

				if (quiet) {
					var process = new Process();
					// Every argument, including the quiet switch, is appended unchanged, e.g.
					// "/qn" gives: /i "<dir>\setup.msi" /qn.
					process.StartInfo = new ProcessStartInfo("msiexec", string.Format("/i \"{0}\" {1}", msiPath, string.Join(" ", e.Args)));
					process.Start();
					process.WaitForExit();
					// The installer exits with msiexec's own exit code.
					Shutdown(process.ExitCode);
					return;
				}

                var setup = new WpfSetup.UI.ClassicWizard.Setup(msiPath, true);

				WpfSetup.UI.ClassicWizard.Window window;
				if (!setup.IsCurrentlyInstalled) {
					window = new InstallWizard();
				} else {
					window = new MaintenanceWizard();
				}
				window.Setup = setup;
				window.Show();
			} catch (Exception ex) {
				MessageBox.Show(ex.ToString(), "Setup Error");
				// Any exception ends the installer with exit code 1.
				App.Current.Shutdown(1);
			}
		}
	}
}
