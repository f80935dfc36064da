/*
 * Sends bug reports through the shared send-and-cache workflow, using one shared instance per
 * process. It turns the form model into a BugReport carrying screenshot bytes, the wrapped
 * exception and general info, then delivers it through the web API client. Init retries any cached
 * reports in the background.
 */
using System;
using System.Drawing;
using Teldetix.Contracts;
using Teldetix.Controls;

namespace Teldetix.FeedbackAndBugReport
{
    public class BugReports : FeedbacksAndBugReportsCommon<BugReport>
    {
        public static readonly BugReports Instance;

        /// <summary>
        /// Created in the static constructor, so the cache file name and the form model exist
        /// before Init or ShowForm runs.
        /// </summary>
        static BugReports()
        {
            Instance = new BugReports();
        }

        private BugReports()
            : base("Bugreports", "bug report")
        {
            _model = new BugReportFormModel();
        }

        public static void Init()
        {
            AddIn.ExecAsync(Instance.TryToSendCachedToServer);
        }

        protected override BugReport GetItemFromModel()
        {
            var bugReportFormModel = (BugReportFormModel)_model;

            var screenshotData = (byte[])new ImageConverter().ConvertTo(BitmapSourceToBitmap(_model.Screenshot), typeof(byte[]));

            return new BugReport
            {
                Message = _model.Message,
                Email = _model.Email,
                SendMeCopy = _model.SendMeCopy,
                ScreenshotData = screenshotData,
                ExceptionWrapper = new SerializableExceptionWrapper(bugReportFormModel.Exception),
                GeneralInfo = AddIn.GeneralInfo
            };
        }

        public void ShowForm(Exception exception)
        {
            // Replaces the model so the form shows this exception; the inherited parameterless
            // ShowForm instead reuses whatever model was set last.
            _model = new BugReportFormModel(exception);
            ShowForm();
        }

        protected override SendFeedbackResponse Send(BugReport item)
        {
            return WebApiClient.Instance.SendBugReport(item);
        }

        protected override EmbeddedTaskPane CreateWindow()
        {
            return new BugReportsForm { Model = (BugReportFormModel)_model };
        }
    }
}
