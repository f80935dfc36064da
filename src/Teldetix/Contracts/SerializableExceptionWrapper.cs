using System;
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    /// <summary>
    /// What is sent of an exception: its type, message, stack trace and inner exception. A null
    /// exception gives an empty wrapper.
    /// </summary>
    [DataContract]
    public class SerializableExceptionWrapper
    {
        public SerializableExceptionWrapper(Exception exception)
        {
            if (exception == null)
                return;
            TypeName = exception.GetType().FullName;
            Message = exception.Message;
            StackTrace = exception.StackTrace;
            if (exception.InnerException != null)
                InnerException = new SerializableExceptionWrapper(exception.InnerException);
        }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string StackTrace { get; set; }

        [DataMember]
        public SerializableExceptionWrapper InnerException { get; set; }
    }
}
