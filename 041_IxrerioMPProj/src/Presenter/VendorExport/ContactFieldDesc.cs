/*
 * Holds a vendor contact for the vendor export form: name, email, phone with extension, and
 * optionally an address from the address field it extends. It converts the contact to and from a
 * VendorContactDoc. SetValue loads a doc with change notification set by the caller and splits the
 * stored phone on " Ext. ". GetValue rebuilds the doc and joins phone and extension with the same
 * separator, so an extension survives a load and save. The indexer gives per-property error text
 * for the form, while GetIsValid checks the whole contact before save.
 */
namespace Ixrerio.MP.Proj.Presenter.VendorExport
{
  using System;
  using System.Text.RegularExpressions;

  using Busi.EstimateData;

  using Data;

  using Jalterel.Core.Project.Contact;
  using Jalterel.Core.Project.Extensions.Contact;
  using Jalterel.Core.ResourceStrings.Data;
  using Ixrerio.Data;

  /// <summary>The contact field desc.</summary>
  public class ContactFieldDesc : AddressFieldDesc
  {

    #region Fields

    /// <summary>The _email.</summary>
    private string _email;

    /// <summary>The _phone.</summary>
    private string _phone;

    /// <summary>The _extension.</summary>
    private string _extension;

    /// <summary>The _email regex.</summary>
    private readonly Regex _emailRegex = new Regex(
      "^[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}$", RegexOptions.IgnoreCase);

    #endregion

    #region Constructors and Destructors

    /// <summary>Initializes a new instance of the <see cref="ContactFieldDesc"/> class.</summary>
    public ContactFieldDesc()
    {
    }

    /// <summary>Initializes a new instance of the <see cref="ContactFieldDesc"/> class.</summary>
    /// <param name="estData">The est Doc Summary.</param>
    /// <param name="defaultCountry">The default country.</param>
    public ContactFieldDesc(EstData estData, string defaultCountry = "USA")
      : base(estData, defaultCountry)
    {
    }

    #endregion

    #region Public Properties

    /// <summary>Gets or sets the email.</summary>
    public string Email
    {
      get
      {
        return this._email;
      }

      set
      {
        this._email = value;
        // Every setter passes the whole rebuilt VendorContactDoc to OnFieldChanged, not just the
        // new value, so listeners always see the full contact.
        this.OnFieldChanged(this.GetValue());
        this.OnChange(() => this.Email);
      }
    }

    /// <summary>The this.</summary>
    /// <param name="propertyName">The property name.</param>
    /// <returns>The <see cref="string" />.</returns>
    public override string this[string propertyName]
    {
      get
      {
        // A field that is not required reports no error for any property.
        if (!this.IsRequired)
        {
          return string.Empty;
        }

        switch (propertyName)
        {
          // When empty, Name and PhoneNumber break out of the switch and fall through to the
          // shared IS_REQUIRED message below.
          case "Name":
            if (!string.IsNullOrEmpty(this.Name))
            {
              return string.Empty;
            }

            break;
          case "PhoneNumber":
            if (!string.IsNullOrEmpty(this.PhoneNumber))
            {
              return string.Empty;
            }

            break;

          // The email rule is handed to EmailFieldDesc.EmailValid; its boolean result is ignored
          // and the text it writes is returned as the error.
          case "Email":
            string temp;
            EmailFieldDesc.EmailValid(this.Email, out temp);
            return temp;

          // Any other property name, address ones included, gets no error from this indexer.
          default:
            return string.Empty;
        }

        return Ixrerio.Data.Res.RS.IS_REQUIRED;
      }
    }

    /// <summary>Gets or sets the phone number.</summary>
    public string PhoneNumber
    {
      get
      {
        return this._phone;
      }

      set
      {
        this._phone = value;
        this.OnFieldChanged(this.GetValue());
        this.OnChange(() => this.PhoneNumber);
      }
    }

    /// <summary>Gets or sets the extension.</summary>
    public string Extension
    {
      get
      {
        // A null extension is replaced by an empty string and cached, so readers never get null.
        return this._extension ?? (this._extension = string.Empty);
      }

      set
      {
        this._extension = value;
        this.OnFieldChanged(this.GetValue());
        this.OnChange(() => this.Extension);
      }
    }

    #endregion

    #region Public Methods and Operators

