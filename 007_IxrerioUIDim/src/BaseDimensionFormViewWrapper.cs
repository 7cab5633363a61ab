/*
 * Fixes the window base to the dimension-form presenter and model types.
 */
namespace Ixrerio.UI.Dim {
  public class BaseDimensionFormViewWrapper : Core.UI.WindowBase<Ixrerio.MP.Proj.Presenter.Dim.BaseDimensionFormPresenter, Ixrerio.MP.Proj.Model.Dim.BaseDimensionFormModel> {}
}
