using System;
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    /// <summary>
    /// Which product and version sends a request.
    /// </summary>
    [DataContract]
    public class GeneralInfo
    {
        [DataMember]
        public Guid Guid { get; set; }

        [DataMember]
        public string ProgramName { get; set; }

        [DataMember]
        public Version Version { get; set; }
    }
}
