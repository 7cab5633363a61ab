using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
  /// <summary>
  /// Represents an aerial image imported into the user's project.
  /// </summary>
  public partial class AerialImageDoc : XactDocContained
  {
    #region Static Locals

    /// <summary>
    /// Element name under which each aerial image is stored in the project document.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AERIAL");

    private static readonly XMLTag ATTR_PROVIDER = XMLTagStrings.GetTag("provider");
    private static readonly XMLTag ATTR_PROVIDER_ID = XMLTagStrings.GetTag("providerId");
    private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("grpID");
    private static readonly XMLTag ATTR_BILLABLE = XMLTagStrings.GetTag("billable");
    private static readonly XMLTag ATTR_DATE_IMPORTED = XMLTagStrings.GetTag("imported");
    private static readonly XMLTag ATTR_REPLACED = XMLTagStrings.GetTag("replaced");

    /// <summary>
    /// Provider IDs are compared as exact strings, so "1002" matches but " 1002" or 1002 stored
    /// differently would not.
    /// </summary>
    public const string PROVIDER_ID_PICTOMETRY = "1001";
    public const string PROVIDER_ID_BING = "1002";
    public const string PROVIDER_ID_GOOGLE = "1003";
    public const string PROVIDER_ID_BLUESKY = "1004";
    /// <summary>
    /// No constant is defined for "1005"; it is not treated specially by any code shown here.
    /// </summary>
    public const string PROVIDER_ID_AERIAL_SKETCH = "1006";

    #endregion
    #region Construtor

    public AerialImageDoc()
        : base(TAG_NAME) { }

    public AerialImageDoc(AerialImageDoc peer) : base(peer) { }

        #endregion
    #region Properties

    /// <summary>
    /// The provider that we downloaded the aerial image from.
    /// </summary>
    public string Provider
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadString(ATTR_PROVIDER); }
      set { Write(ATTR_PROVIDER, value); }
    }

    /// <summary>
    /// The WelmeMex ID of the aerial image provider that we downloaded the image from.
    /// </summary>
    public string ProviderID
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_string,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadString(ATTR_PROVIDER_ID); }
      set { Write(ATTR_PROVIDER_ID, value); }
    }

    /// <summary>
    /// The id of the group that this aerial image depends on. Aerial images with the same group ID will
    /// be loaded from the same source file.
    /// </summary>
    public int GroupID
    {
      // Images that share a group ID load from the same source file, so changing one image's group
      // can detach it from its siblings.
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_integer,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadInt(ATTR_GROUP_ID); }
      set { Write(ATTR_GROUP_ID, value); }
    }

    /// <summary>
    /// Indicates whether this aerial image was charged as an extra imagery cost when imported.
    /// </summary>
    public bool Billable
    {
      // Records whether the import was charged as extra imagery, not whether it may be charged
      // again.
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_xbool,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadBool(ATTR_BILLABLE); }
      set { Write(ATTR_BILLABLE, value); }
    }

    /// <summary>
    /// The date that the image was imported.
    /// </summary>
    public XWDateTime DateImported
    {
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_XWDateTime,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadDateTime(ATTR_DATE_IMPORTED); }
      set { Write(ATTR_DATE_IMPORTED, value); }
    }

    /// <summary>
    /// Indicates whether this aerial image has been replaced.
    /// </summary>
    public bool Replaced
    {
      // A replaced image stays in the document with this flag set rather than being removed.
      [SchemaMethod(
        SchemaType = SchemaType.Attribute,
        TypeOfData = TypeOfData.type_xbool,
        Use = SchemaUsage.optional,
        RequiresReview = true)]
      get { return ReadBool(ATTR_REPLACED); }
      set { Write(ATTR_REPLACED, value); }
    }

    #endregion
    #region Public Functions

    /// <summary>
    /// True only for the Bing and Google provider IDs; null, empty or any other ID, including
    /// Pictometry, BlueSky and Aerial Sketch, returns false.
    /// </summary>
    public static bool IsNonTransferableProvider(string providerID)
    {
      // Uses string equality, so the comparison is case- and whitespace-sensitive.
      return (((providerID == PROVIDER_ID_BING) || (providerID == PROVIDER_ID_GOOGLE)));
    }

    #endregion
  }
}
