/*
 * Holds the values of a registration form: company name, address lines, city, state, zip, county,
 * country, phone, fax, email with its confirmation, contact and user name, plus choice lists for
 * state, county and country. The constructor builds a RegistrationInfo from the download and
 * upload paths and starts the three choice lists and the catalog document as empty instances. It
 * then stores the core state, address and user ID, and derives the XactNet address from the
 * instance settings. Every other text field and the button list stay null until a caller assigns
 * them.
 */
namespace Core.MP.XactNet.Model
{
  using System;
  using System.Collections.Generic;

  using Busi.XactNet;

  using Core.Data;
  using Core.Interface.ITables;
  using Core.Sys;

  using ViewModel;

  /// <summary>
  /// No setter in this class validates its value or raises a change notification; each one only
  /// stores what it is given.
  /// </summary>
  public class RegistrationModel : IModel
  {
    private string companyName;
    private string address1;
    private string address2;
    private string address3;
    private string city;
    private string state;
    /// <summary>
    /// The state, county and country lists are separate from the selected State, County and Country
    /// values; each list starts empty, and nothing here links a selection to its list.
    /// </summary>
    private List<string> stateList;
    private string zip;
    private string county;
    private List<string> countyList;
    private string country;
    private List<string> countryList;
    private string phone;
    private string phoneExt;
    private string fax;
    private string email;
    private string emailConfirm;
    private string contact;
    private string xactNet;
    private string userName;
    /// <summary>
    /// ButtonList is not created by the constructor, unlike the choice lists, so it is null until
    /// assigned.
    /// </summary>
    private ButtonListModel buttonList;
    private ICoreState coreState;
    private RegistrationInfo regInfo;
    /// <summary>
    /// The internal Address value comes from the constructor and is separate from the three public
    /// address lines.
    /// </summary>
    private string address;
    private string userID;
    private PLCatalogDoc plCatDoc;

    public RegistrationModel( [NotNull] string downPath, [NotNull] string upPath, [NotNull] string address, [NotNull] string userID, [NotNull] ICoreState coreState )
    {
      this.RegInfo = new RegistrationInfo(downPath, upPath);

      this.StateList = new List<string>();
      this.CountyList = new List<string>();
      this.CountryList = new List<string>();

      this.PlCatDoc = new PLCatalogDoc();

      this.CoreState = coreState;
      this.Address = address;
      this.UserID = userID;
      // Must stay after the CoreState assignment, because GetDefaultXactNetAddress reads
      // CoreState.InstanceSettings and would fail on a null state if called earlier.
      this.XactNet = this.GetDefaultXactNetAddress();
    }

    [ NotNull ]
    public string CompanyName
    {
      get { return this.companyName; }
      [ NotNull ]
      set { this.companyName = value; }
    }

    [ NotNull ]
    public string Address1
    {
      get { return this.address1; }
      [ NotNull ]
      set { this.address1 = value; }
    }

    [ NotNull ]
    public string Address2
    {
      get { return this.address2; }
      [ NotNull ]
      set { this.address2 = value; }
    }

    [ NotNull ]
    public string Address3
    {
      get { return this.address3; }
      [ NotNull ]
      set { this.address3 = value; }
    }

    [ NotNull ]
    public string City
    {
      get { return this.city; }
      [ NotNull ]
      set { this.city = value; }
    }

    [ NotNull ]
    public string State
    {
      get { return this.state; }
      [ NotNull ]
      set { this.state = value; }
    }

    [ NotNull ]
    public List<string> StateList
    {
      get { return this.stateList; }
      [ NotNull ]
      set { this.stateList = value; }
    }

    [ NotNull ]
    public string Zip
    {
      get { return this.zip; }
      [ NotNull ]
      set { this.zip = value; }
    }

    [ NotNull ]
    public string County
    {
      get { return this.county; }
      [ NotNull ]
      set { this.county = value; }
    }

