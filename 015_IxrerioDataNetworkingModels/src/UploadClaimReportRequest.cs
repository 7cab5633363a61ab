/*
 * Raw project bytes plus a culture code and a name for a claim report upload.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class UploadClaimReportRequest
    {
        public byte[] ProjectBytes { get; set; }
        public string ReportCultureCode { get; set; }
        public string ClaimReportName { get; set; }
    }
}
