/*
 * Maps a VendorContact element onto string properties for a contact's name, phone, email and
 * postal address. Each getter reads, and each setter writes, one attribute through the base class,
 * using XMLTag keys looked up once for the type. The class derives from VendorFieldDoc rather than
 * directly from XactDoc. Its three constructors decide how the element comes to exist: standalone,
 * built from a peer, or created under a parent.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
  /// <summary>
  /// Vendor contact element of the estimate.
  /// </summary>
  public class VendorContactDoc : VendorFieldDoc
  {
    /// <summary>
    /// Returns the same tag that the standalone and parent constructors give to the base class.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Pulling out attribute constants to static variables to stop their repeated
    /// allocation.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VendorContact");
    /// <summary>
    /// The street, city, state, postal and country keys use the same attribute names as the keys in
    /// LossAddressDoc. They are separate fields, though, so changing one class's set leaves the
    /// other's untouched.
    /// </summary>
    internal static readonly XMLTag ATTR_CONTACT_NAME = XMLTagStrings.GetTag("contactName");
    internal static readonly XMLTag ATTR_PHONE = XMLTagStrings.GetTag("phone");
    internal static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");
    internal static readonly XMLTag ATTR_STREET1 = XMLTagStrings.GetTag("street1");
    internal static readonly XMLTag ATTR_STREET2 = XMLTagStrings.GetTag("street2");
    internal static readonly XMLTag ATTR_STREET3 = XMLTagStrings.GetTag("street3");
    internal static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
    internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
    internal static readonly XMLTag ATTR_POSTAL = XMLTagStrings.GetTag("postal");
    internal static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");

    /// <summary>
    /// Sets the name attribute
    /// </summary>
    public string Name {
      // Name is the only attribute marked required in this element; every other property below is
      // marked optional.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_CONTACT_NAME );
      set => Write( ATTR_CONTACT_NAME, value );
    }

    /// <summary>
    /// Sets the phone attribute
    /// </summary>
    public string Phone {
      // Optional string, flagged for review, and the same schema mark repeats on each remaining
      // contact and address property.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_PHONE );
      set => Write( ATTR_PHONE, value );
    }

    /// <summary>
    /// Sets the email attribute
    /// </summary>
    public string Email {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_EMAIL );
      set => Write( ATTR_EMAIL, value );
    }

    /// <summary>
    /// Sets the street 1 attribute
    /// </summary>
    public string Street1 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET1 );
      set => Write( ATTR_STREET1, value );
    }

    /// <summary>
    /// Sets the street2 attribute
    /// </summary>
    public string Street2 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET2 );
      set => Write( ATTR_STREET2, value );
    }

    /// <summary>
    /// Sets the street3 attribute
    /// </summary>
    public string Street3 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET3 );
      set => Write( ATTR_STREET3, value );
    }

    /// <summary>
    /// Sets the city attribute
    /// </summary>
    public string City {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_CITY );
      set => Write( ATTR_CITY, value );
    }

    /// <summary>
    /// Sets the state attribute
    /// </summary>
    public string State {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STATE );
      set => Write( ATTR_STATE, value );
    }

    /// <summary>
    /// Sets the postal attribute
    /// </summary>
    public string Postal {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_POSTAL );
      set => Write( ATTR_POSTAL, value );
    }

    /// <summary>
    /// Sets the country attribute
    /// </summary>
    public string Country {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_COUNTRY );
      set => Write( ATTR_COUNTRY, value );
    }

    /// <summary>
    /// Creates a standalone element with no parent, named by TAG_NAME.
    /// </summary>
    public VendorContactDoc()
      : base( TAG_NAME ) { }

    /// <summary>
    /// Hands the peer to the base constructor. Unlike the other two constructors, it passes no tag
    /// of its own.
    /// </summary>
    public VendorContactDoc( [NotNull] VendorContactDoc peer )
      : base( peer ) { }

    /// <summary>
    /// Creates the element under an existing XactDoc parent, using this class's tag.
    /// </summary>
    public VendorContactDoc( [NotNull] XactDoc parent )
      : base( parent, TAG_NAME ) { }
  }
}
