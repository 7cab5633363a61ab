/*
 * Base for the add and edit models, holding the fields shared by their constructors, Save and
 * ValidateFields. It also chooses the default address and phone types from the flags. Subclasses
 * must set _flags before asking for those defaults.
 */
using System;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Contact.Model
{
  public abstract class AddEditModel: IModel
  {
    /// <summary>
    /// Set by subclass constructors and read by the default-type methods below and by the sub-model
    /// setup.
    /// </summary>
    protected ContactFlags _flags;
    /// <summary>
    /// Passed to the table's add-or-update call so it can tell an update from a new insert.
    /// </summary>
    protected bool _isEdit;

    public ContactNameModel ContactNameInfoModel { get; set; }
    public CompanyNameModel CompanyNameInfoModel { get; set; }
    public string Name { get; set; }
    public string QuickCode { get; set; }
    public IXm8State StateDB { get; set; }
    public string Title { get; set; }
    public string Type { get; set; }
    public string XactnetAddress { get; set; }

    public abstract void Save(Action<string> onSaveComplete);

    public abstract void ValidateFields(Action<bool> onValidateComplete);

    protected void SetTitleAndSubTitle(string title)
    {
      this.Title = title;
    }

    /// <summary>
    /// The default-home-type flag picks the home type; otherwise business is the default, for both address and
    /// phone.
    /// </summary>
    protected virtual string GetDefaultAddressType()
    {
      return (FlagFunctions.IsFlagOn(this._flags, ContactFlags.DEFAULT_HOME_TYPE)) ? RS.CONTACT_HOME : RS.CONTACT_BUSINESS;
    }

    protected virtual string GetDefaultPhoneType()
    {
      // Uses the same flag test as the address type, so address and phone defaults always agree
      // unless a subclass overrides one of them.
      return (FlagFunctions.IsFlagOn(this._flags, ContactFlags.DEFAULT_HOME_TYPE)) ? RS.CONTACT_HOME : RS.CONTACT_BUSINESS;
    }

  }
}
