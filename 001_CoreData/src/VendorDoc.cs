/*
 * Exposes a vendor document's numeric ID, which the base ReadIDAttribute helper reads using the
 * fixed IDPrefix.
 */
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using AttributeReq = Core.Sys.SchemaMethodAttribute;
using ReqUsage = Core.Sys.SchemaUsage;
using ReqData = Core.Sys.TypeOfData;
using ReqType = Core.Sys.SchemaType;

namespace Core.Data
{
  public class VendorDoc : XactDocContained
  {
    public int ID
    {
      // The schema types the ID as a string such as VND42, allows exactly one, and flags it for
      // review, though the getter returns an int.
      [AttributeReq(SchemaType = ReqType.Attribute, TypeOfData = ReqData.String, Pattern = "VND[0-9]+", Use = ReqUsage.OnlyOne, RequiresReview = true)]
      get { return ReadIDAttribute(IDPrefix); }
    }

    /// <summary>
    /// Gets the id prefix.
    /// </summary>
    /// <value>
    /// The id prefix.
    /// </value>
    [NotNull]
    public static string IDPrefix
    {
      // Kept out of the schema; the ID getter uses it only to call ReadIDAttribute.
      [AttributeReq(ExcludeFromSchema = true)]
      get { return "VND"; }
    }
  }
}
