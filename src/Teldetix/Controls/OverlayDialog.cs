using System.Windows.Controls;

namespace Teldetix.Controls
{
    /// <summary>
    /// A dialog drawn over the content of a task pane.
    /// </summary>
    public class OverlayDialog : ContentControl
    {
    }
}
