/*
 * Runs the payment tracker search window, where two radio buttons choose between a text search and
 * a jump to an item number. Checking a radio button focuses its field, and focusing a field checks
 * its radio button. Return runs the chosen action through the presenter or GoToItemAction, and
 * Escape asks the presenter to close. On close the chosen mode is kept in a static field, so the
 * next window opens in the same mode.
 */
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class SearchView
  {
    /// <summary>
    /// Receives the parsed item number; true closes the window, false keeps it open for another
    /// try.
    /// </summary>
    public Func<int, bool> GoToItemAction
    {
      get;
      set;
    }

    public SearchView()
    {
      InitializeComponent();
      Core.UI.LanguageReplacer.Replace(this);
    }

    protected override void OnInitialize(PaymentTrackerSearchPresenter presenter)
    {
      _presenter.CloseDialog += _presenter_CloseDialog;
    }

    /// <summary>
    /// Unhooks itself before closing and records the mode in a static flag that every instance
    /// shares, for the next Loaded.
    /// </summary>
    private void _presenter_CloseDialog()
    {
      _presenter.CloseDialog -= _presenter_CloseDialog;
      _wasGoToSelectedOnLastOpen = _presenter.IsGoToChecked;
      Close();
    }

    private void RadiobuttonSelectionChanged(object sender, RoutedEventArgs e)
    {
      if (sender == _searchRadioButton)
      {
        if (_searchRadioButton.IsChecked.HasValue && _searchRadioButton.IsChecked.Value)
        {
          _cmbSearchText.Focus();
        }
        return;
      }

      if (sender == _gotoRadioButton)
      {
        if (_gotoRadioButton.IsChecked.HasValue && _gotoRadioButton.IsChecked.Value)
        {
         _itemNumberText.Focus();
        }
        return;
      }
    }

    private void PaymentTrackerSearchViewWrapper_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        if (_searchRadioButton.IsChecked.HasValue && _searchRadioButton.IsChecked.Value)
        {
          var searchText = ((RadComboBox)_cmbSearchText).Text;
          _presenter.OnSearchForward(searchText);
        }
        else if (_gotoRadioButton.IsChecked.HasValue && _gotoRadioButton.IsChecked.Value)
        {
          DoGoToItem();
        }
      }
      else if (e.Key == Key.Escape)
      {
        _presenter.OnClose();
      }
    }

    /// <summary>
    /// Selects the first suggestion when a list exists and focuses the field of the remembered
    /// mode. It then queues the presenter's radio flags on the dispatcher, so they are set after
    /// the current load work.
    /// </summary>
    private void PaymentTrackerSearchViewWrapper_Loaded(object sender, RoutedEventArgs e)
    {
      if (_cmbSearchText.ItemsSource != null)
      {
        _cmbSearchText.SelectedIndex = 0;
      }

      if (_wasGoToSelectedOnLastOpen)
      {
        _itemNumberText.Focus();
      }
      else
      {
        _cmbSearchText.Focus();
      }

      Dispatcher.BeginInvoke((Action)(() =>
      {
        _presenter.IsGoToChecked = _wasGoToSelectedOnLastOpen;
        _presenter.IsSearchChecked = !_wasGoToSelectedOnLastOpen;
      }));
    }

    /// <summary>
    /// Acts only on text that parses as an int: "12" calls GoToItemAction(12). On true it sets the
    /// result and closes; on false it selects the text for retyping. Empty or non-numeric text does
    /// nothing.
    /// </summary>
    private void DoGoToItem()
    {
      if (_itemNumberText != null)
      {
        int itemNumber;
        if ((_itemNumberText.Text ?? "").Length > 0 && int.TryParse(_itemNumberText.Text, out itemNumber) )
        {
          if (GoToItemAction != null && GoToItemAction(itemNumber))
          {
            DialogResult = true;
            _presenter.OnClose();
          }
          else
          {
            _itemNumberText.Focus();
            _itemNumberText.SelectAll();
          }
        }
      }
    }
    
    private void OnOkClicked(object sender, RoutedEventArgs e)
    {
      DoGoToItem();
    }


    /// <summary>
    /// Focusing a field switches to its mode, so Return then acts on the field the user typed in.
    /// </summary>
    private void OnGotFocus(object sender, RoutedEventArgs e)
    {
      if (sender == _itemNumberText)
      {
        if (!(_gotoRadioButton.IsChecked.HasValue && _gotoRadioButton.IsChecked.Value))
        {
          _gotoRadioButton.IsChecked = true;
        }
        return;
      }

      if (sender == _cmbSearchText)
      {
        if (!(_searchRadioButton.IsChecked.HasValue && _searchRadioButton.IsChecked.Value))
        {
          _searchRadioButton.IsChecked = true;
        }
        return;
      }
    }

    private static bool _wasGoToSelectedOnLastOpen;
  }
}
