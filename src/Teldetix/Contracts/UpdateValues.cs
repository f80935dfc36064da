using System;
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class UpdateValues
    {
        [DataMember]
        public bool HasNewVersion { get; set; }

        [DataMember]
        public Version NewVersion { get; set; }

        [DataMember]
        public string WarningMessage { get; set; }

        /// <summary>
        /// Where the installer of the new version is downloaded from.
        /// </summary>
        [DataMember]
        public string UpdateUrl { get; set; }
    }
}
