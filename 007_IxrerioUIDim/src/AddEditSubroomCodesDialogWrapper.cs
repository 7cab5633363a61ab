/*
 * Fixes the dialog base to its finish-event arguments and view model types.
 */
namespace Ixrerio.UI.Dim {
  public class AddEditSubroomCodesDialogWrapper : Core.UI.WindowBaseVM<Ixrerio.MP.Proj.ViewModel.AddEditSubroomCodeFinishEventArgs, Ixrerio.MP.Proj.ViewModel.AddEditSubroomCodesViewModel> {}
}
