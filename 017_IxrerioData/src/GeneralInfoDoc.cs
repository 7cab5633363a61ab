/*
 * Maps a GeneralInfo XML element onto typed properties. Each property getter reads, and each
 * setter writes, one attribute of the element through the XactDoc base, keyed by an XMLTag taken
 * from XMLTagStrings. The class caches no values, so every get goes back to the element. The two
 * culture attributes are written only by the culture constructor and are then exposed read-only,
 * while the parent constructor creates the element under an existing XactDoc. The Date property is
 * also offered to IGeneralInfoDoc callers as a plain DateTime.
 */
using System;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using Core.Sys;

namespace Ixrerio.Data
{
  /// <summary>
  /// General Info element.
  /// </summary>
  public class GeneralInfoDoc : XactDoc, IGeneralInfoDoc
  {
    /// <summary>
    /// Returns the same tag that both constructors pass to the base class, so renaming the element
    /// means changing TAG_NAME alone.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Pulling out attribute constants to static variables to stop their repeated
    /// allocation.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GeneralInfo");
    /// <summary>
    /// These are the attribute keys for the properties below. Because they are static, each lookup
    /// runs once for the type rather than on every read or write.
    /// </summary>
    internal static readonly XMLTag ATTR_GUID = XMLTagStrings.GetTag("guid");
    internal static readonly XMLTag ATTR_PROJECT_ID = XMLTagStrings.GetTag("projectId");
    internal static readonly XMLTag ATTR_PROJECT_NAME = XMLTagStrings.GetTag("projectName");
    internal static readonly XMLTag ATTR_MFN = XMLTagStrings.GetTag("mfn");
    internal static readonly XMLTag ATTR_VENDOR_ID = XMLTagStrings.GetTag("vendorID");
    internal static readonly XMLTag ATTR_CARRIER_ID = XMLTagStrings.GetTag("carrierId");
    internal static readonly XMLTag ATTR_CARRIER_NAME = XMLTagStrings.GetTag("carrierName");
    internal static readonly XMLTag ATTR_SENDER_XNA = XMLTagStrings.GetTag("senderXNA");
    internal static readonly XMLTag ATTR_RECIPIENT_USER_ID = XMLTagStrings.GetTag("recipientsXM8UserId");
    internal static readonly XMLTag ATTR_VENDOR_NAME = XMLTagStrings.GetTag("vendorName");
    internal static readonly XMLTag ATTR_JALTEREL_VERSION = XMLTagStrings.GetTag("jalterelVersion");
    internal static readonly XMLTag ATTR_DATE_TIME = XMLTagStrings.GetTag("date");

    /// <summary>
    /// Unlike the static keys above, these two are instance fields, so each new object looks them
    /// up again. C# runs field initializers before the base constructor call, so both are set by
    /// the time the constructor body writes with them.
    /// </summary>
    public readonly XMLTag ATTR_USER_CULTURE = XMLTagStrings.GetTag("userCulture");
    public readonly XMLTag ATTR_VENDOR_CULTURE = XMLTagStrings.GetTag("vendorCulture");
    
    /// <summary>
    /// Callers holding IGeneralInfoDoc see a DateTime, while the class itself works in XWDateTime.
    /// A read unwraps Date.DateTime, and a write wraps the value in a new XWDateTime and stores it
    /// through the Date setter, so both views share the one date attribute.
    /// </summary>
    DateTime IGeneralInfoDoc.Date {
      get => Date.DateTime;
      set => Date = new XWDateTime( value );
    }

    /// <summary>
    /// Sets the guid attribute.
    /// </summary>
    public string Guid {
      // Schema metadata marks the attribute as a required string flagged for review. The same
      // mark, always with Use set to required, sits on every read/write property in this class.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_GUID );
      set => Write( ATTR_GUID, value );
    }

    /// <summary>
    /// Sets the project id attribute.
    /// </summary>
    public string ProjectID {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_PROJECT_ID );
      set => Write( ATTR_PROJECT_ID, value );
    }

    /// <summary>
    /// Sets the project name attribute.
    /// </summary>
    public string ProjectName {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_PROJECT_NAME );
      set => Write( ATTR_PROJECT_NAME, value );
    }

    /// <summary>
    /// Sets the MFN attribute.
    /// </summary>
    public string Mfn {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_MFN );
      set => Write( ATTR_MFN, value );
    }

    /// <summary>
    /// Sets the vendor id attribute.
    /// </summary>
    public string VendorID {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_VENDOR_ID );
      set => Write( ATTR_VENDOR_ID, value );
    }

    /// <summary>
    /// Sets the recipients ixrerio user id attribute.
    /// </summary>
    public string RecipientsXM8UserId {
      // This is the only schema mark in the class that leaves out RequiresReview.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required )]
      get => ReadString( ATTR_RECIPIENT_USER_ID );
      set => Write( ATTR_RECIPIENT_USER_ID, value );
    }

    /// <summary>
    /// Sets the sender XNA attribute.
    /// </summary>
    public string SenderXNA {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_SENDER_XNA );
      set => Write( ATTR_SENDER_XNA, value );
    }

    /// <summary>
    /// Sets the carrier ID attribute.
    /// </summary>
    public string CarrierID {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_CARRIER_ID );
      set => Write( ATTR_CARRIER_ID, value );
    }

    /// <summary>
    /// Sets the carrier name attribute.
    /// </summary>
    public string CarrierName
    {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview=true )]
      get => ReadString( ATTR_CARRIER_NAME );
      set => Write( ATTR_CARRIER_NAME, value );
    }

    /// <summary>
    /// Sets the vendor name attribute.
    /// </summary>
    public string VendorName {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_VENDOR_NAME );
      set => Write( ATTR_VENDOR_NAME, value );
    }

    /// <summary>
    /// Sets the jalterel version attribute.
    /// </summary>
    public string JalterelVersion {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_JALTEREL_VERSION );
      set => Write( ATTR_JALTEREL_VERSION, value );
    }

    /// <summary>
    /// Sets the date attribute
    /// </summary>
    public XWDateTime Date {
      // Declared as type_XWDateTime, which matches the XWDateTime value that ReadDateTime returns
      // here.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_XWDateTime, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadDateTime( ATTR_DATE_TIME );
      set => Write( ATTR_DATE_TIME, value );
    }

    /// <summary>
    /// Gets the user culture attribute.
    /// </summary>
    public string UserCulture => ReadString( ATTR_USER_CULTURE );

    /// <summary>
    /// Gets the vendor culture attribute.
    /// </summary>
    public string VendorCulture => ReadString( ATTR_VENDOR_CULTURE );

    /// <summary>
    /// Creates a new GeneralInfo element and writes both culture attributes onto it right away. The
    /// matching properties have no setters, so this is the only place in the class where they are
    /// written.
    /// </summary>
    public GeneralInfoDoc( string userCulture, string vendorCulture )
      : base( TAG_NAME ) {
      Write( ATTR_USER_CULTURE, userCulture );
      Write( ATTR_VENDOR_CULTURE, vendorCulture );
    }

    /// <summary>
    /// Creates the element under the given parent. Neither culture attribute is written here, so
    /// UserCulture and VendorCulture return whatever the element already holds.
    /// </summary>
    public GeneralInfoDoc( [NotNull] XactDoc parent )
      : base( parent, TAG_NAME ) { }
  }
}
