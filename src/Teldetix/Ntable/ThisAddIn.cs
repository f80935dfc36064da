using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Teldetix.Contracts;
using Teldetix.Controls;
using Teldetix.FeedbackAndBugReport;
using Teldetix.Updates;

namespace Teldetix.Ntable
{
    /// <summary>
    /// The add-in's start. Excel sets Application and CustomTaskPanes, raises Startup and asks for
    /// the ribbon. Each step runs through AddIn.ExecSafe, so a step that fails does not stop the
    /// others; each sits in its own lambda, so a class that cannot load fails only its own step.
    /// </summary>
    public class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        public ThisAddIn()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var assembly = typeof(ThisAddIn).Assembly;
            AddIn.ExecSafe(() => Constants.Init(new Icon(assembly.GetManifestResourceStream("Teldetix.Ntable.Ntable.ico"))));
            AddIn.ExecSafe(() => AddIn.Start(Constants.ProgramNames.Ntable, Constants.OfficeProgramNames.Excel,
                new GeneralInfo
                {
                    Guid = new Guid(assembly.GetCustomAttribute<GuidAttribute>().Value),
                    ProgramName = Constants.ProgramNames.Ntable,
                    Version = AddIn.Version
                },
                new ExcelAppWrapper(Application)));
            AddIn.ExecSafe(() => { EmbeddedTaskPane.CustomTaskPanes = CustomTaskPanes; });
            AddIn.ExecSafe(() => UpdateManager.Init());
            AddIn.ExecSafe(() => Feedbacks.Init());
            AddIn.ExecSafe(() => BugReports.Init());
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            AddIn.ExecSafe(NotifyIconManager.Close);
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }
    }
}
