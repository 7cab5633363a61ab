/*
 * Plain selectable item with the same two properties. Every set is reported through
 * PropertyChanged, even when the value has not changed.
 */
namespace Core.MP
{
  using System.ComponentModel;
  using Core.Sys;

  public class SelectableItem : ISelectable, INotifyPropertyChanged
  {
    #region Events

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion Events

    #region Fields

    private bool _isSelected;
    private string _value;

    #endregion Fields

    #region Properties

    public bool ItemIsSelected
    {
      get
      {
        return _isSelected;
      }
      set
      {
        _isSelected = value;
        OnPropertyChanged(@"ItemIsSelected");
      }
    }

    public string Value
    {
      [return: CanBeNull]
      get
      {
        return _value;
      }
      [param: CanBeNull]
      set
      {
        _value = value;
        OnPropertyChanged(@"Value");
      }
    }

    #endregion Properties

    #region Helpers

    private void OnPropertyChanged([NotNull] string propertyName)
    {
      // The handler is copied first, so an unsubscribe between the null check and the call cannot
      // leave a null delegate to invoke.
      PropertyChangedEventHandler propertyChanged = PropertyChanged;
      if (propertyChanged != null)
        propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion Helpers
  }
}
