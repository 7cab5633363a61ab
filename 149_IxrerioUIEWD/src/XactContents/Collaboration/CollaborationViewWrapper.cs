using Core.UI;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
    /// <summary>
    /// Non-generic base window for CollaborationView.
    /// </summary>
    public class CollaborationViewWrapper : WindowBase<CollaborationViewModel, ICollaborationModel>
    {
    } // End of class CollaborationViewWrapper
} // End of namespace Ixrerio.UI.EWD.XactContents.Collaboration
