/*
 * Sends user feedback through the shared send-and-cache workflow, using one shared instance. Each
 * ShowForm starts from a fresh model. Once the pane closes with OK, the model becomes a Feedback
 * with a rating, screenshot bytes and general info, which the web API client then delivers.
 */
using System.Drawing;
using Teldetix.Contracts;
using Teldetix.Controls;

namespace Teldetix.FeedbackAndBugReport
{
    public class Feedbacks : FeedbacksAndBugReportsCommon<Feedback>
    {
        public static readonly Feedbacks Instance;

        static Feedbacks()
        {
            Instance = new Feedbacks();
        }

        private Feedbacks()
            : base("Feedback", "feedback")
        {
            _model = new FeedbackFormModel();
        }

        public static void Init()
        {
            AddIn.ExecAsync(Instance.TryToSendCachedToServer);
        }

        protected override Feedback GetItemFromModel()
        {
            var rating = Feedback.RatingEnum.NotSpecified;
            var feedbackFormModel = (FeedbackFormModel)_model;
            // The first checked flag wins, in the order happy, sad, confused. For example, happy
            // and sad both checked gives Good, and none checked stays NotSpecified.
            if (feedbackFormModel.HappySmileIsChecked)
                rating = Feedback.RatingEnum.Good;
            else if (feedbackFormModel.SadSmileIsChecked)
                rating = Feedback.RatingEnum.Bad;
            else if (feedbackFormModel.ConfusedSmileIsChecked)
                rating = Feedback.RatingEnum.Medium;

            var screenshotData = (byte[])new ImageConverter().ConvertTo(BitmapSourceToBitmap(_model.Screenshot), typeof(byte[]));
            return new Feedback
            {
                Message = _model.Message,
                Email = _model.Email,
                SendMeCopy = _model.SendMeCopy,
                ScreenshotData = screenshotData,
                Rating = rating,
                GeneralInfo = AddIn.GeneralInfo
            };
        }

        protected override SendFeedbackResponse Send(Feedback item)
        {
            return WebApiClient.Instance.SendFeedback(item);
        }

        public override void ShowForm()
        {
            // A new model for each display, so text, rating and attachment from an earlier form do
            // not carry over.
            _model = new FeedbackFormModel();
            base.ShowForm();
        }

        protected override EmbeddedTaskPane CreateWindow()
        {
            return new FeedbacksForm { Model = (FeedbackFormModel)_model };
        }
    }
}
