/*
 * Maps the PRICE_CHANGES XML element as a typed container of PriceChangeDoc entries. It can be
 * created detached, copied from a peer, or attached under a parent document.
 */
#region using
using Core.Sys;
using Core.Sys.ScaledXML;
#endregion

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class PriceChangesDoc : XactDocContainer<PriceChangeDoc>
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PRICE_CHANGES");
		#endregion

		 
		#region Constructors
		//  Constructors
		public PriceChangesDoc() : base(TAG_NAME) { }
		public PriceChangesDoc([NotNull] PriceChangesDoc peer) : base(peer) { }
		public PriceChangesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
