/*
 * Code-behind for the bug report task pane. Its buttons pass the screenshot, paste and attach
 * actions to the bound BugReportFormModel. OK or Cancel records the choice in the model's
 * DialogResult and then closes the pane, and the owner sends a report only when that result is
 * true. Every handler runs its work through AddIn.ExecSafe.
 */
using System.Windows;
using Teldetix.Controls;

namespace Teldetix.FeedbackAndBugReport
{
    /// <summary>
    /// Interaction logic for BugReportsForm.xaml
    /// </summary>
    internal partial class BugReportsForm : EmbeddedTaskPane
    {
        public BugReportsForm()
        {
            InitializeComponent();
        }

        public BugReportFormModel Model
        {
            // Returns null when the DataContext is anything other than a BugReportFormModel.
            get => DataContext as BugReportFormModel;
            set => DataContext = value;
        }

        private void ButtonTakeScreenshot_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.LaunchSnippingToolOrTakeScreenshot);
        }

        private void ButtonPasteImage_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.PasteImage);
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                // DialogResult has to be set before CloseTaskPane, because the pane's closed
                // handler reads it to decide whether to send.
                Model.DialogResult = true;
                NotifyIconManager.NotifyTaskbar(
                    "Connecting to the server",
                    "Sending your bug report, this may take a moment...",
                    System.Windows.Forms.ToolTipIcon.Info,
                    5000);
                CloseTaskPane();
            });
        }

        private void EmbeddedControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                Title = Model.FormName;
            });
        }
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                Model.DialogResult = false;
                CloseTaskPane();
            });
        }

        private void ButtonAttachFile_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.AttachFile);
        }

    }
}