    [ NotNull ]
    public List<string> CountyList
    {
      get { return this.countyList; }
      [ NotNull ]
      set { this.countyList = value; }
    }

    [ NotNull ]
    public string Country
    {
      get { return this.country; }
      [ NotNull ]
      set { this.country = value; }
    }

    [ NotNull ]
    public List<string> CountryList
    {
      get { return this.countryList; }
      [ NotNull ]
      set { this.countryList = value; }
    }

    [ NotNull ]
    public string Phone
    {
      get { return this.phone; }
      [ NotNull ]
      set { this.phone = value; }
    }

    [ NotNull ]
    public string PhoneExt
    {
      get { return this.phoneExt; }
      [ NotNull ]
      set { this.phoneExt = value; }
    }

    [ NotNull ]
    public string Fax
    {
      get { return this.fax; }
      [ NotNull ]
      set { this.fax = value; }
    }

    [ NotNull ]
    public string Email
    {
      get { return this.email; }
      [ NotNull ]
      set { this.email = value; }
    }

    [ NotNull ]
    public string EmailConfirm
    {
      get { return this.emailConfirm; }
      [ NotNull ]
      set { this.emailConfirm = value; }
    }

    [ NotNull ]
    public string Contact
    {
      get { return this.contact; }
      [ NotNull ]
      set { this.contact = value; }
    }

    [ NotNull ]
    public string XactNet
    {
      get { return this.xactNet; }
      [ NotNull ]
      set { this.xactNet = value; }
    }

    [ NotNull ]
    public string UserName
    {
      get { return this.userName; }
      [ NotNull ]
      set { this.userName = value; }
    }

    [ NotNull ]
    public ButtonListModel ButtonList
    {
      get { return this.buttonList; }
      [ NotNull ]
      set { this.buttonList = value; }
    }

    /// <summary>
    /// CoreState, RegInfo and UserID have private setters, so the constructor fixes them, whereas
    /// Address and PlCatDoc can be replaced by code in the same assembly.
    /// </summary>
    [ NotNull ]
    internal ICoreState CoreState
    {
      get { return this.coreState; }

      [ NotNull ] private set { this.coreState = value; }
    }

    [ NotNull ]
    internal RegistrationInfo RegInfo
    {
      get { return this.regInfo; }

      [ NotNull ] private set { this.regInfo = value; }
    }

    [ NotNull ]
    internal string Address
    {
      get { return this.address; }
      [ NotNull ]
      set { this.address = value; }
    }

    [ NotNull ]
    internal string UserID
    {
      get { return this.userID; }

      [ NotNull ] private set { this.userID = value; }
    }

    /// <summary>
    /// AddressFormat and PhoneFormat are never assigned here, so they hold their enum types'
    /// default value until set.
    /// </summary>
    internal AddressFormats AddressFormat { get; set; }
    internal PhoneFormats PhoneFormat { get; set; }

    [ NotNull ]
    internal PLCatalogDoc PlCatDoc
    {
      get { return this.plCatDoc; }
      [ NotNull ]
      set { this.plCatDoc = value;
      }
    }

    #region XactNet URI Parser
    /// <summary>
    /// Returns the configured default address with each occurrence of the user-ID placeholder
    /// replaced by the operating-system user name in upper case. A null or empty setting returns an
    /// empty string, so XactNet is never null after construction. Example: a setting of
    /// 'box/&lt;windows_user_id&gt;/in' with OS user 'ab1' gives 'box/AB1/in'.
    /// </summary>
    [ NotNull ]
    private string GetDefaultXactNetAddress()
    {
      string xAddress = this.CoreState.InstanceSettings.DefaultXactNetAddress;
      if (String.IsNullOrEmpty(xAddress))
      {
        return String.Empty;
      }

      // Replace the standard Windows user ID
      xAddress = xAddress.Replace("<windows_user_id>", ApplicationData.OSUser.ToUpper());

      return xAddress;
    }
    #endregion

  }
}
