/*
 * Specializes ACVProofOfLossDoc for the EVVEZO_ACV_PROOF_OF_LOSS element, with attribute tags for
 * ACV amounts, deductibles, depreciation, repair cost, loss type and a visited flag.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class EvvezoACVProofOfLossDoc : ACVProofOfLossDoc
  {
		static EvvezoACVProofOfLossDoc()
		{
			TAG_NAME = XMLTagStrings.GetTag("EVVEZO_ACV_PROOF_OF_LOSS");
			ATTR_BLDG_ACV = XMLTagStrings.GetTag("buildingACV");
			ATTR_CNTS_ACV = XMLTagStrings.GetTag("contentsACV");
			ATTR_DEDUCT = XMLTagStrings.GetTag("deductibles");
			ATTR_DEPR = XMLTagStrings.GetTag("depr");
			ATTR_REPAIR_COST = XMLTagStrings.GetTag("repairCost");
			ATTR_LOSS_TYPE = XMLTagStrings.GetTag("lossType");
			ATTR_VISITED = XMLTagStrings.GetTag("visited");
		}
    /// <summary>
    /// Passes its own TAG_NAME to the base, and EleTag returns the same tag, so both use one
    /// element name.
    /// </summary>
    public EvvezoACVProofOfLossDoc(XactDoc parent)
      : base(parent, TAG_NAME) { }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_NAME; } }

  }
}
