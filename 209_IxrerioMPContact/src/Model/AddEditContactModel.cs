/*
 * Holds the add-or-edit state for a contact of a given type, which may come with or without an
 * existing document. The type enum is stored as a string in Type and converted back whenever the
 * sub-models, the short-code switch or the save call need it. The constructor copies the name,
 * quick code, address and position from the document when there is one. It then builds name and
 * details sub-models that share the same document reference. ValidateFields writes the name model
 * back first and then the details model, and only reports success once the details model calls
 * back. Save serialises the document and sends it to the contact table's async add-or-update.
 */
using System;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Contact;
using Core.Data.Res;

namespace Ixrerio.MP.Contact.Model
{
  public class AddEditContactModel: AddEditModel
  {
    private ContactDoc _contact;

    public ContactDoc Contact
    {
      get
      {
        return this._contact;
      }
      set
      {
        this._contact = value;
      }
    }
    public ContactNameModel ContactNameInfoModel { get; set; }
    public ContactDetailsModel ContactDetailsModel { get; set; }
    public AddressesDoc Addresses { get; set; }
    public ContactMethodsDoc ContactMethods { get; set; }
    public string Position { get; set; }

    public AddEditContactModel(ContactTypeEnum type, string title, IXm8State state, ContactDoc contactDoc, ContactFlags flags)
    {
      this.Type = ContactType.TypeToString(type);
      this.StateDB = state;
      // The document may be null; it is passed to the sub-models as is, and Name, QuickCode and
      // the other fields keep their defaults.
      _contact = contactDoc;
      // Edit mode means a document with a non-empty name exists; a null document, or one whose
      // Name is empty, is treated as adding.
      _isEdit = (_contact != null && _contact.Name.Length != 0);
      if (_contact != null)
      {
        this.Name = _contact.Name;
        this.QuickCode = _contact.QuickCode;
        this.XactnetAddress = _contact.XactNetAddress;
        this.Position = _contact.Position;
      }
      // _flags is set before InitContactControls because the default address and phone types and
      // the forEstimate checks read it.
      _flags = flags;
      SetTitleAndSubTitle(title);
      InitContactControls();
    }

    #region Init

    private void InitContactControls()
    {
      this.ContactNameInfoModel = new ContactNameModel(false);
      // The name sub-model always gets SL_INSERTING (the control is creating or editing a smart-list
      // entry), not the caller's flags; only forEstimate is passed through from _flags.
      this.ContactNameInfoModel.Initialize(ContactType.StringToType(this.Type), _contact,
        GetDefaultAddressType(), GetDefaultPhoneType(), this.StateDB, ContactFlags.SL_INSERTING,
        FlagFunctions.IsFlagOn(this._flags, ContactFlags.forEstimate));
      this.ContactDetailsModel = new ContactDetailsModel();
      this.ContactDetailsModel.Initialize(this.StateDB, _contact, GetNagMemType(),
        FlagFunctions.IsFlagOn(this._flags, ContactFlags.forEstimate));
    }

    #endregion
    #region Save

    public override void Save(Action<string> onSaveComplete)
    {
      var data = new ContactDocData();
      if (!data.FromDoc(this._contact))
      {
        if (onSaveComplete != null)
          onSaveComplete(RS.COULD_NOT_SAVE_XML);
        return;
      }
      this.StateDB.Xm8Tables.Contact.AddOrUpdateIfValidAsync(ContactType.StringToType(this.Type), this._isEdit, this.QuickCode, data, onSaveComplete);
    }

    public override void ValidateFields(Action<bool> onComplete)
    {
      if (this.ContactNameInfoModel.ValidateFields(true))
      {
        this.ContactNameInfoModel.SaveInformation();
        // Completion comes through the details model's callback, so it may be asynchronous; the
        // wasSaved value is ignored and true is always reported.
        this.ContactDetailsModel.SaveInformation((bool wasSaved) =>
        {
          onComplete(true);
        });
        return;
      }
      // A failed name check skips both SaveInformation calls, so nothing is written back.
      onComplete(false);
    }

    private string GetNagMemType()
    {
      // Client and St0 both map to "CLM", and Contact maps to "CNT"; any other type yields an
      // empty string.
      switch (ContactType.StringToType(this.Type))
      {
        case ContactTypeEnum.Client:
          return "CLM";
        case ContactTypeEnum.St0:
          return "CLM";
        case ContactTypeEnum.Contact:
          return "CNT";
        default:
          return string.Empty;
      }
    }
    #endregion
  }
}
