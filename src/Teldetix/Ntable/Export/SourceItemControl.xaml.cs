/*
 * Code-behind for one source tree item in the export dialog. Pressing the mouse selects the bound
 * item, the add button raises AddToExportRequest with that item, and resizing keeps the name text
 * within the control's width.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// Interaction logic for SourceItemControl.xaml
	/// </summary>
	internal partial class SourceItemControl : UserControl {
		/// <summary>
		/// Valid only while DataContext holds a SourceItem; any other value makes the cast throw.
		/// </summary>
		private SourceItem Item => (SourceItem)DataContext;

		public event Action<SourceItem> AddToExportRequest;

		public SourceItemControl() {
			InitializeComponent();
		}

		private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
			AddIn.ExecIfPossibleSafeNoMessages(
				() => {
					Item.IsSelected = true;
				});
		}

		private void ButtonAddToExport_Click(object sender, RoutedEventArgs e) {
			AddIn.ExecIfPossibleSafeNoMessages(() => { AddToExportRequest?.Invoke(Item); });
		}

		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			AddIn.ExecIfPossibleSafeNoMessages(() => {
				var maxWidth = ActualWidth - 25;
				// The name gets the control width minus 25, with a floor of 20. For example, a
				// width of 200 gives 175, and a width of 10 gives 20.
				TextBlockName.MaxWidth = maxWidth > 0 ? maxWidth : 20;
			});
		}
	}
}
