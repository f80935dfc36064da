/*
 * User feedback: the shared fields plus a rating, which defaults to NotSpecified, the enum's first
 * value.
 */
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class Feedback : FeedbackAndBugReportCommon
    {
        public enum RatingEnum
        {
            NotSpecified,
            Good,
            Medium,
            Bad
        }

        [DataMember]
        public RatingEnum Rating { get; set; }
    }
}
