/*
 * A response that adds a project's address, loss type, job type, claim number and grand total to
 * BaseResponse.
 */
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.NetworkingModels
{
    public class ProjectMetadataResponse : BaseResponse
    {
        public AddressDoc Address { get; set; }
        public string TypeOfLoss { get; set; }
        public string JobType { get; set; }
        public string ClaimNumber { get; set; }
        public decimal GrandTotal { get; set; }
    }
}
