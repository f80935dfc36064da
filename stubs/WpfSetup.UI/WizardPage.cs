// Plain stand-in for a page of the setup-wizard library's wizard (WpfSetup.UI).
using System.Windows.Controls;

namespace WpfSetup.UI.ClassicWizard
{
    public class WizardPage : UserControl
    {
        public bool AllowBack { get; set; } = true;

        protected Setup Setup => ((Window)System.Windows.Window.GetWindow(this)).Setup;
    }
}
