/*
 * Fields that feedback and bug reports both send: the message, a reply address and copy request,
 * an optional screenshot and file as raw bytes with the file's name, and the sender's product
 * info.
 */
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class FeedbackAndBugReportCommon
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public bool SendMeCopy { get; set; }

        [DataMember]
        public byte[] ScreenshotData { get; set; }

        [DataMember]
        public string AttachedFileName { get; set; }

        [DataMember]
        public byte[] AttachedFileData { get; set; }

        [DataMember]
        public GeneralInfo GeneralInfo { get; set; }
    }
}
