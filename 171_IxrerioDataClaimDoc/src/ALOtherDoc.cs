/*
 * Maps one OTHER element to three optional attributes: a description and two double amounts, each
 * read and written through the XactDocContained base by a fixed XMLTag.
 */
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ClaimDoc;
using XMLTag = Core.Sys.XMLTag;
using XMLTagStrings = Core.Sys.XMLTagStrings;
using SM = Core.Sys.SchemaMethodAttribute;
using SchemaType = Core.Sys.SchemaType;
using SchemaUsage = Core.Sys.SchemaUsage;
using TOD = Core.Sys.TypeOfData;


namespace Ixrerio.Data.ClaimDoc
{
  public class ALOtherDoc : XactDocContained, IALOtherDoc {

    /// <summary>
    /// Tags are resolved once through XMLTagStrings and shared by every instance, so changing a
    /// string here changes the attribute name that is read and written.
    /// </summary>
    internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("OTHER");
    internal static readonly XMLTag ATTR_OTHER_DESC = XMLTagStrings.GetTag("otherDesc");
    internal static readonly XMLTag ATTR_OTHER_INC = XMLTagStrings.GetTag("otherInc");
    internal static readonly XMLTag ATTR_OTHER_NORM = XMLTagStrings.GetTag("otherNorm");

    public ALOtherDoc() : base(TAG_NAME) {}
    public ALOtherDoc(ALOtherDoc peer) : base(peer) {}

    public string OtherDesc {
      [SM(SchemaType = SchemaType.Attribute, TypeOfData = TOD.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadString(ATTR_OTHER_DESC); }
      set { Write(ATTR_OTHER_DESC, value); }
    }

    /// <summary>
    /// Stored under otherInc; the getter converts it with ReadDouble, and the schema attribute
    /// marks it as an optional double.
    /// </summary>
    public double OtherIncurred {
      [SM(SchemaType = SchemaType.Attribute, TypeOfData = TOD.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_OTHER_INC); }
      set { Write(ATTR_OTHER_INC, value); }
    }

    /// <summary>
    /// Stored under otherNorm and handled the same way as OtherIncurred.
    /// </summary>
    public double OtherNormal {
      [SM(SchemaType = SchemaType.Attribute, TypeOfData = TOD.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
      get { return ReadDouble(ATTR_OTHER_NORM); }
      set { Write(ATTR_OTHER_NORM, value); }
    }
  }
}
