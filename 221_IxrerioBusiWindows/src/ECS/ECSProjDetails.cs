/*
 * Holds per-project state for an ECS download: the claim number, the project name before and after
 * conversion, the final outcome and the download status.
 */
namespace Ixrerio.Busi.Windows.ECS
{
    public class ECSProjDetails
    {
        public string ClaimNumber { get; set; }

        public string OriginalProjectName { get; set; } = "";
        public string FinalProjectName { get; set; } = "";

        public FinalOutcome FinalOutcome { get; set; } = new FinalOutcome();

        public bool IsAdditionalECS { get; set; }


        private DownloadStatus _downloadStatus = DownloadStatus.DownloadPending;

        public DownloadStatus DownloadStatus
        {
            get { return _downloadStatus; }
            set
            {
                _downloadStatus = value;
                // Any status that is not a ResponseReceived instance, including the initial
                // DownloadPending, overwrites FinalOutcome with DownloadFailed; ResponseReceived
                // leaves the outcome as it was.
                if (!(_downloadStatus is ResponseReceived))
                    FinalOutcome = FinalOutcome.DownloadFailed;
            }
        }
    }
}
