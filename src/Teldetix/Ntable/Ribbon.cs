/*
 * Serves the tab's XML to Office and answers its callbacks by name. Every button names GetImage
 * for its picture and its own onAction method. The names in the XML must match public methods of
 * Ribbon, because callers find them by name; the example host does the same through reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Teldetix.About;
using Teldetix.FeedbackAndBugReport;
using Teldetix.Office.Properties;

namespace Teldetix.Ntable
{
    /// <summary>
    /// The N'table tab. Office reads the XML and calls the callbacks that it names.
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Three large buttons in one group. Each id is the value GetImage switches on, and each
        /// onAction names a method below.
        /// </summary>
        private const string RibbonXml =
            @"<customUI xmlns=""http://schemas.microsoft.com/office/2009/07/customui"">
  <ribbon>
    <tabs>
      <tab id=""TabNtable"" label=""N'table"">
        <group id=""GroupProgram"" label=""Program"">
          <button id=""about"" label=""About"" size=""large"" getImage=""GetImage"" onAction=""OnAbout"" />
          <button id=""feedback"" label=""Feedback"" size=""large"" getImage=""GetImage"" onAction=""OnFeedback"" />
          <button id=""bugreport"" label=""Report a bug"" size=""large"" getImage=""GetImage"" onAction=""OnBugReport"" />
        </group>
      </tab>
    </tabs>
  </ribbon>
</customUI>";

        public string GetCustomUI(string ribbonID)
        {
            // The ribbonID is ignored, so the same tab is offered for every kind of window that
            // asks.
            return RibbonXml;
        }

        public Bitmap GetImage(IRibbonControl control)
        {
            switch (control.Id)
            {
                case "about":
                    return Resources.Ribbon_About;
                case "feedback":
                    return Resources.Ribbon_Feedback;
                // Any id other than about or feedback, which here means only bugreport, gets the
                // flag image.
                default:
                    return Resources.Ribbon_Flag;
            }
        }

        public void OnAbout(IRibbonControl control)
        {
            // Runs inside ExecSafe, so a failure to open the window is traced and offered as a bug
            // report. The About model gets an empty map of key sequences.
            AddIn.ExecSafe(() => new AboutWindow { Model = new AboutModel { SpecialKeySequences = new Dictionary<string, Action>() } }.Show());
        }

        public void OnFeedback(IRibbonControl control)
        {
            AddIn.ExecSafe(() => Feedbacks.Instance.ShowForm());
        }

        public void OnBugReport(IRibbonControl control)
        {
            // Opens the bug report form with no exception attached, unlike the form that ExecSafe
            // posts after a failure.
            AddIn.ExecSafe(() => BugReports.Instance.ShowForm());
        }
    }
}
