/*
 * A row for a send/receive list that a data-bound view can observe. Each of the five text values
 * starts as an empty string and Visible starts true. Every setter stores the value and then raises
 * PropertyChanged with the property's name, even when the new value equals the old one.
 */
namespace Core.MP.XactNet.Model
{
  using System.ComponentModel;

  using Core.Sys;

  public class SendRecieveListItem : INotifyPropertyChangedHandler, INotifyPropertyChanged
  {
    #region -- Data Members --
    [NotNull]
    private string _name = string.Empty;

    [NotNull]
    private string _type = string.Empty;

    [NotNull]
    private string _size = string.Empty;

    [NotNull]
    private string _status = string.Empty;

    [NotNull]
    private string _tag = string.Empty;

    private bool _visible = true; 
    #endregion -- Data Members --

    #region -- Events --
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion -- Events --

    #region -- Methods --
    /// <summary>
    /// Copies the event to a local before testing it, so a handler removed between the check and
    /// the call cannot leave a null to invoke. Public, so outside code can also announce a change
    /// for any name; a null or empty name is taken by WPF bindings to mean that all properties
    /// changed.
    /// </summary>
    public void OnChange( [CanBeNull] string propertyName )
    {
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (null != handler)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion -- Methods --

    #region -- Properties --
    [NotNull]
    public string Tag
    {
      get
      {
        return this._tag;
      }

      [NotNull]
      set
      {
        this._tag = value;
        // The event is raised after the field is written, so handlers that read Tag see the new
        // value.
        this.OnChange("Tag");
      }
    }

    [NotNull]
    public string Name
    {
      get
      {
        return this._name;
      }

      [NotNull]
      set
      {
        this._name = value;
        this.OnChange("Name");
      }
    }

    [NotNull]
    public string Type
    {
      get
      {
        return this._type;
      }

      [NotNull]
      set
      {
        this._type = value;
        this.OnChange("Type");
      }
    }

    [NotNull]
    public string Size
    {
      get
      {
        return this._size;
      }

      [NotNull]
      set
      {
        this._size = value;
        this.OnChange("Size");
      }
    }

    [NotNull]
    public string Status
    {
      get
      {
        return this._status;
      }

      [NotNull]
      set
      {
        this._status = value;
        this.OnChange("Status");
      }
    }

    public bool Visible
    {
      get
      {
        return this._visible;
      }

      set
      {
        this._visible = value;
        this.OnChange("Visible");
      }
    }
    #endregion -- Properties --
  }
}
