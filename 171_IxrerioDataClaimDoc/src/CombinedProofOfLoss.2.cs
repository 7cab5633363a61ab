using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
  /// <summary>
  /// Logic to handle the proof of loss claim documentation
  /// </summary>
  public partial class CombinedProofOfLoss : ProofOfLossDoc, ICombinedPrileimSetup
  {
    /// <summary>
    /// Static constructor to build up the tags associated with this document
    /// </summary>
    static CombinedProofOfLoss()
    {
      TAG_ID = XMLTagStrings.GetTag("CombinedPOL");
      ATTR_STATE = XMLTagStrings.GetTag("state");
      ATTR_COUNTY = XMLTagStrings.GetTag("county");
      ATTR_NOTARY = XMLTagStrings.GetTag("notary");
    }
    /// <summary>
    /// Constrc tor to set up the parent and the tag info
    /// </summary>
    public CombinedProofOfLoss(XactDoc parent)
      : base(parent, TAG_ID)
    {
    }
    /// <summary>
    /// Destroy all smart references to subelement documents. This operation is typically
    /// performed after the addition or removal of subdocuments.
    /// </summary>
    protected override void DestroySubElements()
    {
      // The three proof-of-loss wrappers are cleared before the base class runs, so both this
      // level's caches and the inherited ones are reset together.
      _acvPOL = null;
      _rcvPOL = null;
      _iccPOL = null;
      base.DestroySubElements();
    }
    /// <summary>
    /// Abstraction of element tag
    /// </summary>
    protected override XMLTag EleTag { get { return TAG_ID; } }

    /// <summary>
    /// Provides access to the configuration information associated with the
    /// ACV proof of loss form.
    /// </summary>
    public CombinedACV_POL ACVProofOfLoss {
			get {
				// Lazily created with this document as parent; reset to null by
				// DestroySubElements.
				if (_acvPOL == null) {
					_acvPOL = new CombinedACV_POL(this);
				}
				return _acvPOL;
			}
		}

	}
}
