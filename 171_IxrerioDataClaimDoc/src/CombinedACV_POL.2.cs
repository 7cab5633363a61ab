using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc
{
  public partial class CombinedACV_POL : XactDoc
  {
    /// <summary>
    /// Attribute tags are looked up once for the type; instances only read and write through them.
    /// </summary>
    static CombinedACV_POL()
    {
      TAG_ID = XMLTagStrings.GetTag("ACV_POL");
      ATTR_BUILDING = XMLTagStrings.GetTag("building");
      ATTR_BLANKET = XMLTagStrings.GetTag("blanket");
      ATTR_BLANKET_AMOUNT = XMLTagStrings.GetTag("blanketAmount");
			ATTR_PARTIAL_PROOF = XMLTagStrings.GetTag("partialProof");
			ATTR_PARTIAL_PROOF_AMOUNT = XMLTagStrings.GetTag("partialProofAmount");
			ATTR_COMMENTS = XMLTagStrings.GetTag("comments");
      ATTR_INCLUDE_OTHER_STRUCTURE = XMLTagStrings.GetTag("includeOtherStructure");
      ATTR_ADDL_AMT_INS = XMLTagStrings.GetTag("addlAmtIns");
    }

    public CombinedACV_POL(XactDoc parent)
      : base(parent, TAG_ID)
    {
    }
    /// <summary>
    /// Get whether the proof of loss is partial or not
    /// </summary>
	  public bool PartialProof
	  {
			// Read-only here; returns whatever ReadBool yields when the attribute is absent.
			get { return ReadBool(ATTR_PARTIAL_PROOF); }
	  }

    /// <summary>
    /// Set flag dictating whether to include other structure on ACV proof
    /// </summary>
    public bool IncludeOtherStructure { set { Write(ATTR_INCLUDE_OTHER_STRUCTURE, value); } }
    /// <summary>
    /// Set flag for additional amount of insurance on ACV proof
    /// </summary>
    public bool AddlAmtInsurance { set { Write(ATTR_ADDL_AMT_INS, value); } }
		/// <summary>
		/// Get the amount of the partial POL
		/// </summary>
		public double PartialProofAmount
		{
			// Read-only; the amount is stored as a double attribute and is read independently of
			// PartialProof.
			get { return ReadDouble(ATTR_PARTIAL_PROOF_AMOUNT); }
		}

	}
}
