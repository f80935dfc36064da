/*
 * Code-behind for the update check task pane. It sets the title and a 48x48 program icon, and
 * forwards Cancel and Install clicks to the bound UpdateModel, whose events UpdateManager
 * subscribes to.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Teldetix.Controls;

namespace Teldetix.Updates
{
    /// <summary>
    /// Interaction logic for UpdateDialog.xaml
    /// </summary>
    internal partial class UpdateDialog : EmbeddedTaskPane
    {
        public UpdateDialog()
        {
            InitializeComponent();
            Title = $"{AddIn.ProgramName} Update Check";
            // Loads the icon at 48x48 and converts its handle into a WPF image source; the GDI
            // icon is disposed once the conversion is done.
            using (var icon = new System.Drawing.Icon(Constants.Icon,
                       new System.Drawing.Size(48, 48)))
                ImageOfProgram.Source = Imaging.CreateBitmapSourceFromHIcon(
                    icon.Handle,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromEmptyOptions());
        }

        public UpdateModel Model
        {
            private get => (UpdateModel)DataContext;
            set => DataContext = value;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            // CloseTaskPane runs outside ExecSafe, after the cancel request has been raised.
            AddIn.ExecSafe(Model.Cancel);
            CloseTaskPane();
        }

        private void ButtonInstallUpdate_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                Model.Install();
                CloseTaskPane();
            });
        }
    }
}
