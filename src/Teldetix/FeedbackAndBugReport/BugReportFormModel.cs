/*
 * Holds the bug report form's state: the captured exception and its editable text, added to the
 * shared form fields, with a change notification when the text is set.
 */
using System;

namespace Teldetix.FeedbackAndBugReport
{
    internal class BugReportFormModel : FeedbacksAndBugReportsModelCommon
    {
        private string _technicalInfo;

        public BugReportFormModel()
        {
            FormName = "Bug Report";
        }

        public BugReportFormModel(Exception exception)
        {
            FormName = "Bug Report";
            Exception = exception;
            // The exception must be non-null, because its ToString is called here; the full text,
            // stack trace included, prefills the technical info.
            TechnicalInfo = Exception.ToString();
        }

        public Exception Exception { get; set; }

        public string TechnicalInfo
        {
            get { return _technicalInfo; }
            set { _technicalInfo = value; NotifyPropertyChanged(nameof(TechnicalInfo)); }
        }
    }
}
