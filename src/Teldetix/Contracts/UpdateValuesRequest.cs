/*
 * Asks for update values, carrying only the sender's product and version.
 */
using System.Runtime.Serialization;

namespace Teldetix.Contracts
{
    [DataContract]
    public class UpdateValuesRequest
    {
        [DataMember]
        public GeneralInfo GeneralInfo { get; set; }
    }
}
