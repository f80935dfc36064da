// Plain stand-in for the setup-wizard library's window (WpfSetup.UI).
namespace WpfSetup.UI.ClassicWizard
{
    public class Window : System.Windows.Window
    {
        public Window()
        {
            Width = 450;
            Height = 300;
        }

        public Setup Setup { get; set; }
    }
}
