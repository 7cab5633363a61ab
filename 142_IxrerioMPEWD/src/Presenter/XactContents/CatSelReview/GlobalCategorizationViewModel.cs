/*
 * Hosts a category and selector picker in a dialog and, on OK, passes the chosen pair to a check
 * supplied by the caller. The constructor builds a new change model with a new return object and
 * shows the picker with life expectancy hidden. If the check reports both values invalid, or only
 * the selector, the matching picker command runs and the window stays open; any other result runs
 * CloseWindow.
 */
using System;
using Core.Sys;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
  public class GlobalCategorizationViewModel
  {
    public Action CloseWindow { get; set; }
    public RelayCommand OkCommand { get; private set; }
    public CatSelChangePresenter CatSelChangePresenter { get; private set; }

    private readonly Func<string, string, InvalidCatSel> _userClosedCatSel;

    public GlobalCategorizationViewModel(EDPL edpl, [NotNull] Func<string, string, InvalidCatSel> userSelectedCatSel)
    {
      var globalEstChangesReturn = new GlobalEstChangesReturn();
      var catSelChangeModel = new CatSelChangeModel(edpl, globalEstChangesReturn);

      CatSelChangePresenter = new CatSelChangePresenter(catSelChangeModel)
      {
        IsVisible = true,
        ShouldShowLifeExpectancy = false
      };

      _userClosedCatSel = userSelectedCatSel;
      OkCommand = new RelayCommand(DoOkay);
    }

    private void DoOkay()
    {
      // With no check supplied, OK does nothing at all, and the window does not close either.
      if (_userClosedCatSel == null) return;

      InvalidCatSel newCatSel = _userClosedCatSel(CatSelChangePresenter.SelectedCategory, CatSelChangePresenter.SelectedSelector);

      if (newCatSel == InvalidCatSel.CAT_AND_SEL)
      {
        CatSelChangePresenter.CatSLClickedCommand.Execute(null);
        return;
      }

      if (newCatSel == InvalidCatSel.SEL)
      {
        CatSelChangePresenter.SelSLClickedCommand.Execute(null);
        return;
      }

      SysAction.RunAction(CloseWindow);
    }
  }
}
