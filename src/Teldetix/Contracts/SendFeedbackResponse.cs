/*
 * Reply to a sent feedback or bug report, holding only a message text.
 */
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class SendFeedbackResponse
    {
        [DataMember]
        public string Message { get; set; }
    }
}
