/*
 * Dialog presenter whose only work is building an ActivityCalendarViewModel from the model's
 * Xm8State and IsGaltavex flag; Initialized does nothing.
 */
using System.Windows;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.MP.Proj.Model.UI;

namespace Ixrerio.MP.Proj.Presenter.UI {
  public class ActivityCalendarDialogPresenter : PresenterDialog<ActivityCalendarDialogModel> {

    #region Properties (3)
    [NotNull]
    public ActivityCalendarViewModel CalendarViewModel { get; private set; }

    #endregion

    #region Constructor (1)

    public ActivityCalendarDialogPresenter ([NotNull]ActivityCalendarDialogModel model)
      : base(model) {

      // Created once here behind a private setter, so the view binds to a single calendar view
      // model for the dialog's lifetime.
      CalendarViewModel = new ActivityCalendarViewModel(_model.Xm8State, model.IsGaltavex);
    }
    #endregion

    #region Public Members (1)
    public override void Initialized () {
    }
    #endregion
  }
}
