/*
 * Event payload carrying the feedback text a user submits.
 */
namespace Events
{
    public class OnFeedbackSubmitParam : EventParamType
    {
        public string FeedbackStr;

        public OnFeedbackSubmitParam(string feedbackStr)
        {
            FeedbackStr = feedbackStr;
        }
    }
}
