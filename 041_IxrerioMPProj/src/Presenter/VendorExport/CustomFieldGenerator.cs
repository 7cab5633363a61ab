namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Busi;
  using Busi.EstimateData;

  using Core.Data;
  using Core.Sys;
  using Core.Sys.NoRes;

  using Data;


  using Jalterel.Core.Project.Contact;
  using Ixrerio.Data.ProjDoc;
  using CanBeNullAttribute = Core.Sys.NoRes.CanBeNullAttribute;
  using Ixrerio.Data;

  /// <summary>The custom field generator.</summary>
  public class CustomFieldGenerator
  {
    #region Constants

    /// <summary>The multiple choice type.</summary>
    public const string MULTIPLE_CHOICE_TYPE = "Multiplechoice";

    /// <summary>The check box type.</summary>
    public const string CHECKBOX_TYPE = "Checkbox";

    /// <summary>The text type.</summary>
    public const string TEXT_TYPE = "Text";

    /// <summary>The phone type.</summary>
    public const string PHONE_TYPE = "PhoneNumber";

    /// <summary>The note type.</summary>
    public const string NOTE_TYPE = "Note";

    /// <summary>The contact type.</summary>
    public const string VENDOR_CONTACT_TYPE = "VendorContact";

    /// <summary>The address type.</summary>
    public const string ADDRESS_TYPE = "Address";

    /// <summary>The date type.</summary>
    public const string DATE_TYPE = "Date";

    /// <summary>The email type.</summary>
    public const string EMAIL_TYPE = "Email";

    /// <summary>The from est type.</summary>
    public const string FROM_EST_TYPE = "FromEst";

    /// <summary>The req bool type.</summary>
    public const string REQ_BOOL_TYPE = "Boolean";

    /// <summary>The req text type.</summary>
    public const string REQ_TEXT_TYPE = TEXT_TYPE;

    /// <summary>The req email type.</summary>
    public const string REQ_EMAIL_TYPE = EMAIL_TYPE;

    /// <summary>The req phone number type.</summary>
    public const string REQ_PHONE_NUMBER_TYPE = PHONE_TYPE;

    /// <summary>The req date type.</summary>
    public const string REQ_DATE_TYPE = DATE_TYPE;

    #endregion

    #region Fields

    /// <summary>The _field types.</summary>
    private Dictionary<string, Func<FieldDoc, DynamicFieldDesc>> _fieldTypes;
    
    /// <summary>The _data path descs.</summary>
    private Dictionary<string, DataPathDesc> _dataPathDescs;

    /// <summary>The _vendor defaults doc.</summary>
    private VendorDefaultsDoc _vendorDefaultsDoc;

    /// <summary>The _paths doc.</summary>
    private DataPathsDoc _pathsDoc;

    /// <summary>
    /// Avaiable locales
    /// </summary>
    internal readonly List<string> _cultureTypes = new List<string>
                                                     {
                                                       "de-DE", //Deutsch (German - Germany)
                                                       "en-AU", // English (Australia)
                                                       "en-GB", // English (United Kingdom)
                                                       "en-IE", // English (Ireland)
                                                       "en-NZ", // English (New Zealand)
                                                       "es-ES", // Español-España (Spanish -- Spain - Spanish)
                                                       "es-MX", // Español-México (Spanish -- Mexico -% Spanish)
                                                       "fr-BE", // Français (French -- Belgium - French)
                                                       "fr-CA", // Français (French -- Canada  - French)
                                                       "fr-FR", // Français (French -- France  - French)
                                                       "nl-BE", // Nederlands (Dutch - Belgium)
                                                       "nl-NL", // Nederlands (Dutch - Netherlands)
                                                       "pt-BR" // Brazil (Portuguese - Brazilian)
                                                     };
    #endregion

    #region Constructors and Destructors

    /// <summary>Initializes a new instance of the <see cref="CustomFieldGenerator"/> class.</summary>
    /// <param name="estData">The est data.</param>
    /// <param name="vendorDoc">The vendor doc.</param>
    /// <param name="vendorDefaultsDoc">The vendor defaults doc.</param>
    public CustomFieldGenerator(EstData estData, VendorDoc vendorDoc, VendorDefaultsDoc vendorDefaultsDoc = null)
    {
      this.EstData = estData;
      this.VendorDoc = vendorDoc;
      this.DataMiner = new DataMiner(this.EstData, this.VendorDoc);

      this.LoadVendorDefaults(vendorDefaultsDoc);
    }

    #endregion

    #region Public Properties

    /// <summary>Gets the vendor name.</summary>
    public string VendorName
    {
      get
      {
        if (this.VendorDoc == null)
        {
          return string.Empty;
        }

        return this.VendorDoc.Name;
      }
    }

    /// <summary>Gets or sets the data paths doc.</summary>
    public DataPathsDoc DataPaths
    {
      get
      {
        return this._pathsDoc ?? (this._pathsDoc = new DataPathsDoc());
      }

      set
      {
        this._pathsDoc = value;
      }
    }

    /// <summary>Gets or sets the vendor doc.</summary>
    public VendorDoc VendorDoc { get; private set; }

    /// <summary>Gets or sets the vendor defaults.</summary>
    public VendorDefaultsDoc VendorDefaultsDoc
    {
      get
      {
        return this._vendorDefaultsDoc ?? (this._vendorDefaultsDoc = new VendorDefaultsDoc());
      }

      set
      {
        this._vendorDefaultsDoc = value;
      }
    }

    /// <summary>Gets the field types.</summary>
    private Dictionary<string, Func<FieldDoc, DynamicFieldDesc>> FieldTypes
    {
      get
      {
        if (this._fieldTypes != null)
        {
          return this._fieldTypes;
        }

        this._fieldTypes = new Dictionary<string, Func<FieldDoc, DynamicFieldDesc>>();
        this.InitializeFieldTypes();

        return this._fieldTypes;
      }
    }

    /// <summary>Gets the data path descs.</summary>
    public Dictionary<string, DataPathDesc> DataPathsDescs
    {
      get
      {
        if (this._dataPathDescs != null)
        {
          return this._dataPathDescs;
        }

        this._dataPathDescs = new Dictionary<string, DataPathDesc>();
        this.InitializeDataPathDescs();

        return this._dataPathDescs;
      }
    }

    /// <summary>Gets or sets the data miner.</summary>
    public DataMiner DataMiner { get; set; }

    /// <summary>Gets or sets the est data.</summary>
    public EstData EstData { get; private set; }

    #endregion

    #region Public Methods and Operators

    /// <summary>The initialize async fields.</summary>
    public void InitializeAsyncFields(Action onComplete)
    {
      if (this._pathsDoc != null)
      {
        onComplete.RunAction();
        return;
      }

      var dpDoc = new DataPathsDoc();
      this.EstData.Xm8State.CoreTables.GlobalData.GetAsync(Core.Interface.ITables.GlobalDataType.VendorUIDataPaths, (docBytes) =>
        {
          // When no bytes come back, the fields are built without data paths.
          if (docBytes != null)
          {
            dpDoc.Load(docBytes, true);
            // The loaded doc is copied into DataPaths, so the instance that other code holds stays
            // the same.
            this.DataPaths.CloneReferenceFrom(dpDoc);
          }
          onComplete.RunAction();
        });
    }

    /// <summary>The initialize field types.</summary>
    public void InitializeFieldTypes()
    {
      this.FieldTypes.Add(TEXT_TYPE, xmlNode => this.GetTextBox(xmlNode, TextType.ANY));
      this.FieldTypes.Add(PHONE_TYPE, xmlNode => this.GetPhoneField(xmlNode));
      this.FieldTypes.Add(NOTE_TYPE, xmlNode => this.GetTextBox(xmlNode, TextType.NOTE));
      this.FieldTypes.Add(MULTIPLE_CHOICE_TYPE, xmlNode => this.GetMultipleChoice(xmlNode));
      this.FieldTypes.Add(VENDOR_CONTACT_TYPE, xmlNode => this.GetContact(xmlNode));
      this.FieldTypes.Add(ADDRESS_TYPE, xmlNode => this.GetAddress(xmlNode));
      this.FieldTypes.Add(CHECKBOX_TYPE, xmlNode => this.GetCheckBox(xmlNode));
      this.FieldTypes.Add(DATE_TYPE, xmlNode => this.GetDate(xmlNode));
      this.FieldTypes.Add(EMAIL_TYPE, xmlNode => this.GetEmail(xmlNode));
      this.FieldTypes.Add(FROM_EST_TYPE, xmlNode => this.GetFromEst(xmlNode));
    }

    /// <summary>The load vendor defaults.</summary>
    /// <param name="vendorsDefaultsDoc">The vendors defaults doc.</param>
    public void LoadVendorDefaults(VendorDefaultsDoc vendorsDefaultsDoc)
    {
#if false // the vendors' defaults doc (IXm8State.VendorsDefaults) is held by no state in this tree
      // Without a passed doc, the saved defaults for this vendor are fetched, so VendorDoc must
      // not be null here. Either way the result is copied into the existing VendorDefaultsDoc.
      if (vendorsDefaultsDoc == null)
      {
        var vendorDefaults = this.EstData.Xm8State.VendorsDefaults.GetVendorDefaultsDoc(this.VendorDoc.ID, true);
        this.VendorDefaultsDoc.CloneReferenceFrom(vendorDefaults);
      }
      else
      {
        this.VendorDefaultsDoc.CloneReferenceFrom(vendorsDefaultsDoc);
      }
#endif
    }

    /// <summary>The initialize data path descs.</summary>
    public void InitializeDataPathDescs()
    {
      DataPathDoc searchDoc;

      if (this.DataPaths.GetFirst(out searchDoc))
      {
        do
        {
          // Pre-load searchDocs data so we don't have to load it every time this vendor is placed on an estimate
          var value = this.DataMiner.DataGetter(searchDoc.Path);

          var dataPathDesc = new DataPathDesc
                               {
                                 LabelKey = searchDoc.Label,
                                 Path = searchDoc.Path,
                                 Type = searchDoc.Type,
                                 Value = value,
                                 DescKey = searchDoc.Desc
                               };

          // On a duplicate path the first entry wins.
          if (!string.IsNullOrEmpty(searchDoc.Path) && !this.DataPathsDescs.ContainsKey(searchDoc.Path))
          {
            this.DataPathsDescs.Add(searchDoc.Path, dataPathDesc);
          }
        }
        while (this.DataPaths.GetNext(ref searchDoc));
      }
    }

    /// <summary>The get field.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    [CanBeNull]
    public DynamicFieldDesc GetField(FieldDoc fieldDoc)
    {
      if (fieldDoc == null)
      {
        return null;
      }

      // An unknown or null type yields null. A null Type would make ContainsKey throw.
      if (this.FieldTypes.ContainsKey(fieldDoc.Type) && this.FieldTypes[fieldDoc.Type] != null)
      {
        var desc = this.FieldTypes[fieldDoc.Type](fieldDoc);

        if (desc != null)
        {
          // Culture and IsRequired are set only here, so fields built by calling the Get* methods
          // directly keep their own defaults.
          desc.Culture = Cultures.Current;
          desc.IsRequired = fieldDoc.IsRequired;
          return desc;
        }
      }

      return null;
    }

    /// <summary>The add culture desc.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <param name="desc">The desc.</param>
    public void AddCultureDesc(FieldDoc fieldDoc, ref DynamicFieldDesc desc)
    {
      if (fieldDoc == null || desc == null)
      {
        return;
      }

      // Add throws when "en" is already present, so this runs only once per desc. An exception is
      // also thrown when this desc already has translations.
      desc.LabelTranslations.Add("en", fieldDoc.Label);
      desc.DescTranslations.Add("en", fieldDoc.Desc);

      foreach (var culture in this._cultureTypes)
      {
        var cultureName = FieldDoc.LABEL + "-" + culture;
        var cultureDescName = FieldDoc.DESC + "-" + culture;

        // The check uses a "Label-<culture>" key, but entries are added under the bare culture, so
        // the check does not stop those additions.
        if (!desc.LabelTranslations.ContainsKey(cultureName))
        {
          // With no base label, neither label nor description is added for any culture.
          if (string.IsNullOrEmpty(fieldDoc.Label))
          {
            continue;
          }

          // If the xml doesn't have a local for the language, source data will be copied into the other key fields
          if (!string.IsNullOrEmpty(fieldDoc.GetLabel(culture)))
          {
            desc.LabelTranslations.Add(culture, fieldDoc.GetLabel(culture));
            // Skips the description handling for this culture whenever a translated label exists.
            continue;
          }
          else
          {
            desc.LabelTranslations.Add(culture, fieldDoc.Label);
          }
        }

        if (desc.DescTranslations.ContainsKey(cultureDescName) || string.IsNullOrEmpty(fieldDoc.Desc))
        {
          continue;
        }

        // If the xml doesn't have a local for the language, source data will be copied into the other key fields
        if (!string.IsNullOrEmpty(fieldDoc.GetDesc(culture)))
        {
          desc.DescTranslations.Add(culture, fieldDoc.GetDesc(culture));
        }
        else
        {
          desc.DescTranslations.Add(culture, fieldDoc.Desc);
        }
      }
    }

    /// <summary>The get from est.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="DynamicFieldDesc"/>.</returns>
    public DynamicFieldDesc GetFromEst(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path) || !this.DataPathsDescs.ContainsKey(fieldDoc.Path))
      {
        return null;
      }

      var dynamicField = this.DataPathsDescs[fieldDoc.Path].GetDynamicFieldDesc();

      var field = dynamicField as AddressFieldDesc;

      // Locate the countries on the estimate from the PerilSummaryService and add to the addressFieldDesc
      if (field != null)
      {
        // Address-type fields, including contacts, get the countries from the estimate.
        field.InitCountries(this.EstData);
      }

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      return dynamicField;
    }

    /// <summary>The get test contact.</summary>
    /// <param name="fieldDoc">The search doc.</param>
    /// <returns>The <see cref="ContactFieldDesc"/>.</returns>
    public ContactFieldDesc GetContact(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var field = new ContactFieldDesc(this.EstData)
                    {
                      Path = fieldDoc.Path,
                      IsAddressVisible = fieldDoc.IsIncludeAddress
                    };

      DynamicFieldDesc dynamicField = field;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      // If there is a default value for this path, set it
      var isContact = false;
      // The saved default is applied only when the defaults doc reports it as a contact.
      var appValueObj = this.GetDefaultValue(fieldDoc.Path, out isContact);
      if (isContact)
      {
        field.SetValue(appValueObj as VendorContactDoc);
      }

      return field;
    }

    /// <summary>The get address.</summary>
    /// <param name="fieldDoc">The search doc.</param>
    /// <returns>The <see cref="AddressFieldDesc"/>.</returns>
    public AddressFieldDesc GetAddress(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var field = new AddressFieldDesc(this.EstData) { Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = field;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      var isContact = false;
      var appValueObj = this.GetDefaultValue(fieldDoc.Path, out isContact);
      // Non-address defaults are passed through to the base SetValue, which has to cope with them.
      field.SetValue(appValueObj);

      return field;
    }

    /// <summary>Get field value for date.</summary>
    /// <param name="fieldDoc">The search doc.</param>
    /// <returns>The <see cref="FieldDoc"/>.</returns>
    public DateTimeFieldDesc GetDate(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      if (string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var dateFieldValue = new DateTimeFieldDesc { Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = dateFieldValue;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      // The field doc's Default is set first. The vendor's saved value then replaces it, without
      // notification; a null saved value leaves the Default in place because overrideIfNull is
      // false.
      dateFieldValue.SetValue(fieldDoc.Default);
      dateFieldValue.SetValue(this.GetDefaultValue(fieldDoc.Path), false);

      return dateFieldValue;
    }

    /// <summary>The get email.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="FieldValue"/>.</returns>
    public EmailFieldDesc GetEmail(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      if (string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var emailFieldValue = new EmailFieldDesc { Path = fieldDoc.Path };
      DynamicFieldDesc dynamicField = emailFieldValue;
      this.AddCultureDesc(fieldDoc, ref dynamicField);

      emailFieldValue.SetValue(fieldDoc.Default);

      emailFieldValue.SetValue(this.GetDefaultValue(fieldDoc.Path), false);

      return emailFieldValue;
    }

    /// <summary>The get text.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <param name="type">The type.</param>
    /// <returns>The <see cref="FieldValue"/>.</returns>
    public TextFieldDesc GetTextBox(FieldDoc fieldDoc, TextType type)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var textFieldDesc = new TextFieldDesc { Type = type, Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = textFieldDesc;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      textFieldDesc.SetValue(fieldDoc.Default);
      var appValue = this.GetDefaultValue(fieldDoc.Path);
      textFieldDesc.SetValue(appValue, false);

      return textFieldDesc;
    }

    /// <summary>The get phone field.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="PhoneFieldDesc"/>.</returns>
    public PhoneFieldDesc GetPhoneField(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var field = new PhoneFieldDesc { Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = field;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      bool isContact;
      var appValueObj = this.GetDefaultValue(fieldDoc.Path, out isContact);
      // Saved phone values can be either a PhoneDoc or a plain string; anything else arrives as
      // null.
      if (appValueObj is Ixrerio.Data.Contact.PhoneDoc)
      {
        field.SetValue((Ixrerio.Data.Contact.PhoneDoc)appValueObj);
      }
      else
      {
        field.SetValue(appValueObj as string);
      }

      return field;
    }

    /// <summary>The get check box.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="FieldValue"/>.</returns>
    public CheckboxFieldDesc GetCheckBox(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var field = new CheckboxFieldDesc { Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = field;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      field.SetValue(fieldDoc.Default);

      var appValue = this.GetDefaultValue(fieldDoc.Path);
      field.SetValue(appValue, false);

      return field;
    }

    /// <summary>The get multiple choice.</summary>
    /// <param name="fieldDoc">The field doc.</param>
    /// <returns>The <see cref="FieldValue"/>.</returns>
    public MultiFieldDesc GetMultipleChoice(FieldDoc fieldDoc)
    {
      if (fieldDoc == null || string.IsNullOrEmpty(fieldDoc.Path))
      {
        return null;
      }

      var field = new MultiFieldDesc { Path = fieldDoc.Path };

      DynamicFieldDesc dynamicField = field;

      this.AddCultureDesc(fieldDoc, ref dynamicField);

      FieldItemDoc searchDoc;
      // Every choice whose Default flag is set becomes the selection in turn, so the last one
      // wins. A saved vendor value then overrides it.
      if (fieldDoc.FieldItemsDoc.GetFirst(out searchDoc))
      {
        do
        {
          field.Choices.Add(searchDoc.Value);

          if (searchDoc.Default)
          {
            field.SelectedItem = searchDoc.Value;
          }
        }
        while (fieldDoc.FieldItemsDoc.GetNext(ref searchDoc));
      }

      var defaultValue = this.GetDefaultValue(fieldDoc.Path);

      if (defaultValue != null)
      {
        field.SetValue(defaultValue, false);
      }

      return field;
    }

    #endregion

    #region Methods

    /// <summary>The get default value.</summary>
    /// <param name="path">The path.</param>
    /// <returns>The <see cref="string"/>.</returns>
    public string GetDefaultValue(string path)
    {
      bool isContact;
      // Non-string defaults, such as a contact or a phone doc, come back as null from this
      // overload.
      return this.GetDefaultValue(path, out isContact) as string;
    }

    /// <summary>The get default value.</summary>
    /// <param name="path">The path.</param>
    /// <returns>The <see cref="object"/>.</returns>
    public object GetDefaultValue(string path, out bool isContact)
    {
      return GetDefaultValue(this.VendorDefaultsDoc, path, out isContact);
    }

    public static object GetDefaultValue(VendorDefaultsDoc vendorDoc, string path, out bool isContact)
    {
      isContact = false;

      // A null defaults doc gives null and isContact false.
      if (vendorDoc == null)
      {
        return null;
      }

      return vendorDoc.GetDefaultValue(path, out isContact);
    }

    #endregion
  }
}
