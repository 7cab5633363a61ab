/*
 * Shows coverage limits in a smart list driven by a CoverageLimitsPresenter. Initialize binds the
 * presenter, hands its smart-list presenter to the grid and subscribes to three presenter events.
 * Two of them open owned modal dialogs, one for editing a coverage limit and one for the limits
 * form. The third lets the presenter pull the grid's selected rows through the view.
 * CleanUpControl removes the same three handlers, so it relies on Initialize having set
 * _presenter.
 */
#pragma warning disable 67

namespace Ixrerio.UI.EWD
{
  using System.Windows.Controls;
  using Core.UI;
  using MP.CovLoss.Model;
  using MP.CovLoss.Presenter;
  using Ixrerio.MP.EWD.Presenter;
  using System.Collections.Generic;
  using System.Windows;
  using Core.Data;
  using Core.Sys;
  using Core.UI.Extended;
  using Core.UI.XactNet;
  using Core.MP.XactNet.Presenter;
  using Ixrerio.MP.EWD.Model;
  using UI.CovLoss;
  using Ixrerio.MP.Proj.Presenter;

  /// <summary>
  /// Interaction logic for CoverageLimitsControlView.xaml
  /// </summary>
  public partial class CoverageLimitsControlView : ControlBase, IViewControl<CoverageLimitsPresenter, CoverageLimitsModel>, IInspectionView
  {
			 private CoverageLimitsPresenter _presenter;

			 public CoverageLimitsControlView()
			 {
			     InitializeComponent();
			 }

			 public void Initialize(CoverageLimitsPresenter presenter)
			 {
             DataContext = _presenter = presenter;
					 
					 // The grid is initialized with the presenter's smart-list presenter before
					 // the events are wired.
					 _smartList.Initialize(_presenter.SLPresenter);
					 _presenter.ShowEditCoverage += ShowEditCoverage;
					 _presenter.ShowLimitsForm += ShowLimitsForm;
					 // An event with a return value: when the presenter raises it, it gets the
					 // rows returned by this handler.
					 _presenter.GetSelectedRows += GetSelectedRows;

			 }
			 private void ShowEditCoverage(EditCovLimitPresenter editCovPres)
			 {
						var edit = new EditCovLimit();
						edit.Initialize(editCovPres);
						edit.SetOwner(this);
						edit.ShowDialog();
			 }
			 private void ShowLimitsForm(LimitsFormPresenter limitsFormPres)
       {
				 var limitsEdit = new Ixrerio.UI.CovLoss.LimitsForm();
				 limitsEdit.Initialize(limitsFormPres);
				 limitsEdit.SetOwner(this);
				 limitsEdit.ShowDialog(); 
			 }
			 
			 public List<SmartListRow> GetSelectedRows()
			 {
				 return _smartList.GetSelectedRows();
			 }

			 /// <summary>
			 /// Ignores arg and moves focus to the grid, returning the grid's own success flag.
			 /// </summary>
			 public bool SetFocus(object arg)
			 {
				 return _smartList.SetFocusToGrid();
			 }

			 public override void CleanUpControl()
			 {
				 _presenter.ShowEditCoverage -= ShowEditCoverage;
				 _presenter.ShowLimitsForm -= ShowLimitsForm;
				 _presenter.GetSelectedRows -= GetSelectedRows;
				 base.CleanUpControl();
			 }
  }
}
