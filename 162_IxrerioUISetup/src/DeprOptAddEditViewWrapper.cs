/*
 * Gives WindowBase a concrete, non-generic class bound to the add/edit depreciation presenter and
 * model.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;

namespace Ixrerio.UI.Setup
{
  public class DeprOptAddEditViewWrapper : WindowBase<DeprOptAddEditPresenter, DeprOptAddEditModel>
  {
  }
}
