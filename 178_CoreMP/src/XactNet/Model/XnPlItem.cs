/*
 * A grid row whose five string values raise PropertyChanged only when a setter receives a value
 * different from the stored one. Assigning the same text again triggers no update. All fields
 * start null. The class is sealed and keeps its notification method private, so only its own
 * setters can raise the event.
 */
namespace Core.MP.XactNet.Model
{
  using System.ComponentModel;

  using Core.Sys;

  public sealed class XnPlItem : INotifyPropertyChanged
  {
    #region -- Data Members --
    private string _id;

    private string _name;

    private string _type;

    private string _size;

    private string _status;
    #endregion -- Data Members --

    #region -- Properties --
    public event PropertyChangedEventHandler PropertyChanged; 
    #endregion -- Properties --

    #region -- Methods --
    /// <summary>
    /// The handler is copied to a local before the null check, so it cannot become null between the
    /// test and the call.
    /// </summary>
    private void OnChange( string name )
    {
      PropertyChangedEventHandler handler = this.PropertyChanged;
      if (null != handler)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    } 
    #endregion -- Methods --

    #region -- Properties --
    public string Id
    {
      get { return this._id; }
      set
      {
        // String != compares contents, not references, so assigning an equal string does nothing.
        // Null against null counts as equal, while null against an empty string does not, so that
        // change is announced.
        if (this._id != value)
        {
          this._id = value;
          this.OnChange("Id");
        }
      }
    }

    [NotNull]
    public string Name
    {
      get { return this._name; }

      [NotNull]
      set
      {
        if (this._name != value)
        {
          this._name = value;
          this.OnChange("Name");
        }
      }
    }

    [NotNull]
    public string Type
    {
      get { return this._type; }

      [NotNull]
      set
      {
        if (this._type != value)
        {
          this._type = value;
          this.OnChange("Type");
        }
      }
    }

    [NotNull]
    public string Size
    {
      get { return this._size; }

      [NotNull]
      set
      {
        if (this._size != value)
        {
          this._size = value;
          this.OnChange("Size");
        }
      }
    }

    [NotNull]
    public string Status
    {
      get { return this._status; }

      [NotNull]
      set
      {
        if (this._status != value)
        {
          this._status = value;
          this.OnChange("Status");
        }
      }
    } 
    #endregion -- Properties --
  }
}
