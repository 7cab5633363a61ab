/*
 * Serializable request payload of plain strings identifying a claim, policy, profile and project,
 * plus two transaction ids and a project GUID. This class performs no checks on any field.
 */
using System.Runtime.Serialization;

namespace Core.Data
{
    [DataContract]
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

        [DataMember]
        public string ProjectGUID { get; set; }
    }
}
