/*
 * Code-behind for the tables-and-questions panel. Its only logic opens the export help page when
 * the hyperlink is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using static Teldetix.Constants;
using Teldetix.Utils;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// Логика взаимодействия для TablesAndQuestionsControl.xaml
	/// </summary>
	internal partial class TablesAndQuestionsControl : UserControl {
		public TablesAndQuestionsControl() {
			InitializeComponent();
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs e) {
			AddIn.ExecIfPossibleSafeNoMessages(() => { Util.LaunchURL(WebUrls.ExportHelpUrl); });
		}
	}
}
