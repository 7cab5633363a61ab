/*
 * Maps the DELETES XML element as a typed container of DeleteDoc entries. It can be created
 * detached, copied from a peer, or attached under a parent document.
 */
#region using
using Core.Sys;
using Core.Sys.ScaledXML;
#endregion

namespace Ixrerio.Data.ProjDoc.ContentsComparison
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class DeletesDoc : XactDocContainer<DeleteDoc>
	{
		#region Tags
		//  Tags
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DELETES");
		#endregion

		 
		#region Constructors
		//  Constructors
		public DeletesDoc() : base(TAG_NAME) { }
		public DeletesDoc([NotNull] DeletesDoc peer) : base(peer) { }
		public DeletesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Overrides
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
