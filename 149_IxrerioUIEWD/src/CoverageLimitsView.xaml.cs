/*
 * Drives a coverage-limits window. It initializes a smart list from the presenter and subscribes
 * to three presenter events, which let the presenter open the edit-coverage and limits dialogs
 * owned by this window and pull the list's selected rows. OnClosedCleanUp removes the same three
 * handlers, so a closed window no longer answers the presenter.
 */
using System.Collections.Generic;
using Core.Data;
using Core.UI;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.EWD
{
  public class CoverageLimitsWrapper : WindowBase<CoverageLimitsPresenter, CoverageLimitsModel>
  {
  }

  public partial class CoverageLimitsView : CoverageLimitsWrapper
  {
    public CoverageLimitsView()
    {
      InitializeComponent();
    }

    protected override void OnInitialize(
      CoverageLimitsPresenter presenter)
    {
      base.OnInitialize(presenter);

      _smartList.Initialize(presenter.SLPresenter);
      _presenter.ShowEditCoverage += ShowEditCoverage;
      _presenter.ShowLimitsForm += ShowLimitsForm;

      // The presenter asks for the selection on demand, and the answer comes straight from the
      // smart list.
      _presenter.GetSelectedRows += GetSelectedRows;
    }

    private void ShowEditCoverage(EditCovLimitPresenter editCovPres)
    {
      var editCoverage = new EditCovLimit();
      editCoverage.SetOwner(this);
      editCoverage.ShowDialog(editCovPres);
    }

    private void ShowLimitsForm(LimitsFormPresenter limitsFormPres)
    {
      var limitsForm = new Ixrerio.UI.CovLoss.LimitsForm();
      limitsForm.SetOwner(this);
      limitsForm.ShowDialog(limitsFormPres);
    }

    public List<SmartListRow> GetSelectedRows()
    {
      return _smartList.GetSelectedRows();
    }

    /// <summary>
    /// Each handler added in OnInitialize is removed here before the base cleanup runs.
    /// </summary>
    protected override void OnClosedCleanUp()
    {
      _presenter.ShowEditCoverage -= ShowEditCoverage;
      _presenter.ShowLimitsForm -= ShowLimitsForm;
      _presenter.GetSelectedRows -= GetSelectedRows;
      base.OnClosedCleanUp();
    }
  }
}
