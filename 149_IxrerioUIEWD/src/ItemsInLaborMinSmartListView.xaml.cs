/*
 * Non-generic window base type fixed to ItemsInLaborMinViewModel and the standard view-model event
 * arguments.
 */
namespace Ixrerio.UI.EWD
{
  using Core.UI;
  using Ixrerio.MP.EWD.Presenter;
  using Ixrerio.MP.EWD.ViewModel;

  public class ItemsInLaborMinSmartListWrapper : WindowBaseVM<Core.Sys.MVVM.ViewModelBaseEventArgs, ItemsInLaborMinViewModel>
  {
  }
}
