/*
 * Carries seven string values as a data contract, so each property marked DataMember is included
 * when the object goes through a data contract serializer; the class sets no defaults and checks
 * nothing.
 */
using System.Runtime.Serialization;

namespace Core.Data
{
    [DataContractAttribute]
    public class RequestDataContract
    {
        [DataMember]
        public string ClaimNumber { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string PolicyNumber { get; set; }

        [DataMember]
        public string Profile { get; set; }

        [DataMember]
        public string ProjCode { get; set; }

        [DataMember]
        public string TransactionID { get; set; }

        [DataMember]
        public string TransactionID2 { get; set; }
    }
}
