/*
 * Represents one NOL_CONTACT element with string, enum and boolean attributes plus a lazily
 * created contact-methods child. Two setters apply rules before writing. SameAsClientPrimary
 * stores true only when NOLContactDocExtensions.CanBeTheSameAsClientPrimary allows it. Primary
 * writes only when the value changes, and it moves the contact to the front of its siblings when
 * the contact becomes primary. Key is computed by NOLContactDocExtensions rather than stored.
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

  public class NOLContactDoc
    : XactDocContained, IMultiplePrimary, INOLContactDoc
  {
    #region Class members

    internal static readonly XMLTag TAG_NAME
      = XMLTagStrings.GetTag("NOL_CONTACT");
    internal static readonly XMLTag ATTR_TYPE
      = XMLTagStrings.GetTag("type");
    internal static readonly XMLTag ATTR_NAME
      = XMLTagStrings.GetTag("name");
    internal static readonly XMLTag ATTR_PRIMARY
      = XMLTagStrings.GetTag("isPrimary");
    internal static readonly XMLTag ATTR_SAME_AS_Client
      = XMLTagStrings.GetTag("sameAsClientPrimary");
    internal static readonly XMLTag ATTR_BEST_TIME_TO_CONTACT
      = XMLTagStrings.GetTag("bestTimeToContact");

    #endregion Class members

    #region Member variables

    /// <summary>
    /// Cached contact-methods wrapper, built on the first read of ContactMethods and cleared by
    /// DestroySubElements.
    /// </summary>
    private ContactMethodsDoc _contactMethods;

    #endregion Member variables

    #region Constructors

    public NOLContactDoc () : base (TAG_NAME)
    {}

    public NOLContactDoc ([NotNull] NOLContactDoc peer)
      : base (peer)
    {}

    public NOLContactDoc ([NotNull] XactDoc parent)
      : base (parent, TAG_NAME)
    {}

    #endregion Constructors

    protected override void DestroySubElements ()
    {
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


    /* Name */
    [NotNull]
    public string Name
    {
      [SchemaMethod (SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.STRING, Use = SchemaUsage.OPTIONAL, RequiresReview = true)]
      get { return ReadString (ATTR_NAME); }
      set { Write (ATTR_NAME, value); }
    }

    /* BestTimeToContact */
    public BestTimeToContactEnum BestTimeToContact
    {
      [SchemaMethod (SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.ENUM, Use = SchemaUsage.OPTIONAL, RequiresReview = true)]
      get
      {
        // The attribute holds the database string for the value;
        // BestTimeToContactList.BestTimeToContact converts it to the enum here, and the setter
        // converts it back with GetDbValue.
        return BestTimeToContactList.BestTimeToContact.GetEnumValue (ReadString (ATTR_BEST_TIME_TO_CONTACT));
      }

      set
      {
        Write (ATTR_BEST_TIME_TO_CONTACT, BestTimeToContactList.BestTimeToContact.GetDbValue (value));
      }
    }

    /* SameAsClientPrimary */
    /// <summary>
    /// Whether or not this contact is considered to be the same as the client's primary contact
    /// </summary>
    public bool SameAsClientPrimary
    {
      [SchemaMethod (SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.BOOL, Use = SchemaUsage.OPTIONAL, RequiresReview = true)]
      get { return ReadBool (ATTR_SAME_AS_Client); }
      set
      {
        // With value false the && short-circuits, so false is written without calling the check.
        // With value true the stored value is whatever CanBeTheSameAsClientPrimary returns, so
        // setting true can still leave the getter returning false.
        Write (ATTR_SAME_AS_Client, value &&
                                      NOLContactDocExtensions.CanBeTheSameAsClientPrimary(this));
      }
    }

    /* ContactMethods */
    public ContactMethodsDoc ContactMethods
    {
      // The getter and setter share one child: assigning copies value into it via Assign instead
      // of replacing the object.
      get { return _contactMethods ??
        (_contactMethods = new ContactMethodsDoc (this)); }
      set
      {
        ContactMethods.Assign (value);
      }
    }


    /* EleTag */
    protected override XMLTag EleTag
    {
      get { return TAG_NAME; }
    }

    public string Key { get {return NOLContactDocExtensions.Key(this);} }

    /* Primary */
    public bool Primary
    {
      [SchemaMethod (SchemaType = SchemaType.DATA,
        TypeOfData = TypeOfData.BOOL, Use = SchemaUsage.OPTIONAL, RequiresReview = true)]
      get { return ReadBool (ATTR_PRIMARY); }
      set
      {
        // Comparing with the current value first means that setting true on a contact that is
        // already primary neither rewrites the attribute nor moves the contact again.
        if (Primary != value)
        {
          // Set the attribute.
          Write (ATTR_PRIMARY, value);

          // If this is the new Primary, then move to the front.
          if (value)
          {
            // Clearing Primary only writes false; the contact keeps its position.
            MoveToFront ();
          }
        }
      }
    }

    IContactMethodsDoc INOLContactDoc.ContactMethods
    {
      get { return ContactMethods; }
    }
  }
}
