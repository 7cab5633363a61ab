/*
 * Percent-of-loss fee section of the billing sheet under the PCT_OF_LOSS tag, which adds the
 * loss-amount attribute tag. Its EleTag returns the same fixed tag that the base constructor
 * stores.
 */
using Jalterel.Core.Project.ClaimDoc;

using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ClaimDoc {
	public class BSPctOfLossDoc : BSFeesDoc {
		public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PCT_OF_LOSS");
		public static readonly XMLTag ATTR_LOSS = XMLTagStrings.GetTag("lossAmt");

		#region Constructor
		public BSPctOfLossDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}
		#endregion

		#region Protected Properties

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}
		#endregion
	}
}
