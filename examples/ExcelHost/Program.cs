// Does Excel's part for the add-in, and no more: makes the stand-in Application and task pane
// collection, loads ThisAddIn and raises Startup, asks for the ribbon and its images, and with a
// button id on the command line (about, feedback, bugreport) calls that button's onAction, as a
// click would. It pumps messages for a few seconds, raises Shutdown and exits.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Teldetix.Ntable;

namespace ExcelHost
{
    public static class Program
    {
        private class RibbonControl : IRibbonControl
        {
            public string Id { get; set; }
        }

        [STAThread]
        public static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var addIn = new ThisAddIn
            {
                Application = new Microsoft.Office.Interop.Excel.Application(),
                CustomTaskPanes = new CustomTaskPaneCollection()
            };
            addIn.OnStartup();

            var ribbon = addIn.RequestRibbon();
            var buttons = XDocument.Parse(ribbon.GetCustomUI("Microsoft.Excel.Workbook")).Descendants()
                .Where(e => e.Name.LocalName == "button").ToList();
            foreach (var button in buttons)
            {
                var control = new RibbonControl { Id = (string)button.Attribute("id") };
                var image = (Bitmap)Call(ribbon, (string)button.Attribute("getImage"), control);
                Console.WriteLine($"Ribbon button {control.Id} \"{button.Attribute("label")?.Value}\", image {image.Width}x{image.Height}");
            }
            if (args.Length > 0)
            {
                var button = buttons.Single(b => (string)b.Attribute("id") == args[0]);
                Console.WriteLine($"Click on {args[0]}");
                Call(ribbon, (string)button.Attribute("onAction"), new RibbonControl { Id = args[0] });
            }

            var end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            addIn.OnShutdown();
        }

        private static object Call(object ribbon, string callback, IRibbonControl control)
        {
            return ribbon.GetType().GetMethod(callback).Invoke(ribbon, new object[] { control });
        }
    }
}
