using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Sys;
using Core.Sys.NoRes;

namespace Ixrerio.Data
{
  /// <summary>
  /// Class that represents an Insured Info instance.
  /// </summary>
  public class InsuredInfoDoc : XactDoc
  {
    /// <summary>
    /// InsuredInfoDoc holds the insured party's attributes and owns a single LossAddress child
    /// element.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Pulling out attribute constants to static variables to stop their repeated
    /// allocation.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("InsuredInfo");
    /// <summary>
    /// These are attribute tags even though they use the TAG_ prefix; they are read and written
    /// with ReadString and Write.
    /// </summary>
    internal static readonly XMLTag TAG_CONTACT_NAME = XMLTagStrings.GetTag("name");
    internal static readonly XMLTag TAG_HOME_PHONE = XMLTagStrings.GetTag("homePhone"); //Home Phone
    internal static readonly XMLTag TAG_CELL_PHONE = XMLTagStrings.GetTag("cellPhone"); //Cell Phone
    internal static readonly XMLTag TAG_BUSINESS_PHONE = XMLTagStrings.GetTag("businessPhone"); //Business Phone

    /// <summary>
    /// Cached child element, created on first access and cleared in DestroySubElements.
    /// </summary>
    LossAddressDoc _lossAddress;

    /// <summary>
    /// Returns or instantiates the loss address doc, if needed.
    /// </summary>
    [NotNull]
    public LossAddressDoc LossAddressDoc
    {
      // Lazy creation: the first read makes a LossAddressDoc with this document as its parent.
      // Because the property is marked NotNull, reading it never returns null.
      get => _lossAddress ?? ( _lossAddress = new LossAddressDoc( this ) );
      // The setter never replaces the cached child. It copies the given document into the existing
      // one with Assign, which also creates the child first if needed.
      set => LossAddressDoc.Assign( value );
    }

    /// <summary>
    /// Sets the name attribute
    /// </summary>
    public string Name {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( TAG_CONTACT_NAME );
      set => Write( TAG_CONTACT_NAME, value );
    }

    /// <summary>
    /// Gets or sets the home phone number attribute.
    /// </summary>
    public string HomePhone {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( TAG_HOME_PHONE );
      set => Write( TAG_HOME_PHONE, value );
    }

    /// <summary>
    /// Gets or sets the cell phone number attribute.
    /// </summary>
    public string CellPhone {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( TAG_CELL_PHONE );
      set => Write( TAG_CELL_PHONE, value );
    }

    /// <summary>
    /// Gets or sets the business phone number attribute.
    /// </summary>
    public string BusinessPhone {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( TAG_BUSINESS_PHONE );
      set => Write( TAG_BUSINESS_PHONE, value );
    }

    public InsuredInfoDoc()
      : base( TAG_NAME ) { }

    public InsuredInfoDoc( [NotNull] InsuredInfoDoc peer )
      : base( peer ) { }

    public InsuredInfoDoc( [NotNull] XactDoc parent )
      : base( parent, TAG_NAME ) { }

    /// <summary>
    /// Drops the cached child, so the next read of LossAddressDoc builds a fresh one under this
    /// document instead of keeping a stale reference.
    /// </summary>
    protected override void DestroySubElements() {
      _lossAddress = null;
    }
  }

  /// <summary>
  /// This is the sub-element of the InsuredInfoDoc
  /// </summary>
  public class LossAddressDoc : XactDoc
  {
    /// <summary>
    /// LossAddressDoc is the child of InsuredInfoDoc that holds the loss location. Every attribute
    /// in it is optional.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Pulling out attribute constants to static variables to stop their repeated
    /// allocation.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("LossAddress");
    internal static readonly XMLTag ATTR_STREET1 = XMLTagStrings.GetTag("street1"); //Address Line 1
    internal static readonly XMLTag ATTR_STREET2 = XMLTagStrings.GetTag("street2"); //Address Line 2
    internal static readonly XMLTag ATTR_STREET3 = XMLTagStrings.GetTag("street3"); //Address Line 3
    internal static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city"); //City
    internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state"); //State
    internal static readonly XMLTag ATTR_POSTAL = XMLTagStrings.GetTag("postal"); //Zip Code
    internal static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country"); //Country
    /// <summary>
    /// Latitude and longitude are read and written as doubles, although the schema attribute
    /// declares them as STRING.
    /// </summary>
    internal static readonly XMLTag ATTR_LATITUDE = XMLTagStrings.GetTag("latitude");
    internal static readonly XMLTag ATTR_LONGITUDE = XMLTagStrings.GetTag("longitude");

    /// <summary>
    /// Creates a standalone element under TAG_NAME that belongs to no parent document.
    /// </summary>
    public LossAddressDoc()
      : base( TAG_NAME ) { }

    /// <summary>
    /// Builds from an existing peer; the base class decides what is carried over.
    /// </summary>
    public LossAddressDoc( [NotNull] LossAddressDoc peer )
      : base( peer ) { }

    /// <summary>
    /// This is the constructor used by InsuredInfoDoc.LossAddressDoc to attach the child to its
    /// owner.
    /// </summary>
    public LossAddressDoc( [NotNull] XactDoc parent )
      : base( parent, TAG_NAME ) { }

    /// <summary>
    /// Sets the street 1 attribute.
    /// </summary>
    public string Street1 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET1 );
      set => Write( ATTR_STREET1, value );
    }

    /// <summary>
    /// Sets the street 2 attribute.
    /// </summary>
    public string Street2 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET2 );
      set => Write( ATTR_STREET2, value );
    }

    /// <summary>
    /// Sets the street 3 attribute.
    /// </summary>
    public string Street3 {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STREET3 );
      set => Write( ATTR_STREET3, value );
    }

    /// <summary>
    /// Sets the city attribute.
    /// </summary>
    public string City {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_CITY );
      set => Write( ATTR_CITY, value );
    }

    /// <summary>
    /// Sets the state attribute.
    /// </summary>
    public string State {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_STATE );
      set => Write( ATTR_STATE, value );
    }

    /// <summary>
    /// Sets the postal attribute.
    /// </summary>
    public string Postal {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_POSTAL );
      set => Write( ATTR_POSTAL, value );
    }

    /// <summary>
    /// Sets the country attribute.
    /// </summary>
    public string Country {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadString( ATTR_COUNTRY );
      set => Write( ATTR_COUNTRY, value );
    }

    /// <summary>
    /// Gets or sets the Latitude of Address.
    /// </summary>
    public double Latitude {
      // Declared as STRING in the schema although the value is a double, so the text form comes
      // from Write's double formatting.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadDouble( ATTR_LATITUDE );
      // When the attribute is absent, the getter gives ReadDouble's default.
      set => Write( ATTR_LATITUDE, value );
    }

    /// <summary>
    /// Gets or sets the Longitude of Address.
    /// </summary>
    public double Longitude {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true )]
      get => ReadDouble( ATTR_LONGITUDE );
      set => Write( ATTR_LONGITUDE, value );
    }
  }
}
