using Core.UI;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
    /// <summary>
    /// Non-generic base window for CollaborationImportView.
    /// </summary>
    public class CollaborationImportViewWrapper : WindowBase<CollaborationImportViewModel, ICollaborationImportModel>
    {
        #region Constructors...

        /// <summary>
        /// Default constructor
        /// </summary>
        public CollaborationImportViewWrapper()
            : base()
        {
        }

        #endregion
    } // End of class CollaborationImportViewWrapper
} // End of namespace Ixrerio.UI.EWD.XactContents.Collaboration
