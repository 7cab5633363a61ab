/*
 * Holds the add-or-edit state for a company-like contact document and saves it. The constructor
 * replaces a null document with a new one and otherwise uses the document from GetDocBasedOnType.
 * It takes a type label from that document's runtime class, copies the name, quick code and
 * address into the base properties, and maps the type to a short code. It then builds name and
 * details sub-models over the same document. ValidateFields writes both sub-models back only if
 * the name checks pass. Save turns the document into data for the company table's async
 * add-or-update.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Core.Data.Res;

namespace Ixrerio.MP.Contact.Model
{
  public class AddEditCompanyModel : AddEditModel
  {
    public CompanyDoc CompanyDoc
    {
      get
      {
        return _company;
      }
      set
      {
        _company = value;
      }
    }
    private string _nagMemType;

    public CompanyNameModel CompanyNameInfoModel { get; set; }

    public CompanyDetailsModel CompanyDetailsModel { get; set; }

    private CompanyDoc _company;

    #region Init

    public AddEditCompanyModel(string title, IXm8State state, CompanyDoc companyDoc, ContactFlags flags, bool isAdding)
    {
      // A null document becomes an empty CompanyDoc; edit mode still comes only from isAdding, not
      // from the document's contents.
      this.CompanyDoc = (companyDoc == null) ? new CompanyDoc() : companyDoc.GetDocBasedOnType();
      // Type has to be set here, before GetNagMemType runs, because that method switches on it.
      this.Type = GetTypeFromDoc(CompanyDoc);
      this.StateDB = state;
      this._isEdit = !isAdding;
      this.Name = this.CompanyDoc.Name;
      this.QuickCode = this.CompanyDoc.QuickCode;
      this.XactnetAddress = this.CompanyDoc.XactNetAddress;
      // _flags must be set before InitCompanyControls, since the default address and phone types
      // are read from it.
      this._flags = flags;
      this._nagMemType = GetNagMemType();
      SetTitleAndSubTitle(title);
      InitCompanyControls();
    }

    /// <summary>
    /// The checks run in order and the first match wins; any other document, including a plain
    /// CompanyDoc, yields "Company".
    /// </summary>
    private static string GetTypeFromDoc(CompanyDoc companyDoc)
    {
      if (companyDoc is EstAgencyDoc)
        return "Agency";
      if (companyDoc is ReferenceDoc)
        return "Reference";
      if (companyDoc is ContractorDoc)
        return "Contractor";
      return "Company";
    }

    private void InitCompanyControls()
    {
      this.CompanyNameInfoModel = new CompanyNameModel();
      this.CompanyNameInfoModel.Init(this.CompanyDoc, GetDefaultAddressType(), GetDefaultPhoneType(), this.StateDB);
      this.CompanyDetailsModel = new CompanyDetailsModel();
      this.CompanyDetailsModel.Initialize(this.CompanyDoc, _nagMemType, StateDB);
    }
    #endregion
    #region Save
    public override void Save(Action<string> onSaveComplete)
    {
      var data = new CompanyDocData();
      // If the document can't be turned into table data, nothing is sent and the caller receives
      // the could-not-save message, if a callback was given.
      if (!data.FromDoc(this.CompanyDoc))
      {
        if (onSaveComplete != null)
          onSaveComplete(RS.COULD_NOT_SAVE_XML);
        return;
      }
      this.StateDB.Xm8Tables.Company.AddOrUpdateIfValidAsync(this.Type, this._isEdit, this.QuickCode, data, onSaveComplete);
    }

    public override void ValidateFields(Action<bool> onComplete)
    {
      if (this.CompanyNameInfoModel.ValidateFields(true))
      {
        this.CompanyNameInfoModel.SaveInformation();
        this.CompanyDetailsModel.SaveInformation();
        onComplete(true);
        return;
      }
      onComplete(false);
    }

    #endregion

    /// <summary>
    /// For example, Type "Agency" gives "AGN"; a label outside the four cases gives an empty
    /// string.
    /// </summary>
    private string GetNagMemType()
    {
      switch(this.Type)
      {
        case "Company":
          return "CMP";
        case "Agency":
          return "AGN";
        case "Contractor":
          return "CTR";
        case "Reference":
          return "REF";
        default:
          return String.Empty;
      }
    }
  }
}
