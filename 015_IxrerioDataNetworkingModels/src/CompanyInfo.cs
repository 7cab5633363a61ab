/*
 * Response giving a company's name, account number and state, beside the base error fields.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class CompanyInfo:BaseResponse
    {
        public string CompanyName { get; set; }

        public string AccountNumber { get; set; }

        public string State { get; set; }
    }
}
