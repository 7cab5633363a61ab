/*
 * Billing-sheet service section bound to the NFIP_FEE_SCHEDULE tag. It adds the fee and fee-type
 * attribute tags, and its EleTag comes from BSServicesDoc, which returns the tag passed to the
 * constructor.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public class BSNfipFeeScheduleDoc : BSServicesDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NFIP_FEE_SCHEDULE");
		public static readonly XMLTag ATTR_NFIP_FEE_TYPE = XMLTagStrings.GetTag("nfipFeeType");
		public static readonly XMLTag ATTR_NFIP_FEE = XMLTagStrings.GetTag("nfipFee");

		#region Constructor
		public BSNfipFeeScheduleDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}
		#endregion
	}
}
