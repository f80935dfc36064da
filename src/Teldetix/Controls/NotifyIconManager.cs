using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Teldetix.Controls
{
    /// <summary>
    /// Shows balloon messages from the program's icon in the taskbar.
    /// </summary>
    public static class NotifyIconManager
    {
        private static NotifyIcon _notifyIcon;
        private static Action _onClick;

        /// <summary>
        /// onClick runs when the user clicks this balloon.
        /// </summary>
        public static void NotifyTaskbar(string title, string text, ToolTipIcon icon = ToolTipIcon.Info, int timeout = 5000, Action onClick = null)
        {
            if (_notifyIcon == null)
            {
                _notifyIcon = new NotifyIcon { Icon = Constants.Icon, Text = AddIn.ProgramName };
                _notifyIcon.BalloonTipClicked += (sender, e) => AddIn.ExecSafe(() => _onClick?.Invoke());
            }
            _onClick = onClick;
            _notifyIcon.Visible = true;
            Trace.TraceInformation("Balloon: {0}: {1}", title, text);
            _notifyIcon.ShowBalloonTip(timeout, title, text, icon);
        }

        /// <summary>
        /// Takes the icon out of the taskbar, as the add-in shuts down.
        /// </summary>
        public static void Close()
        {
            _notifyIcon?.Dispose();
            _notifyIcon = null;
        }
    }
}
