// Plain stand-in for Excel's Application object, with the members the add-in reads; Excel itself
// is not here.
namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WindowActivateEventHandler(object Wb, object Wn);

    public class Application
    {
        public int Hwnd { get; set; }

        public bool ScreenUpdating { get; set; } = true;

        public bool EnableAnimations { get; set; } = true;

        public string Version { get; set; } = "16.0";

        public object ActiveWindow { get; set; }

        public event AppEvents_WindowActivateEventHandler WindowActivate;
    }
}
