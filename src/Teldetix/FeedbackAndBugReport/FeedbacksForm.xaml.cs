/*
 * Code-behind for the feedback task pane, bound to a FeedbackFormModel. Its buttons pass the
 * screenshot, paste and attach actions to the model. OK or Cancel stores the choice in
 * DialogResult and then closes the pane, and the owner reads that result to decide whether to
 * send.
 */
using System.Windows;
using Teldetix.Controls;

namespace Teldetix.FeedbackAndBugReport
{
    /// <summary>
    /// Interaction logic for FeedbacksForm.xaml
    /// </summary>
    internal partial class FeedbacksForm : EmbeddedTaskPane
    {
        public FeedbacksForm()
        {
            InitializeComponent();
        }

        public FeedbackFormModel Model
        {
            get => DataContext as FeedbackFormModel;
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
                // Set before closing, because the pane's closed handler reads DialogResult.
                Model.DialogResult = true;
                NotifyIconManager.NotifyTaskbar(
                    "Connecting to the server",
                    "Sending your feedback, this may take a moment...");
                CloseTaskPane();
            });
        }
        private void EmbeddedControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                // Reads the new DataContext directly, so a null or non-feedback context leaves the
                // title null.
                Title = (e.NewValue as FeedbackFormModel)?.FormName;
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
            // Unlike the other buttons, this one goes through ExecSafeAsync.
            AddIn.ExecSafeAsync(Model.AttachFile);
        }
    }
}
