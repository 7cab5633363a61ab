/*
 * Represents one ADJUSTER element with type and name attributes, plus an address and a set of
 * contact methods held as child docs. Both children are created on the first read of their
 * property and cached in fields; DestroySubElements drops those caches so the next read builds new
 * wrappers. The setters for the children copy the given doc into the existing child through Assign
 * rather than swapping the child object. The interface members hand out the same concrete children
 * under their interface types.
 */
using Core.Sys;
using Core.Sys.Certs;
using Core.Sys.Log;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Jalterel.Core.Project.Email;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ClaimDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{

  public class NOLAdjusterDoc : XactDoc, IMultiple, INOLAdjusterDoc
  {
    #region Class members

    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag ("ADJUSTER");
    internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
    internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag ("name");

    internal static readonly string
      ForwardedAdjusterType = "forwardedAdjuster";

    internal static readonly string ECAdjusterType = "ecAdjuster";

    #endregion Class members

    #region Member variables

    /// <summary>
    /// Cached child wrappers; each is null until the matching property is first read.
    /// </summary>
    private AddressDoc _address;
    private ContactMethodsDoc _contactMethods;

    #endregion Member variables

    #region Constructors

    public NOLAdjusterDoc ()
      : base (TAG_NAME)
    {
    }

    public NOLAdjusterDoc ([NotNull] NOLAdjusterDoc peer)
      : base (peer)
    {
    }

    public NOLAdjusterDoc ([NotNull] XactDoc parent)
      : base (parent, TAG_NAME)
    {
    }

    #endregion Constructors


    protected override void DestroySubElements ()
    {
      _address = null;
      _contactMethods = null;
    }

    /* Type */
    [NotNull]
    public string Type
    {
      [SchemaMethod (
        SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.STRING,
        Use = SchemaUsage.OPTIONAL,
        RequiresReview = true)]
      get { return ReadString (ATTR_TYPE); }
      set { Write (ATTR_TYPE, value); }
    }

    /* Key */
    public string Key {get { return NOLAdjusterDocExtensions.Key(this); }}

    /* Name */
    [NotNull]
    public string Name
    {
      [SchemaMethod (
        SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.STRING,
        Use = SchemaUsage.OPTIONAL,
        RequiresReview = true)]
      get { return ReadString (ATTR_NAME); }
      set { Write (ATTR_NAME, value); }
    }

    /* Contact Methods */
    public ContactMethodsDoc ContactMethods
    {
      get { return _contactMethods ?? 
        (_contactMethods = new ContactMethodsDoc (this)); }
      // Reading ContactMethods here creates the child if needed, and then its content is replaced
      // by value.
      set { ContactMethods.Assign (value); }
    }

    /* Address */
    public AddressDoc Address
    {
      get
      {
        return _address ?? (_address = new AddressDoc (this));
      }
      // The cast calls the XactDoc Assign on the address child, which the getter creates on
      // demand.
      set { ((XactDoc)Address).Assign (value); }
    }

    /* EleTag */
    protected override XMLTag EleTag { get { return TAG_NAME; } }


    IContactMethodsDoc INOLAdjusterDoc.ContactMethods
    {
      get { return ContactMethods; }
    }

    IAddressDoc INOLAdjusterDoc.Address
    {
      get { return Address; }
    }

  }
}
