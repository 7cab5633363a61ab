/*
 * Wraps a proof-of-loss element whose XML tag the caller chooses, and declares the attribute tags
 * for building, blanket and contents amounts. EleTag returns the tag stored at construction.
 */
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

using Jalterel.Core.Project;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc {
	public partial class ACVProofOfLossDoc : ProofOfLossDoc {
		public static readonly XMLTag ATTR_BLDG_AMT = XMLTagStrings.GetTag("buildingAmt");
		public static readonly XMLTag ATTR_BLKT = XMLTagStrings.GetTag("blanket");
		public static readonly XMLTag ATTR_BLKT_AMT = XMLTagStrings.GetTag("blanketAmt");
		public static readonly XMLTag ATTR_CNTS_AMT = XMLTagStrings.GetTag("contentsAmt");

		public ACVProofOfLossDoc(XactDoc parent, XMLTag tag) : base(parent, tag) {
			// The tag is stored so that EleTag reports the tag the caller supplied rather than a
			// fixed one.
			_tag = tag;
		}

		protected override XMLTag EleTag {
			get { return _tag; }
		}
	}
}
