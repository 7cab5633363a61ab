/*
 * Maps the DEPR_CHANGES XML element as a typed container of DepreciationChangeDoc entries. It can
 * be built detached, copied from a peer, or attached under a parent document such as
 * ContentsDiffsDoc.
 */
#region using
using Core.Sys;
using Core.Sys.ScaledXML;
#endregion

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DepreciationChangesDoc : XactDocContainer<DepreciationChangeDoc>
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DEPR_CHANGES");
		#endregion

		 
		#region Constructors
		//  Constructors
		public DepreciationChangesDoc() : base(TAG_NAME) { }
		public DepreciationChangesDoc([NotNull] DepreciationChangesDoc peer) : base(peer) { }
		public DepreciationChangesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
