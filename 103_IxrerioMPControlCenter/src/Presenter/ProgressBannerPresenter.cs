/*
 * Backs a banner that reports data migration progress: it holds the message text and banner type
 * and raises change notifications only when a value really changes. Progress totals are summed
 * into a done-of-total message, and completion switches the banner to the success type. Show,
 * dismiss and hover-end requests go to callbacks set by the view and are always queued on the UI
 * dispatcher, while collapse changes are relayed through the CollapsedStateChanged event.
 */
using System.Windows;
using Ixrerio.Data.Res;
using Ixrerio.MP.ControlCenter.Data;
using Core.Sys;
using Core.Sys.Windows;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    public class ProgressBannerPresenter : NotifyingData
    {
        private string _message;
        public delegate void CollapsedStateChangedDelegate(object sender, bool isCollapsed);
        public event CollapsedStateChangedDelegate CollapsedStateChanged;
        private BannerType _bannerType;

        public System.Action OnDismissBanner { get; set; }
        public System.Action OnHoverEnd { get; set; }
        public System.Action OnShowBanner { get; set; }

        public string Message
        {
            get => _message;
            set
            {
                if (_message == value) { return; }

                _message = value;
                OnChange(nameof(Message));
            }
        }

        public BannerType BannerType
        {
            get => _bannerType;
            set
            {
                if (_bannerType == value) { return; }

                _bannerType = value;
                OnChange(nameof(BannerType));
            }
        }

        public ProgressBannerPresenter()
        {
            // Starts as a notification with the bare migration title until the first totals
            // arrive.
            BannerType = BannerType.Notification;
            Message = RS.JALTEREL_DATA_MIGRATION;
        }

        public void DismissBanner()
        {
            // BeginInvoke returns at once, so the callback runs later on the UI thread even when
            // this is called from a worker thread.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                SysAction.RunAction(OnDismissBanner);
            }));
        }

        public void HeaderShadowEntered()
        {
            // Hovering over the header shadow shows the banner just as ShowBanner does.
            ShowBanner();
        }

        public void HeaderShadowExited()
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                SysAction.RunAction(OnHoverEnd);
            }));
        }

        public void OnCollapsedStateChanged(object sender, bool isCollapsed)
        {
            CollapsedStateChanged?.Invoke(sender, isCollapsed);
        }

        public void MigrationHasFinished()
        {
            Message = $"{RS.JALTEREL_DATA_MIGRATION} {RS.COMPLETE}";
            BannerType = BannerType.Success;
        }

        private void SetMessage(int done, int total)
        {
            Message = $"{RS.JALTEREL_DATA_MIGRATION} {RS._0_OF_1_PROJECTS(done, total)}";
        }

        public void ShowBanner()
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                SysAction.RunAction(OnShowBanner);
            }));
        }

        /// <summary>
        /// Sums the three phases; for example 3 of 5 migrated, 1 of 2 archived and 0 of 1 uploaded
        /// gives 4 of 8. The type is set back to Notification, so an update after
        /// MigrationHasFinished turns the success banner back.
        /// </summary>
        public void TotalsHaveUpdated(MigrationTotals newTotals)
        {
            BannerType = BannerType.Notification;
            var done = newTotals.MigratingDone + newTotals.ArchivingDone + newTotals.UploadingDone;
            var total = newTotals.MigratingTotal + newTotals.ArchivingTotal + newTotals.UploadingTotal;
            SetMessage(done, total);
        }
    }
}
