// Plain stand-in for the setup-wizard library's free-or-pro page (WpfSetup.UI): the choice sets
// Setup.AsProVersion.
using System.Windows;
using System.Windows.Controls;

namespace WpfSetup.UI.ClassicWizard
{
    public class FreeOrProPage : WizardPage
    {
        public FreeOrProPage()
        {
            var free = new RadioButton { Content = "Free version", IsChecked = true };
            var pro = new RadioButton { Content = "Pro version" };
            pro.Checked += (sender, e) => Setup.AsProVersion = true;
            pro.Unchecked += (sender, e) => Setup.AsProVersion = false;
            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = "Which version do you want to install?" });
            panel.Children.Add(free);
            panel.Children.Add(pro);
            Content = panel;
        }
    }
}
