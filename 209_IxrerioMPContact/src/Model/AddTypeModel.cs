/*
 * Backs the entry of a single type name: the text with its length limit, character casing and
 * read-only state, plus whether the dialog was accepted. Setting Type or CharacterCasing notifies
 * PropertyChanged listeners.
 */
using System;
using Core.Sys;
using Core.Data.Res;

namespace Ixrerio.MP.Contact.Model
{
  public class AddTypeModel: IModel
  {
    private string _type;
    private TextValidator.CharacterCasing _characterCasing;

    internal delegate void OnPropertyChangedDelegate(string propertyName);

    internal OnPropertyChangedDelegate PropertyChanged { get; set; }

    [NotNull]
    public string Type
    {
      get
      {
        // A null value stored through the setter reads back as an empty string.
        return _type ?? String.Empty;
      }
      set
      {
        _type = value;
        OnChange("Type");
      }
    }
    public bool DialogAccepted { get; set; }
    public int MaxLength { get; set; }

    public TextValidator.CharacterCasing CharacterCasing
    {
      get
      {
        return _characterCasing;
      }

      set
      {
        _characterCasing = value;
        // The name raised here is "TypeCharacterCasing", not the property's own name, so listeners
        // must match that string.
        OnChange("TypeCharacterCasing");
      }
    }

    public bool ReadOnly { get; set; }

    #region private

    private void OnChange(string propName)
    {
      // The handler is copied to a local before the null check so that it can't become null
      // between the check and the call.
      var handler = PropertyChanged;
      if (handler != null)
        handler(propName);
    }

    #endregion
  }
}
