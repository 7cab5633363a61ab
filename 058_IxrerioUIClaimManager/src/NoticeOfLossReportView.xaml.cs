/*
 * Code-behind for the notice-of-loss report view: it loads its generated markup through
 * InitializeComponent and implements IViewControl for NoticeOfLossPresenter and NoticeOfLossModel.
 */
using Core.Sys;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.UI.ClaimManager
{
    public partial class NoticeOfLossReportView : NoticeOfLossReportViewWrapper, IViewControl<NoticeOfLossPresenter, NoticeOfLossModel>
    {
        public NoticeOfLossReportView()
        {
            InitializeComponent();
        }
    }
}
