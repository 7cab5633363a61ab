/*
 * Shows the default depreciation settings plus one expandable tree row per state, and each row
 * holds its own DepreciationControlView over that state's model from the presenter. The presenter
 * drives the view through two events: AddStateInView inserts a row in name order, and
 * ShowAddDialog opens a modal DeprOptAddEditView. Add and Delete clicks go back to the presenter,
 * and Delete acts on the selected row only after a yes/no confirmation. Expanding a row collapses
 * the others. Focusing, expanding or collapsing a row makes it the selection that Delete uses.
 */
using System;
using System.Linq;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.UI.Global;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Setup
{
  /// <summary>
  /// Interaction logic for DepreciationOptionListView.xaml
  /// </summary>
  public partial class DepreciationOptionListView : IPreferencePageView<DepreciationOptionListPresenter, DepreciationOptionListModel>, IViewControl<DepreciationOptionListPresenter, DepreciationOptionListModel>
  {
    private DepreciationOptionListPresenter _presenter;

    private const double STATE_LEFT_MARGIN = 15;
    private object SelectedRow { get { return _depOptionsGrid.SelectedItem; } set { _depOptionsGrid.SelectedItem = value; } }

    private string SelectedState
    {
      // The selected row's header holds the state name set in AddStateInfo. It is null when
      // nothing is selected, which makes DeleteClick do nothing.
      get { return SelectedRow != null ? ((RadTreeViewItem)SelectedRow).Header.ToString() : null; }
    }
    public DepreciationOptionListView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Initialize view with presenter
    /// </summary>
    /// <param name="presenter">Depreciation option list presenter</param>
    public void Initialize(DepreciationOptionListPresenter presenter)
    {
      if (presenter != null)
      {
        DataContext = presenter;
        _presenter = presenter;
        // Handlers are attached before Initialized and RefreshListData run, so any AddStateInView
        // or ShowAddDialog raised during those calls reaches this view.
        _presenter.AddStateInView += AddStateInfo;
        _presenter.ShowAddDialog += ShowAddDepreciationDefault;
        _defaultDepControlView.Initialize(_presenter.GetDepControlPresenter());
        presenter.Initialized();
        _presenter.RefreshListData();
      }
    }

    public override void CleanUpControl()
    {
      // Detaches both presenter events so the presenter stops calling into this view; if
      // Initialize never ran with a presenter, nothing happens.
      if (_presenter != null)
      {
        _presenter.AddStateInView -= AddStateInfo;
        _presenter.ShowAddDialog -= ShowAddDepreciationDefault;
      }
    }

    private void AddStateInfo(string stateName)
    {
      var newItem = new RadTreeViewItem()
                      {
                        Margin = new Thickness(STATE_LEFT_MARGIN, 0, 0, 0)
                      };
      var depreciationControl = new DepreciationControlView();
      depreciationControl.Initialize(new DepreciationControlPresenter(_presenter.GetStateDepModel(stateName)));
      // The enabled state is read once, when the row is created.
      depreciationControl.IsEnabled = _presenter.EnableInputControls;
      int insertAt;
      // Finds the first tree row whose header sorts at or after stateName, skipping items that are
      // not tree rows. For example, with Alabama and Texas present, Ohio stops at Texas and goes
      // in at index 1, while Wyoming runs past the end and is appended. A name equal to an
      // existing one is inserted before it.
      for (insertAt = 0; insertAt < _depOptionsGrid.Items.Count; ++insertAt )
      {
        var row = _depOptionsGrid.Items[insertAt] as RadTreeViewItem;
        if (row == null)
          continue;
        if(row.Header.ToString().CompareTo(stateName) >= 0)
          break;
      }
      newItem.Items.Add(depreciationControl);
      // Focusing the row's editor selects the row, so Delete targets the state being edited.
      depreciationControl.GotFocus += (sender, e) => { SelectedRow = newItem; };
      newItem.Expanded += RowExpanded; 
      newItem.Collapsed += (sender, e) => { SelectedRow = newItem; };
      newItem.Header = stateName;
      _depOptionsGrid.Items.Insert(insertAt, newItem);
    }

    private void AddClick(object sender, RoutedEventArgs e)
    {
      _presenter.AddClick();
    }

    private void ShowAddDepreciationDefault([NotNull]DeprOptAddEditPresenter presenter)
    {
      var addEditView = new DeprOptAddEditView();
      addEditView.Initialize(presenter);
      addEditView.SetOwnerControl(this);
      addEditView.ShowDialog();
    }

    private void DeleteClick(object sender, RoutedEventArgs e)
    { 
      if(!string.IsNullOrEmpty(SelectedState))
        MessageBoxNew.YesNoQuestion(this, RS.DEPRECIATION_STATE_DELETE(SelectedState), DefaultButton.Button1, DeleteClickQuestionResult);
    }

    private void DeleteClickQuestionResult(Result result, MessageBoxModel messageBoxModel)
    {
      if(result == Result.Yes)
      {
        // The state name is read and passed to the presenter before the row is removed, because
        // removing the row can change the selection that SelectedState reads.
        _presenter.DeleteClick(SelectedState);
        _depOptionsGrid.Items.Remove(SelectedRow);
      }
    }

    private void RowExpanded(object sender, RoutedEventArgs routedEventArgs)
    {
      if (_depOptionsGrid.Items != null)
      {
        // Collapses every other tree row so only the row just expanded stays open, then selects
        // that row.
        var items = _depOptionsGrid.Items.Cast<object>().Where(item => item is RadTreeViewItem && item != sender);
        foreach(RadTreeViewItem item in items)
        {
          item.IsExpanded = false;
        }
        SelectedRow = sender;
      }
    }
  }
}
