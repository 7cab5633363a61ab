/*
 * Connects the general-preferences view to a GeneralPreferencesPresenter passed to Init. It relays
 * the presenter's restart and availability-dialog events through this view's own delegates and
 * hands the signature-capture sub-view its presenter. Clicks that land directly on the grid are
 * counted to fire the presenter's easter-egg hook. CleanUpControl detaches from the presenter and
 * clears both delegates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Data.Menu;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Presenter.Preferences;
using Ixrerio.MP.Proj.Data.PayloadData;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter.MenuViews.Preferences
{
  /// <summary>
  /// Interaction logic for GeneralPreferencesView.xaml
  /// </summary>
  public partial class GeneralPreferencesView
  {
    private int _easterEggClicks;
    private GeneralPreferencesPresenter _presenter;

    public GeneralPreferencesView()
    {
      this.InitializeComponent();
    }
    public Action ShowAvailDialog;

    public override void Init(object dataContext,string parentPath, int id)
    {
      base.Init(dataContext,parentPath,id);
      GeneralPreferencesPresenter pres = dataContext as GeneralPreferencesPresenter;
      if (pres!=null)
      {
        _presenter = pres;
        // Adds the delegate's value as it is right now, so handlers attached to RestartJalterel
        // after Init never receive the presenter's event.
        _presenter.RestartJalterelEvent += RestartJalterel;
        // The same applies here: ShowAvailDialog must be assigned before Init, or the presenter
        // gets no handler.
        _presenter.ShowAvailDialog += ShowAvailDialog;
        _signatureCaptureView.Initialize(_presenter.SignaturePresenter);
      }
    }

    public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
    {
      return false;
    }

    public override bool ProcessKey(KeyPressedData data)
    {
      return false;
    }

    public event ControlCenterMenu.RestartJalterelDelegate RestartJalterel;

    private void GridClicked(object sender, MouseButtonEventArgs e)
    {
      // A click whose source is a child element resets the count, so only clicks on the grid's own
      // background build the streak.
      if(!e.Source.Equals(sender))
      {
        _easterEggClicks = 0;
        return;
      }

      _easterEggClicks++;
      // This fires on the fifth click in a row: the count goes 1, 2, 3, 4, 5, and since 5 > 4 it
      // resets to 0 and notifies the presenter.
      if(_easterEggClicks > 4)
      {
        _easterEggClicks = 0;
        _presenter?.EasterEggTriggered();
      }
    }

    public override void CleanUpControl()
    {
      if (_presenter != null)
      {
        _presenter.RestartJalterelEvent -= RestartJalterel;
        _presenter.ShowAvailDialog -= ShowAvailDialog;
      }

      RestartJalterel = null; 
      ShowAvailDialog = null;

      base.CleanUpControl();
    }
  }
}
