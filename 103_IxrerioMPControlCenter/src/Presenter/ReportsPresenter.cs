/*
 * Builds a print-form presenter for the given model, wiring its window-close event to the caller's
 * action, or returns a failed result when either argument is null.
 */
using System;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  public static class ReportsPresenter
  {
    public static Result<PrintFormPresenter> BuildPrintFormPresenter(PrintFormModel model,
      Action closeXSSCache)
    {
      if (model == null ||
          closeXSSCache == null)
      {
        return Result<PrintFormPresenter>.Fail("cannot build a presenter with null arguments");
      }

      var presenter = new PrintFormPresenter(model, 0, "");
      // Each EventCloseWindow raise then runs the supplied action.
      presenter.EventCloseWindow += closeXSSCache.Invoke;
      
      return presenter.ToResult();
    }
  }
}
