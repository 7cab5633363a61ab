/*
 * Represents one named region's settings as XML attributes, plus one SketchOptionsDoc child
 * element created on first read. Each property reads or writes one attribute tag through the base
 * ReadString, ReadLong, ReadBool and Write calls, so the values live in the document and not in
 * fields. Dates are stored as DateTime tick counts. GetKey returns Name, the same value
 * RegionSettingsContainerDoc.Contains compares against.
 */
namespace Ixrerio.Data
{
  using System;
  using Core.Sys;

  public class RegionSettingsDoc : XactDocContained
  {
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REGION_SETTINGS");
 
    #region fields

    /// <summary>
    /// Cached child; null until SketchOptionsDoc is first read, and null again after
    /// DestroySubElements.
    /// </summary>
    private SketchOptionsDoc _sketchOptionsDoc;
    /// <summary>
    /// Attribute tags; each property below reads and writes exactly one of these.
    /// </summary>
    private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
    private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");
    private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
    private static readonly XMLTag ATTR_CREATED = XMLTagStrings.GetTag("created");
    private static readonly XMLTag ATTR_MODIFIED = XMLTagStrings.GetTag("modified");
    private static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("default");
    private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
    private static readonly XMLTag ATTR_ZIP_START = XMLTagStrings.GetTag("zipStart");
    private static readonly XMLTag ATTR_ZIP_END = XMLTagStrings.GetTag("zipEnd");

    #endregion

    public RegionSettingsDoc()
      : base(TAG_NAME)
    {
    }

    public RegionSettingsDoc([NotNull] RegionSettingsDoc peer)
      : base(peer)
    {
    }

    public RegionSettingsDoc([NotNull] XactDoc parent)
      : base(parent, TAG_NAME)
    {
    }

    #region properties

    /// <summary>
    /// Name also serves as the key, so two regions with the same Name cannot be told apart by
    /// Contains.
    /// </summary>
    public string Name
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_NAME); }
      set { Write(ATTR_NAME, value); }
    }

    public string Description
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_DESCRIPTION); }
      set { Write(ATTR_DESCRIPTION, value); }
    }

    public string Notes
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_NOTES); }
      set { Write(ATTR_NOTES, value); }
    }

    /// <summary>
    /// Written as value.Ticks into a long attribute and rebuilt with new DateTime(ticks).
    /// DateTimeKind is not stored, so the value reads back as Unspecified, and a stored 0 reads
    /// back as DateTime.MinValue.
    /// </summary>
    public DateTime Created
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return new DateTime(ReadLong(ATTR_CREATED)); }
      set { Write(ATTR_CREATED, value.Ticks); }
    }

    /// <summary>
    /// Uses the same tick encoding as Created.
    /// </summary>
    public DateTime Modified
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return new DateTime(ReadLong(ATTR_MODIFIED)); }
      set { Write(ATTR_MODIFIED, value.Ticks); }
    }

    public string Country
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_COUNTRY); }
      set { Write(ATTR_COUNTRY, value); }
    }

    /// <summary>
    /// Kept as a string, so any leading zeros survive the round trip; nothing here compares
    /// ZipStart with ZipEnd.
    /// </summary>
    public string ZipStart
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_ZIP_START); }
      set { Write(ATTR_ZIP_START, value); }
    }

    public string ZipEnd
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_ZIP_END); }
      set { Write(ATTR_ZIP_END, value); }
    }

    /// <summary>
    /// Backed by the "default" attribute.
    /// </summary>
    public bool IsDefaultRegion
    {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadBool(ATTR_DEFAULT); }
      set { Write(ATTR_DEFAULT, value); }
    }

    /// <summary>
    /// The getter creates the child with this document as parent on first use. The setter reads the
    /// getter first, so there is always a child to Assign into, and the cached instance is never
    /// replaced.
    /// </summary>
    public SketchOptionsDoc SketchOptionsDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
      get
      {
        if (_sketchOptionsDoc == null)
        {
          _sketchOptionsDoc = new SketchOptionsDoc(this);
        }
        return _sketchOptionsDoc;
      }
      set { SketchOptionsDoc.Assign(value); }
    }

    #endregion

    #region methods

    /// <summary>
    /// Drops only the cached SketchOptionsDoc reference; the next read of the property creates a
    /// new child.
    /// </summary>
    protected override void DestroySubElements()
    {
      _sketchOptionsDoc = null;
    }

    public override string GetKey()
    {
      return Name;
    }

    #endregion
  }
}
