// Plain stand-in for Office's Microsoft.Office.Tools.CustomTaskPaneCollection: a list of panes.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPaneCollection
    {
        private readonly List<CustomTaskPane> _panes = new List<CustomTaskPane>();

        public CustomTaskPane Add(UserControl control, string title)
        {
            return Add(control, title, null);
        }

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            _panes.Add(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane customTaskPane)
        {
            customTaskPane.Control.Dispose();
            return _panes.Remove(customTaskPane);
        }
    }
}
