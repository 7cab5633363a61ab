using Core.Sys;
using System;

namespace Sketch.Interface {

  /// <summary>
  /// Sketch Document element Underlay Image for a specific underlay image identified
  /// by an ID delimited attribute "id".  The image is stored as a Byte Array attribute.
  /// </summary>
  public class SketchUnderlayImageDoc : XactDoc {

    /// <summary>
    /// Attribute tag string values.
    /// </summary>
    private const string ID_PREFIX = "SKI";

    /// <summary>
    /// Element TagName.
    /// </summary>
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMAGE");

    /// <summary>
    /// Attribute tag names.
    /// </summary>
    private static readonly XMLTag ATTR_IMAGE = XMLTagStrings.GetExternalFileTag("image");
    private static readonly XMLTag ATTR_GROUP_ID = XMLTagStrings.GetTag("grpID");
    private static readonly XMLTag ATTR_LATITUDE = XMLTagStrings.GetTag("latitude");
    private static readonly XMLTag ATTR_LONGITUDE = XMLTagStrings.GetTag("longitude");
    private static readonly XMLTag ATTR_HEADING = XMLTagStrings.GetTag("heading");
    private static readonly XMLTag ATTR_EXCLUDE_FROM_REPORTS = XMLTagStrings.GetTag("excludeFromReports");

    /// <summary>
    /// Default Sketch Underlay Image constructor.
    /// </summary>
    public SketchUnderlayImageDoc() : base(TAG_NAME) {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="peer"></param>
    public SketchUnderlayImageDoc(SketchUnderlayImageDoc peer) : base(peer) {
    }

    /// <summary>
    /// Constructor with parent and element tag name.
    /// </summary>
    /// <param name="parent"></param>
    public SketchUnderlayImageDoc(XactDoc parent) : base(parent, TAG_NAME) {
    }

    /// <value>Sketch Underlay Image EleTag property</value>
    protected override XMLTag EleTag {
      get {
        return (TAG_NAME);
      }
    }

    /// <summary>
    /// Assign routine for interlocking document symmetry.
    /// </summary>
    /// <param name="peer"></param>
    public void Assign(SketchUnderlayImageDoc peer) {
      // Assigns through the base document, so all attributes, the image included, follow the peer.
      base.Assign(peer);
    }

    /// <value>
    /// Integer ID of an SKI0 to SKIn attribute which is the real ID of the underlay image.
    /// </value>
    public long UnderlayID {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Pattern = "SKI[0-9]+", Use = SchemaUsage.required, RequiresReview = true)]
      get {
        // The attribute holds the prefix followed by a number, such as "SKI3", and only the number
        // is returned.
        return (base.ReadIDAttributeAsLong(IDPrefix));
      }
      set {
        base.WriteIDAttribute(IDPrefix, value);
      }
    }

    /// <value>
    /// Byte array of the underlay image read from the image attribute.
    /// </value>
    public byte[] Image {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        // The image attribute is read through the external-file tag, and the default passed here
        // is null.
        return (base.ReadByteArray(ATTR_IMAGE, null));
      }
      set {
        base.WriteGraphic(ATTR_IMAGE, value);
      }
    }

    /// <value>GroupID is an integer pointer to the underlying WSL file GroupID (not the estimation system DataSetMemberID).</value>
    public int GroupID {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        return (base.ReadInt(ATTR_GROUP_ID));
      }
      set {
        base.Write(ATTR_GROUP_ID, value);
      }
    }

    /// <value>Latitude of image.</value>
    public double Latitude {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        return (base.ReadDouble(ATTR_LATITUDE));
      }
      set {
        base.Write(ATTR_LATITUDE, value);
      }
    }

    /// <value>Longitude of image.</value>
    public double Longitude {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        return (base.ReadDouble(ATTR_LONGITUDE));
      }
      set {
        base.Write(ATTR_LONGITUDE, value);
      }
    }

    /// <value>Heading of image.</value>
    public double Heading {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        return (base.ReadDouble(ATTR_HEADING));
      }
      set {
        base.Write(ATTR_HEADING, value);
      }
    }

    /// <value>
    /// Whether or not to exclude the underlay image when generating sketch reports.
    /// </value>
    public bool ExcludeFromReports {
      [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
      get {
        return (base.ReadBool(ATTR_EXCLUDE_FROM_REPORTS));
      }
      set {
        base.Write(ATTR_EXCLUDE_FROM_REPORTS, value);
      }
    }

    /// <value>ID used for SKI prefixing when auto generating the current underlay image id.</value>
    public static string IDPrefix {
      // This is static so the container can use the same prefix for IDs without needing an
      // instance.
      [SchemaMethod(ExcludeFromSchema = true)]
      get {
        return (ID_PREFIX);
      }
    }
  }
}
