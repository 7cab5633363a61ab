/*
 * Describes one estimate data path (type, path, label and description keys, and the value already
 * read for it) and turns it into a form field desc. The constructor fills a map from type names,
 * shared with CustomFieldGenerator's constants, to factory methods, and GetDynamicFieldDesc picks
 * the factory by Type. Each factory copies Path, LabelKey and DescKey, marks the desc IsFromEst,
 * and loads Value after casting it to the type that field expects. A value of any other type
 * leaves the field without a value.
 */
namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
  using System;
  using System.Collections.Generic;

  using Data;
  using Ixrerio.Data;
  using Ixrerio.Data.Contact;

  /// <summary>The data path desc.</summary>
  public class DataPathDesc
  {
    #region Fields

    /// <summary>The _field types.</summary>
    private Dictionary<string, Func<DynamicFieldDesc>> _fieldTypes;

    #endregion

    #region Constructors and Destructors

    /// <summary>Initializes a new instance of the <see cref="DataPathDesc"/> class.</summary>
    public DataPathDesc()
    {
      // The map is built up front, so GetDynamicFieldDesc works as soon as an object initializer
      // has set Type and Value.
      this.InitializeDictionary();
    }

    #endregion

    #region Public Properties

    /// <summary>Gets the field types.</summary>
    private Dictionary<string, Func<DynamicFieldDesc>> FieldTypes
    {
      get
      {
        // Creates an empty map on first use; entries come only from InitializeDictionary.
        return this._fieldTypes ?? (this._fieldTypes = new Dictionary<string, Func<DynamicFieldDesc>>());
      }
    }

    /// <summary>Gets or sets the type.</summary>
    public string Type { get; set; }

    /// <summary>Gets or sets the path.</summary>
    public string Path { get; set; }

    /// <summary>Gets or sets the label key.</summary>
    public string LabelKey { get; set; }

    /// <summary>Gets or sets the value.</summary>
    public object Value { get; set; }

    /// <summary>Gets or sets the desc key.</summary>
    public string DescKey { get; set; }

    #endregion

    #region Public Methods and Operators

    /// <summary>The initialize dictionary.</summary>
    public void InitializeDictionary()
    {
      // Returns early once the map exists, so a second call does not hit duplicate-key errors from
      // Add.
      if (this._fieldTypes != null)
      {
        return;
      }

      this._fieldTypes = new Dictionary<string, Func<DynamicFieldDesc>>();

      // Multiplechoice and FromEst have no entry here, so data paths of those types produce no
      // field.
      this.FieldTypes.Add(CustomFieldGenerator.TEXT_TYPE, () => this.GetTextFieldDesc(TextType.ANY));
      this.FieldTypes.Add(CustomFieldGenerator.PHONE_TYPE, () => this.GetPhoneFieldDesc());
      this.FieldTypes.Add(CustomFieldGenerator.NOTE_TYPE, () => this.GetTextFieldDesc(TextType.NOTE));
      this.FieldTypes.Add(CustomFieldGenerator.CHECKBOX_TYPE, () => this.GetCheckBox());
      this.FieldTypes.Add(CustomFieldGenerator.DATE_TYPE, () => this.GetDate());
      this.FieldTypes.Add(CustomFieldGenerator.EMAIL_TYPE, () => this.GetEmail());
      this.FieldTypes.Add(CustomFieldGenerator.VENDOR_CONTACT_TYPE, () => this.GetContactFieldDesc());
      this.FieldTypes.Add(CustomFieldGenerator.ADDRESS_TYPE, () => this.GetAddressFieldDesc());
    }

    /// <summary>The get phone field desc.</summary>
    /// <returns>The <see cref="PhoneFieldDesc"/>.</returns>
    public PhoneFieldDesc GetPhoneFieldDesc()
    {
      var phoneField = new PhoneFieldDesc
      {
        Path = this.Path,
        LabelKey = this.LabelKey,
        DescKey = this.DescKey,
        IsFromEst = true
      };
      // A Value that is not a PhoneDoc is passed on as null.
      phoneField.SetValue(this.Value as PhoneDoc);

      return phoneField;
    }

    /// <summary>The get contact field desc.</summary>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    public DynamicFieldDesc GetContactFieldDesc()
    {
      // This is built without EstData. CustomFieldGenerator.GetFromEst calls InitCountries
      // afterwards on address-based results, including this one.
      var contactField = new ContactFieldDesc
      {
        Path = this.Path,
        LabelKey = this.LabelKey,
        DescKey = this.DescKey,
        IsFromEst = true
      };
      // Value is expected as a ContactDoc; anything else is passed on as null.
      contactField.SetValue(this.Value as ContactDoc);

      return contactField;
    }

    /// <summary>The get address field desc.</summary>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    public DynamicFieldDesc GetAddressFieldDesc()
    {
      var addressField = new AddressFieldDesc
                       {
                         Path = this.Path,
                         LabelKey = this.LabelKey,
                         DescKey = this.DescKey,
                         IsFromEst = true
                       };
      // Address values are expected as InsuredInfoDoc; other types are passed on as null.
      addressField.SetValue(this.Value as InsuredInfoDoc);

      return addressField;
    }

    /// <summary>The get email.</summary>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    public DynamicFieldDesc GetEmail()
    {
      var emailField = new EmailFieldDesc
                     {
                       Path = this.Path,
                       LabelKey = this.LabelKey,
                       DescKey = this.DescKey,
                       IsFromEst = true
                     };
      emailField.SetValue(this.Value as string);

      return emailField;
    }

    /// <summary>The get dynamic field desc.</summary>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    public DynamicFieldDesc GetDynamicFieldDesc()
    {
      // A null Type makes ContainsKey throw, so Type must be set. An unregistered type gives null.
      if (!this.FieldTypes.ContainsKey(this.Type))
      {
        return null;
      }

      if (this.FieldTypes.ContainsKey(this.Type) && this.FieldTypes[this.Type] != null)
      {
        // Each call builds a new desc, so callers never share field instances.
        return this.FieldTypes[this.Type].Invoke();
      }

      return null;
    }

    /// <summary>The get text field desc.</summary>
    /// <param name="type">The type.</param>
    /// <returns>The <see cref="TextFieldDesc"/>.</returns>
    public TextFieldDesc GetTextFieldDesc(TextType type)
    {
      // Text is assigned directly rather than through SetValue; a non-string Value leaves it null.
      return new TextFieldDesc
      {
        Path = this.Path,
        Type = type,
        Text = this.Value as string,
        LabelKey = this.LabelKey,
        DescKey = this.DescKey,
        IsFromEst = true
      };
    }

    /// <summary>The get check box.</summary>
    /// <returns>The <see cref="CheckboxFieldDesc"/>.</returns>
    public CheckboxFieldDesc GetCheckBox()
    {
      bool isChecked;
      // TryParse accepts "true" or "false" in any letter case. Null, other text or a non-string
      // Value leaves the box unchecked.
      bool.TryParse(this.Value as string, out isChecked);
      return new CheckboxFieldDesc()
      {
        Path = this.Path,
        IsChecked = isChecked,
        LabelKey = this.LabelKey,
        DescKey = this.DescKey,
        IsFromEst = true
      };
    }

    /// <summary>The get date.</summary>
    /// <returns>The <see cref="DateTimeFieldDesc"/>.</returns>
    public DateTimeFieldDesc GetDate()
    {
      var dateField = new DateTimeFieldDesc
                        {
                          Path = this.Path,
                          LabelKey = this.LabelKey,
                          DescKey = this.DescKey,
                          IsFromEst = true
                        };
      // A non-DateTime Value becomes MinValue, which SetValue(DateTime) ignores. SelectedDate then
      // stays at its MinValue default, which the indexer treats as empty when the field is
      // required.
      var dt = this.Value is DateTime ? (DateTime)this.Value : DateTime.MinValue;
      dateField.SetValue(dt);

      return dateField;
    }

    #endregion
  }
}
