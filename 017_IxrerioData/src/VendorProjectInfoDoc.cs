/*
 * Maps the ProjectInfo element of an estimate onto typed properties: three claim strings, three
 * dates and one flag. Each value is read and written as an attribute through the XactDoc base,
 * with XMLTag keys looked up once for the type. Dates go through ReadDateTime as XWDateTime
 * values, and the flag goes through ReadBool. The class caches nothing, so every get reads the
 * element again.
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
  /// Section of the estimate that holds the Project Information.
  /// </summary>
  public class VendorProjectInfoDoc : XactDoc
  {
    /// <summary>
    /// The element is named ProjectInfo rather than after the class, and TAG_NAME is the only place
    /// that name is set.
    /// </summary>
    protected override XMLTag EleTag => TAG_NAME;

    /// <summary>
    /// Pulling out attribute constants to static variables to stop their repeated
    /// allocation.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ProjectInfo");
    /// <summary>
    /// Each key here is used by exactly one property below.
    /// </summary>
    internal static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("claimNumber");
    internal static readonly XMLTag ATTR_FILE_NUM = XMLTagStrings.GetTag("fileNumber");
    internal static readonly XMLTag ATTR_TYPE_OF_LOSS = XMLTagStrings.GetTag("typeOfLoss");
    internal static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
    internal static readonly XMLTag ATTR_DATE_CREATED = XMLTagStrings.GetTag("dateCreated");
    internal static readonly XMLTag ATTR_DATE_COMPLETED = XMLTagStrings.GetTag("dateCompleted");
    internal static readonly XMLTag ATTR_CUMULATIVE_OANDP = XMLTagStrings.GetTag("cumulativeOAndP");


    /// <summary>
    /// Sets the Claim Number attribute.
    /// </summary>
    public string ClaimNum {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_CLAIM_NUM );
      set => Write( ATTR_CLAIM_NUM, value );
    }

    /// <summary>
    /// Sets the File Number attribute.
    /// </summary>
    public string FileNum {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_FILE_NUM );
      set => Write( ATTR_FILE_NUM, value );
    }

    /// <summary>
    /// Sets the Loss Type attribute.
    /// </summary>
    public string TypeOfLoss {
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_string, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadString( ATTR_TYPE_OF_LOSS );
      set => Write( ATTR_TYPE_OF_LOSS, value );
    }

    /// <summary>
    /// Sets the Loss Date attribute.
    /// </summary>
    public XWDateTime DateOfLoss {
      // All three dates are declared type_date in the schema, while GeneralInfoDoc marks its date
      // as type_XWDateTime, even though every one of them is read as an XWDateTime.
      [SchemaMethod( SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_date, Use = Core.Sys.SchemaUsage.required, RequiresReview = true )]
      get => ReadDateTime( ATTR_DATE_OF_LOSS );
      set => Write( ATTR_DATE_OF_LOSS, value );
    }

    /// <summary>
    /// Sets the create date attribute.
    /// </summary>
    public XWDateTime DateCreated
    {
      [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_date, Use = Core.Sys.SchemaUsage.required, RequiresReview = true)]
      get => ReadDateTime(ATTR_DATE_CREATED);
      set => Write(ATTR_DATE_CREATED, value);
    }

    /// <summary>
    /// Sets the completed date attribute.
    /// </summary>
    public XWDateTime DateCompleted
    {
      [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_date, Use = Core.Sys.SchemaUsage.required, RequiresReview = true)]
      get => ReadDateTime(ATTR_DATE_COMPLETED);
      set => Write(ATTR_DATE_COMPLETED, value);
    }

    /// <summary>
    /// Sets the O&amp;P mode attribute.
    /// </summary>
    public bool CumulativeOAndP
    {
      // This is the only optional attribute in the element. It is typed type_xbool in the schema
      // and read back as a bool.
      [SchemaMethod(SchemaType = Core.Sys.SchemaType.Attribute, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = Core.Sys.SchemaUsage.optional, RequiresReview = true)]
      get => ReadBool(ATTR_CUMULATIVE_OANDP);
      set => Write(ATTR_CUMULATIVE_OANDP, value);
    }

    /// <summary>
    /// Creates a new element with no parent, named by TAG_NAME.
    /// </summary>
    public VendorProjectInfoDoc()
      : base( TAG_NAME ) { }

    /// <summary>
    /// Built from another VendorProjectInfoDoc through the base peer constructor, with no tag of
    /// its own.
    /// </summary>
    public VendorProjectInfoDoc( [NotNull] VendorProjectInfoDoc peer )
      : base( peer ) { }

    /// <summary>
    /// Creates the element under the given parent, using this class's tag.
    /// </summary>
    public VendorProjectInfoDoc( [NotNull] XactDoc parent )
      : base( parent, TAG_NAME ) { }
  }
}
