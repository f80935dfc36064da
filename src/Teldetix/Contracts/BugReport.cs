/*
 * A bug report: the fields shared with feedback, plus the wrapped exception being reported.
 */
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class BugReport : FeedbackAndBugReportCommon
    {
        [DataMember]
        public SerializableExceptionWrapper ExceptionWrapper { get; set; }
    }
}
