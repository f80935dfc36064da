/*
 * Code-behind for the source tree view. Add-to-export requests from its item controls are raised
 * again as its own AddToExportRequest.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Teldetix.Ntable.CrossBreakManager;

namespace Teldetix.Ntable.Export {
	/// <summary>
	/// Interaction logic for SourceTreeViewControl.xaml
	/// </summary>
	internal partial class SourceTreeViewControl : UserControl {
		public event Action<SourceItem> AddToExportRequest;

		public SourceTreeViewControl() {
			InitializeComponent();
		}

		private void SourceItemControl_AddToExportRequest(SourceItem item) {
			AddIn.ExecIfPossibleSafeNoMessages(() => { AddToExportRequest?.Invoke(item); });
		}
	}
}
