using System.Windows;
using System.Windows.Controls;

namespace NtableSetup {

	/// <summary>
	/// Shown when N'table is installed: its one page repairs or removes it.
	/// </summary>
	public partial class MaintenanceWizard : WpfSetup.UI.ClassicWizard.Window {
		public MaintenanceWizard() {
			InitializeComponent();
		}

		private void RadioButtonRemove_Changed(object sender, RoutedEventArgs e) {
			Setup.Remove = ((RadioButton)sender).IsChecked == true;
		}
	}
}
