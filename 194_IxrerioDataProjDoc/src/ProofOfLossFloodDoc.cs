/*
 * Wraps a proofOfLoss element with two string fields and one child description document. The child
 * is created on first read and cached. DestroySubElements clears that cache so the next read
 * builds a fresh child under this document. These setters use Write, not the WriteEmptyIsSig used
 * by PreliminaryReportDoc.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
  public class ProofOfLossFloodDoc : XactDoc
  {
    private static readonly XMLTag TagName = XMLTagStrings.GetTag("proofOfLoss");
    private static readonly XMLTag AttrProofoflossdate = XMLTagStrings.GetTag("proofOfLossDate");
    private static readonly XMLTag AttrCauseofloss = XMLTagStrings.GetTag("causeOfLoss");

    /// <summary>
    /// Holds null until CauseOfLossDescriptionDoc is first read.
    /// </summary>
    private CauseOfLossDescriptionDoc _causeOfLossDescriptionDoc;

    public ProofOfLossFloodDoc()
      : base(TagName)
    {}

    public ProofOfLossFloodDoc(ProofOfLossFloodDoc peer)
      : base(peer)
    {}

    public ProofOfLossFloodDoc(XactDoc parent)
      : base(parent, TagName)
    {}

    protected override XMLTag EleTag { get { return TagName; } }

    public void Assign(ProofOfLossFloodDoc peer)
    {
      base.Assign(peer);
    }
    
    /// <summary>
    /// Only the cached reference is dropped here; nothing else is released.
    /// </summary>
    protected override void DestroySubElements()
    {
      _causeOfLossDescriptionDoc = null;
    }

    public string CauseOfLoss
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrCauseofloss); }
      set { Write(AttrCauseofloss, value); }
    }

    public string ProofOfLossDate
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return ReadString(AttrProofoflossdate); }
      set { Write(AttrProofoflossdate, value); }
    }

    public CauseOfLossDescriptionDoc CauseOfLossDescriptionDoc
    {
      [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
      get { return _causeOfLossDescriptionDoc ?? (_causeOfLossDescriptionDoc = new CauseOfLossDescriptionDoc(this)); }
      // Copies the given doc into the cached child through Assign rather than replacing the field.
      // After setting x, a get still returns the original child, now holding x's content.
      set { CauseOfLossDescriptionDoc.Assign(value); }
    }
  }
}
