/*
 * Presents one project download entry in a list, holding its details object, a selection flag and
 * a status text. SetStatusFromDetails turns the details' final outcome into a localized status,
 * and IsRetrievingECSItem is only a view of that same status text.
 */
using Core.Sys.Windows;
using Ixrerio.Busi.Windows.ECS;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class ECSItem : PresenterBase
    {
        private bool _isSelected;
        private string _status = "";

        public ECSItem(ECSProjDetails ecsProjDetails, bool selected)
        {
            this.ECSProjDetails = ecsProjDetails;
            _isSelected = selected;

        }

        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                _isSelected = value;
                OnChange("IsSelected");
            }
        }

        public string Status
        {
            get { return this._status; }
            set
            {
                // Unchanged text returns early, so listeners are not notified again.
                if (value == _status) return;
                _status = value;
                // A null name is passed instead of "Status"; IsRetrievingECSItem is derived from
                // Status and raises no notification of its own.
                OnChange(null);
            }
        }

        /// <summary>
        /// True only while Status exactly equals the retrieving text. Setting true writes that
        /// text, setting false clears Status to empty, and setting the current value does nothing.
        /// </summary>
        public bool IsRetrievingECSItem
        {
            get { return Status.Equals(RS.IXRERIO_RETRIEVING); }
            set
            {
                if (value == IsRetrievingECSItem)
                    return;
                Status = value ? RS.IXRERIO_RETRIEVING : string.Empty;
            }
        }


        public ECSProjDetails ECSProjDetails { get; }

        public void SetStatusFromDetails()
        {
            // The checks run in order and the first match wins, so a completed download is
            // reported even if another outcome flag is also set.
            if (ECSProjDetails.FinalOutcome.IsDownloadComplete)
            {
                Status = StatusFromSuccessfulDownload(ECSProjDetails);
                return;
            }

            if (ECSProjDetails.FinalOutcome.IsQueuedForCheckout || ECSProjDetails.FinalOutcome.IsRetrievingFromXA)
            {
                Status = RS.DOWNLOADED_PREVIOUS;
                return;
            }

            if (ECSProjDetails.FinalOutcome == FinalOutcome.UserCancelledECS)
            {
                Status = RS.CANCELED;
                return;
            }

            // Every outcome not matched above is reported as a failed download that names the
            // original project.
            Status = RS.ADMDL_DOWNLOAD_FAILED(ECSProjDetails.OriginalProjectName);
        }

        private string StatusFromSuccessfulDownload(ECSProjDetails ecsProjDetails)
        {
            return ecsProjDetails.IsAdditionalECS ? RS.ADDITIONAL_ECS : RS.PROJECT_STATUS_DOWNLOADED;
        }
    }
}
