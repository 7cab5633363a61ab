/*
 * Code-behind for a WPF view driven by an EstimateAttributesPresenter. Initialize makes the
 * presenter the data context, subscribes to four presenter events, initializes _catPercentGridView
 * with the presenter's CatGridPresenter, and then calls presenter.Initialized(). Two of the events
 * carry a presenter and open a modal dialog for it. OnDetatchEvents removes the same four
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Core.UI;
using Core.Sys;
using Core.Data;

using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.MP.WorkOrder.Model;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Global;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.WorkOrder
{
  public partial class EstimateAttributesView : ControlBase, IViewControl<EstimateAttributesPresenter, EstimateAttributesModel>
  {
    #region Private Members

    // Local reference to presenter
    private EstimateAttributesPresenter _presenter = null;

    #endregion  // Private Members

    #region Construction

    public EstimateAttributesView()
    {
      InitializeComponent();
    }

    #endregion // Construction

    #region Public Functions

    public void Initialize(EstimateAttributesPresenter presenter)
    {
      // Set presenter
      this.DataContext = presenter;

      // The presenter is kept in a field so OnDetatchEvents can unsubscribe from the same
      // instance; each handler added here must have a matching removal there.
      _presenter = presenter;
      _presenter.ShowGroupingForm += OnShowGroupingForm;
      _presenter.ShowDefaultCatForm += OnShowDefaultCatForm;
      _presenter.YesNoQuestion += AskYesNoQuestion;
      _presenter.Warning += SendWarning;

      _catPercentGridView.Initialize(presenter.CatGridPresenter);

      // Called last, after handlers are attached and the grid is initialized, so any event the
      // presenter raises from here already reaches this view.
      presenter.Initialized();
    }

    #endregion // Public Functions

    #region IDetachView Void

    protected override void OnDetatchEvents()
    {
      // A detach before Initialize leaves _presenter null, and there is nothing to unsubscribe.
      if (_presenter != null)
      {
        _presenter.ShowGroupingForm -= OnShowGroupingForm;
        _presenter.ShowDefaultCatForm -= OnShowDefaultCatForm;
        _presenter.YesNoQuestion -= AskYesNoQuestion;
        _presenter.Warning -= SendWarning;
      }

      base.OnDetatchEvents();
    }

    #endregion // IDetachView Void

    #region Private Functions

    private void OnShowGroupingForm(GroupingTreePresenter presenter)
    {
      GroupingTreeView form = new GroupingTreeView();
      form.Initialize(presenter);
      // ShowDialog blocks until the dialog closes.
      form.ShowDialog();
    }

    private void OnShowDefaultCatForm(DefaultCatPercentPresenter presenter)
    {
      DefaultCatPercentView form = new DefaultCatPercentView();
      form.Initialize(presenter);
      // The owner is the WPF window that hosts this control; Window.GetWindow returns null when
      // the control is not inside a window.
      form.Owner = Window.GetWindow(this);
      form.ShowDialog();
    }

    #endregion // Private Functions
  }
}
