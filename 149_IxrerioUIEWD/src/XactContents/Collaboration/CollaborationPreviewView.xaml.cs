/*
 * Declares the typed window base for the collaboration preview view model.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Core.Sys;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
  public class CollaborationPreviewViewWrapper : Core.UI.WindowBase<CollaborationPreviewViewModel, IModel>
  {
  }
}
