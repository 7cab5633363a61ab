/*
 * Holds the NOL_CONTACTS element and exposes a primary and a secondary NOLContactDoc child. Both
 * are found in an XactDocMultipleWithPrimary view whose delegates route lookup, insertion and
 * removal to this doc's own child methods. A missing contact is created and appended when it is
 * first requested. The public getters pass the private find-or-create methods to
 * NOLContactsDocExtensions, and the setters copy into the resulting child with Assign.
 */
using Core.Sys;
using Core.Sys.Certs;
using Core.Sys.Log;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Jalterel.Core.Project.Email;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Projects;

namespace Ixrerio.Data.ClaimDoc
{

  public class NOLContactsDoc : XactDoc, INOLContactsDoc
  {
    #region Class members

    internal static readonly XMLTag TAG_NAME
      = XMLTagStrings.GetTag("NOL_CONTACTS");

    #endregion Class members

    #region Member variables

    private XactDocMultipleWithPrimary<NOLContactDoc> _contacts;

    #endregion Member variables

    #region Constructors

    public NOLContactsDoc ()
      : base (TAG_NAME)
    {
    }

    public NOLContactsDoc (NOLContactsDoc peer)
      : base (peer)
    {
    }

    public NOLContactsDoc ([NotNull] XactDoc parent)
      : base (parent, TAG_NAME)
    {
    }

    #endregion Constructors

    protected override void DestroySubElements ()
    {
      _contacts = null;
    }

    /* Contacts */
    private XactDocMultipleWithPrimary<NOLContactDoc> Contacts
    {
      get
      {
        // The view is built once and cached; each delegate forwards to the matching child
        // operation on this doc, passing the tag it is given.
        return _contacts ?? (_contacts = new XactDocMultipleWithPrimary<NOLContactDoc>(
          //getNthDoc
          (n, tag) => GetNthChildCheckTag (n, tag),
          //removeDoc
          doc => this.Remove(doc),
          //getFirstDoc
          tag => GetFirstChildCheckTag (tag),
          //getNextDoc
          (doc, tag) => GetNextChildCheckTag (doc, tag),
          //addBefore
          (doc, before) => this.AddChildBefore (doc, before),
          //appendChild
          doc => this.AppendChild (doc)));
      }
    }

    /// <summary>
    /// Remove the specified IMultiple doc (only because XactDoc.RemoveChild
    /// does not match interface IMultiple.Remove).
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    private bool Remove (XactDoc doc)
    {
      RemoveChild (doc, null);
      return true;
    }

    private NOLContactDoc GetPrimary ()
    {
      NOLContactDoc result;
      // The primary lookup comes from the view; when none is found a fresh contact is appended, so
      // reading the primary on an empty list adds a child.
      if (Contacts.GetPrimary(out result))
        return result;
      result = new NOLContactDoc();
      ((XactDocMultiple<NOLContactDoc>)Contacts).Add(result);
      return result;
    }

    private NOLContactDoc GetSecondary ()
    {
      NOLContactDoc result;
      // The secondary is looked up by the key "Secondary"; when it is missing, this method adds a
      // new contact without setting any attributes on it.
      if (((XactDocMultiple<NOLContactDoc>)Contacts).GetDoc("Secondary", out result))
        return result;
      result = new NOLContactDoc();
      ((XactDocMultiple<NOLContactDoc>)Contacts).Add(result);
      return result;
    }

    #region Public interface

    /* PrimaryContact */
    public NOLContactDoc PrimaryContact
    {
      get { return NOLContactsDocExtensions.GetPrimaryWithAttributesSet(this, GetPrimary); }
      // The getter runs first, so assigning to an empty list creates the contact and then copies
      // value into it.
      set { ((XactDoc)PrimaryContact).Assign (value); }
    }

    /* SecondaryContact */
    public NOLContactDoc SecondaryContact
    {
      get { return NOLContactsDocExtensions.GetSecondaryWithAttributesSet(this, GetSecondary); }
      set { ((XactDoc)SecondaryContact).Assign (value); }
    }

    #endregion Public interface

    INOLContactDoc INOLContactsDoc.PrimaryContact
    {
      get { return PrimaryContact; }
    }

    INOLContactDoc INOLContactsDoc.SecondaryContact
    {
      get { return SecondaryContact; }
    }
  }
}
