/*
 * Category smart-list dialog presenter that turns the model's close request into a dialog result,
 * closes the window, and removes the view button once initialized.
 */
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.GlobalChanges.Model;
using Core.Sys;
using Ixrerio.MP.Proj.Model.CategorySL;
using Core.MP.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class CatSLPresenter : PLCatPresenter
  {
    public CatSLPresenter(CatSLModel model)
      : base(model)
    {
      // Only Result.OK counts as accepted; the full result is also kept on the model.
      _model.CloseForm += (CategorySLModel.CloseFormDelegate)((Result res) =>
      {
        model.DialogResult = res;
        base.DialogResult = res == Result.OK;
        this.CloseWindow();
      });
    }

    public override void Initialized()
    {
      ((CatSLModel)(object)base._model).Initialized();
      base._model.RemoveButtons(new[] { base._model.ViewButton });
    }
  }
}
