/*
 * Hosts the components tab. It wires three child views to sub-presenters of an estimate-item
 * presenter. It hands that presenter delegates that show a warning or open modal dialogs owned by
 * this control. It also keeps the docking layout as bytes in an estimate UI document. Loading and
 * resetting the layout are posted to the dispatcher, while saving runs at once into the document.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using static Core.MP.Model.MessageBoxModel;
using Core.UI;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.Data.ProjDoc;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.EWD
{
  public partial class ComponentsTabView : ControlBase, ISaveLayout
  {
    public ComponentsTabView()
    {
      InitializeComponent();
    }

    public void Initialize(EstimateItemViewPresenter presenter)
    {
      _groupingControl2.Initialize(presenter.ComponentsGroupingControlPresenter);
      _componentsMacroView.Initialize(presenter.ComponentsMacroSLPresenter);
      _componentListView.Initialize(presenter.ComponentListPresenter);

      // The callbacks are assigned before presenter.Initialized() is called, so they are already
      // in place if the presenter raises any of them while it initializes.
      presenter.ShowWarning = ShowWarning;
      presenter.OnShowPlAskUser = ShowPLAskUser;
      presenter.OnMacroSave = ShowMacroSaveForm;
      presenter.OnMacroRetrieve = ShowMacroRetrieveSL;
      presenter.ShowLinDupView = ShowLinDupView;

      presenter.Initialized();
      DataContext = presenter;

      // A null UI document or a missing docking state leaves the dock in the arrangement declared
      // in XAML.
      LoadLayout(presenter.EstDataPriceList.ED.UI);
    }

    private static void ShowWarning(string message, MessageBoxDialogClosed callback)
    {
      MessageBoxNew.WarningNoParent(message);
    }

    private void ShowPLAskUser(PLAskUserPresenter presenter)
    {
      var askUserView = new PLAskUserView();
      askUserView.Initialize(presenter);
      // Each dialog is owned by this control and opened with ShowDialog, so the call blocks until
      // the user closes the dialog.
      askUserView.SetOwnerControl(this);
      askUserView.ShowDialog();
    }

    /// <summary>
    /// Show the SL Macro Save window.
    /// </summary>
    public void ShowMacroSaveForm(MacroSavePresenter presenter)
    {
      var view = new MacroSaveView();
      view.Initialize(presenter);
      view.SetOwnerControl(this);
      view.ShowDialog();
    }

    /// <summary>
    /// Show the SL macro retrieve window
    /// </summary>
    public void ShowMacroRetrieveSL(MacroSLDialogPresenter presenter)
    {
      var view = new MacroSLDialogView();
      view.Initialize(presenter);
      view.SetOwnerControl(this);
      view.ShowDialog();
    }

    /// <summary>
    /// Show the Line Dup view.
    /// </summary>
    public void ShowLinDupView(LinDupPresenter presenter)
    {
      var view = new LinDupView();
      view.Initialize(presenter);
      view.SetOwnerControl(this);
      view.ShowDialog();
    }

    public void Cleanup()
    {
    }

    public void LoadLayout(EstimateUIDoc uiDoc)
    {
      var layoutBytes = uiDoc?.ComponentsDockingState;
      // BeginInvoke queues the load on the dispatcher instead of running it inside the current
      // call, so the layout is applied after the calling code returns.
      if (layoutBytes != null)
        Dispatcher.BeginInvoke(new Action(() => _dock.SafeLoadLayout(layoutBytes)));
    }

    public void SaveLayout(EstimateUIDoc uiDoc)
    {
      // A null document skips saving entirely; otherwise the current dock layout replaces whatever
      // bytes the document held.
      if (uiDoc != null)
        using (var layout = new MemoryStream())
        {
          _dock.SaveLayout(layout);
          uiDoc.ComponentsDockingState = layout.ToArray();
        }
    }

    public void ResetLayout(EstimateUIDoc uiDoc)
    {
      if (uiDoc != null)
        Dispatcher.BeginInvoke(
          new Action(
            () =>
              {
                // A newly constructed tab has only the docking arrangement declared in XAML, so
                // saving its dock yields the default layout bytes.
                var defaultRadDockingView = new ComponentsTabView();

                using (var layout = new MemoryStream())
                {
                  defaultRadDockingView._dock.SaveLayout(layout);
                  uiDoc.ComponentsDockingState = layout.ToArray();
                }

                // The default bytes are stored in the document first and then loaded into this
                // view's dock, so the saved state and the visible layout match.
                _dock.SafeLoadLayout(uiDoc.ComponentsDockingState);
              }));
    }
  }
}
