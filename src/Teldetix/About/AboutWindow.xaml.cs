/*
 * Code-behind for the About task pane, whose DataContext is an AboutModel exposed as Model. The
 * constructor draws the program icon at 48x48 and sets the title. Hyperlink clicks forward to the
 * model's actions, and every key press goes to the model's sequence matcher. Escape or OK closes
 * the pane.
 */
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Input;
using Teldetix.Controls;

namespace Teldetix.About
{
    public partial class AboutWindow : EmbeddedTaskPane
    {
        #region props
        public AboutWindow()
        {
            InitializeComponent();

            // The using block disposes the drawing icon once the WPF image source has been built
            // from its handle.
            using (var icon = new System.Drawing.Icon(Constants.Icon, new System.Drawing.Size(48, 48)))
            {
                ImageOfProgram.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    icon.Handle,
                    Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            Title = "About " + AddIn.ProgramName;
        }

        public AboutModel Model
        {
            get
            {
                // Returns null while no DataContext is set; any other DataContext type makes this
                // cast throw.
                return (AboutModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
        #endregion

        private void HyperlinkTeldetixWebsite_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.OpenTeldetixWebsite);
        }

        private void HyperlinkEmail_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.OpenEmail);
        }

        private void HyperlinkCheckForUpdates_Click(object sender, RoutedEventArgs e)
        {
            AddIn.ExecSafe(Model.CheckForUpdates);
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            CloseTaskPane();
        }

        private void EmbeddedControl_KeyDown(object sender, KeyEventArgs e)
        {
            AddIn.ExecSafe(() =>
            {
                if (e.Key == Key.Escape)
                {
                    CloseTaskPane();
                }
                // Escape is still passed on, so it also counts toward key sequences after the pane
                // closes.
                Model.ProcessKey(e.Key);
            });
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            // Declares the contract invariant that Model is never null, which the handlers rely on
            // when they call through it.
            Contract.Invariant(Model != null);
        }
    }
}
