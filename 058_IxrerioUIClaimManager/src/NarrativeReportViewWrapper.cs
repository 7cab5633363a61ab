/*
 * A concrete base for the narrative report view. It fixes the presenter and model types and uses
 * the AdminFlag type argument.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.UI.ClaimManager
{
    public class NarrativeReportViewWrapper : ClaimManagerView<NarrativeReportPresenter, NarrativeReportModel, AdminFlag> {
        public NarrativeReportViewWrapper() : base() { }

    }
}
