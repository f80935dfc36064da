/*
 * Code-behind for a key-entry control: focus goes to the key text box on load, and the purchase
 * link opens the purchase web page after returning focus to that box.
 */
using System.Windows;
using System.Windows.Controls;
using Teldetix.Contracts;
using Teldetix.Utils;


namespace Teldetix.Authentication
{
    /// <summary>
    /// Interaction logic for AuthControl.xaml
    /// </summary>
    public partial class AuthControl : UserControl
    {
        public AuthControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TextBoxKey.Focus();
        }

        private void HyperlinkPurchase_Click(object sender, RoutedEventArgs e)
        {
            // Focus is set before the browser launch, so the key box holds focus again when the
            // user comes back.
            TextBoxKey.Focus();
            Util.LaunchURL(Constants.WebUrls.PurchaseUrl);
        }
    }
}
