// Plain stand-in for the VSTO add-in base: the host (Excel, here examples/ExcelHost) sets
// Application and CustomTaskPanes, raises Startup and Shutdown and asks for the ribbon.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class AddInBase
    {
        public Microsoft.Office.Interop.Excel.Application Application { get; set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; set; }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        public void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        public void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        public IRibbonExtensibility RequestRibbon()
        {
            return CreateRibbonExtensibilityObject();
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }
    }
}
