// Plain stand-in for Office's Microsoft.Office.Tools.CustomTaskPane: it holds what the add-in sets
// and shows nothing; Office itself is not here.
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane
    {
        private bool _visible;
        private MsoCTPDockPosition _dockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;

        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }

        public UserControl Control { get; }

        public string Title { get; }

        public object Window { get; }

        public int Width { get; set; }

        public int Height { get; set; }

        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }

        public MsoCTPDockPosition DockPosition
        {
            get => _dockPosition;
            set
            {
                _dockPosition = value;
                DockPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler VisibleChanged;

        public event EventHandler DockPositionChanged;
    }
}
