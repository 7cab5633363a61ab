/*
 * Wraps a search category model for binding: it shows the model's links as Items, passes the
 * model's change notices on through OnChange, and keeps its own WaitingForData flag. FindObject
 * picks a link by a key press, and Show hands a link to the model's click callback.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
  public class SearchCategoryViewViewModel : ViewModelBase<ViewModelBaseEventArgs>
  {
    #region ========== Constants ========
    private const string PROPERTY_NAME_ITEMS = "Items";
    private const string PROPERTY_NAME_WAITING_FOR_DATA = "WaitingForData";
    #endregion

    #region ========== Class Vars ==============
    /// <summary>
    /// Held here rather than in the model, so only the WaitingForData setter raises its change
    /// notice.
    /// </summary>
    private bool _waitingForData;
    private SearchCategoryViewModel _model;
    #endregion

    #region ========== Constructor ==============
    public SearchCategoryViewViewModel([NotNull] SearchCategoryViewModel model)
    {
      _model = model;
      _model.PropertyChanged += OnPropertyChange;
    }
    #endregion

    #region ========== Methods =================
    private void OnPropertyChange(string property)
    {
      OnChange(property);
    }
    public ObservableCollection<Link> Items
    {
      get { return _model.Items; }
      set
      {
        _model.Items = value;
        OnChange(PROPERTY_NAME_ITEMS);
      }
    }
    /// <summary>
    /// Search began, subsequently results page opened; waiting for final results
    /// </summary>
    public bool WaitingForData
    {
      get { return _waitingForData; }
      set
      {
        _waitingForData = value;
        OnChange(PROPERTY_NAME_WAITING_FOR_DATA);
      }
    }
    public object FindObject(Key key)
    {
      // Uses the key's enum name, so Key.A gives "A". The match is case-sensitive and returns the
      // first link in list order whose text starts with it, or null.
      string keyVal = key.ToString();
      //find the first item that starts with these
      foreach (Link onLink in Items)
        if (onLink.Text.StartsWith(keyVal))
          return onLink;
      return null;
    }
    public void Show(Link link)
    {
      // With no callback set on the model, the link is ignored.
      if (_model.OnLinkClick != null)
        _model.OnLinkClick.Invoke(link);
    }
    #endregion
  }
}