    /// <summary>The set value.</summary>
    /// <param name="contactDoc">The vendor contact doc.</param>
    /// <param name="notifyFieldChanged">The notify Field Changed.</param>
    public void SetValue(VendorContactDoc contactDoc, bool notifyFieldChanged = true)
    {
      if (contactDoc == null)
      {
        return;
      }

      // Notification follows the caller's choice during the load and is forced back to true at the
      // end, whatever was passed.
      this.NotifyFieldChanged = notifyFieldChanged;

      this.Email = contactDoc.Email;

      // Example: "555-123-4567 Ext. 42" splits into "555-123-4567" and "42", giving PhoneNumber
      // "5551234567" and Extension "42". With an empty phone the array is empty and neither
      // property is touched. With no " Ext. " part, the previous Extension is kept.
      var phoneExtensionFrags = !string.IsNullOrEmpty(contactDoc.Phone) ?
        contactDoc.Phone.Split(new[]{" Ext. "}, StringSplitOptions.None) :
        new string[0];

      if (phoneExtensionFrags != null)
      {
        if (phoneExtensionFrags.Length > 0)
        {
          // Only dashes are removed; spaces or brackets stay in the number.
          this.PhoneNumber = phoneExtensionFrags[0].Replace("-", string.Empty);
        }

        if (phoneExtensionFrags.Length > 1)
        {
          this.Extension = phoneExtensionFrags[1];
        }
      }

      // The address base class loads its part of the same doc after the contact properties are
      // set.
      base.SetValue(contactDoc);

      this.NotifyFieldChanged = true;
    }

    /// <summary>Method is called when when the field is saved</summary>
    /// <param name="returnType">The return type.</param>
    /// <returns>Filled Xactimade doc with data from the field</returns>
    public override object GetValue(out Type returnType)
    {
      returnType = typeof(VendorContactDoc);

      var phone = new Ixrerio.Data.Contact.PhoneDoc();
      // PhoneDoc formats the raw number. The extension is then appended with the same " Ext. "
      // separator SetValue splits on, and only when one is set.
      phone.SetPhoneUnformatted(string.IsNullOrEmpty(this.PhoneNumber) ? string.Empty : this.PhoneNumber);

      var returnValue = new VendorContactDoc
                    {
                      FieldName = this.Path,
                      Email = this.Email,
                      Phone = phone.GetFullPhoneNumber(RS.CONTACT_EXT_, true) + (!string.IsNullOrEmpty(this.Extension) ? " Ext. " + this.Extension: string.Empty),
                      Name = this.Name,
                    };

      // When the address is hidden, the doc carries only name, email and phone, and its address
      // fields are left unset.
      if (!this.IsAddressVisible)
      {
        return returnValue;
      }

      returnValue.City = this.Address.City;
      returnValue.Country = this.Address.Country;
      returnValue.State = this.Address.State;
      // Up to three street lines are copied. Missing lines become empty strings, and any beyond
      // the third are dropped.
      returnValue.Street1 = this.Address.StreetAddress.Count > 0
                              ? this.Address.StreetAddress[0].StreetItem
                              : string.Empty;
      returnValue.Street2 = this.Address.StreetAddress.Count > 1
                              ? this.Address.StreetAddress[1].StreetItem
                              : string.Empty;
      returnValue.Street3 = this.Address.StreetAddress.Count > 2
                              ? this.Address.StreetAddress[2].StreetItem
                              : string.Empty;
      returnValue.Postal = this.Address.Zip;

      return returnValue;
    }

    /// <summary>The is valid.</summary>
    /// <param name="resultText">The result text.</param>
    /// <returns>The <see cref="bool" />.</returns>
    public override bool GetIsValid(out string resultText)
    {
      resultText = string.Empty;

      // Make sure required fields have values before save
      if (this.IsRequired)
      {
        // Checks run on the doc GetValue would save, so the phone is tested in its formatted form
        // with extension.
        var doc = (VendorContactDoc)this.GetValue();

        // Only the email check writes resultText. A missing name returns false with empty text,
        // and later failures keep whatever EmailValid wrote.
        if (string.IsNullOrWhiteSpace(doc.Name))
        {
          return false;
        }

        if (!EmailFieldDesc.EmailValid(doc.Email, out resultText))
        {
          return false;
        }

        if (string.IsNullOrWhiteSpace(doc.Phone))
        {
          return false;
        }

        if (this.IsAddressVisible)
        {
          if (string.IsNullOrWhiteSpace(doc.Country))
          {
            return false;
          }

          if (string.IsNullOrWhiteSpace(doc.Street1))
          {
            return false;
          }

          // City is required only for countries that Address.IsCountryKnown recognises, and state
          // only where AddressIncludesState says the country uses one. Country, first street line
          // and postal code are required whenever the address is visible.
          if (Address.IsCountryKnown(doc.Country) && string.IsNullOrWhiteSpace(doc.City))
          {
            return false;
          }

          if (Address.AddressIncludesState(doc.Country) && string.IsNullOrWhiteSpace(doc.State))
          {
            return false;
          }

          if (string.IsNullOrWhiteSpace(doc.Postal))
          {
            return false;
          }
        }

        return true;
      }

      // A field that is not required always passes.
      return true;
    }

    #endregion
  }
}
