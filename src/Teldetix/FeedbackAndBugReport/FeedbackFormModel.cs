/*
 * Holds the feedback form's state: three rating flags on top of the shared form fields, each
 * raising a change notification when set. The model lets any combination be true, and Feedbacks
 * turns them into a single rating.
 */
namespace Teldetix.FeedbackAndBugReport
{
    internal class FeedbackFormModel : FeedbacksAndBugReportsModelCommon
    {
        private bool _happySmileIsChecked;
        private bool _sadSmileIsChecked;
        private bool _confusedSmileIsChecked;

        public FeedbackFormModel()
        {
            // FormName becomes the pane title through the form's DataContextChanged handler.
            FormName = "Feedback";
        }

        public bool HappySmileIsChecked
        {
            get { return _happySmileIsChecked; }
            set { _happySmileIsChecked = value; NotifyPropertyChanged(nameof(HappySmileIsChecked)); }
        }
        public bool SadSmileIsChecked
        {
            get { return _sadSmileIsChecked; }
            set { _sadSmileIsChecked = value; NotifyPropertyChanged(nameof(SadSmileIsChecked)); }
        }
        public bool ConfusedSmileIsChecked
        {
            get { return _confusedSmileIsChecked; }
            set { _confusedSmileIsChecked = value; NotifyPropertyChanged(nameof(ConfusedSmileIsChecked)); }
        }
    }
}
