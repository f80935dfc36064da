/*
 * Install wizard that shares its Setup object between two handlers. The page handler picks the
 * shortcut and launch options, and the completion handler acts on them. On completion it may
 * create a desktop shortcut, mark the Excel add-in as Pro in the registry, and launch the
 * installed program.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace NtableSetup {

	public partial class InstallWizard : WpfSetup.UI.ClassicWizard.Window {
		public InstallWizard() {
			InitializeComponent();
		}

		private void FreeOrProPage_Loaded(object sender, RoutedEventArgs e) {
			// An existing per-user ApplicationData folder is taken to mean an upgrade.
			var upgrading = Directory.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "N'counter", "N'table"));

		    Setup.CreateShortcut = !upgrading;

			Setup.RunProduct = true;  // recreate the trial data on upgrade (due to the know v1 bug)

			if (upgrading) {
				// On upgrade this page is skipped, and Back is turned off on the next page so it
				// cannot be reached again.
				Wizard.GoNext();
				Wizard.CurrentPage.AllowBack = false;
			}
		}

		private void Wizard_Completed(object sender, EventArgs e) {
            if (Setup.CreateShortcut) {
                Setup.CreateDesktopShortcut("Launcher.exe");
            }

            if (Setup.AsProVersion) {
                // The key is opened for writing only if it already exists; when it is missing the
                // Pro flag is not written.
                using (var clsid = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\Teldetix.Ntable", true)) {
                    if (clsid != null) {
                        clsid.SetValue(@"LoadAsPro", true, RegistryValueKind.DWord);
                        
                        clsid.Close();
                    }
                }
            }

			if (Setup.RunProduct) {
                // This is the same Launcher.exe that the shortcut points to, resolved against
                // InstallFolder.
                System.Diagnostics.Process.Start(Path.Combine(Setup.InstallFolder, "Launcher.exe"));
			}
		}
	}
}
