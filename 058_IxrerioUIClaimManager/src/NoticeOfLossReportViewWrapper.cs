/*
 * A concrete base for the notice-of-loss report view. It fixes the presenter and model types and
 * uses the FloodFlag type argument.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class NoticeOfLossReportViewWrapper : ClaimManagerView<NoticeOfLossPresenter, NoticeOfLossModel, FloodFlag> {
        public NoticeOfLossReportViewWrapper() : base() { }

        
    }
}
