/*
 * Holds a collection of LossDoc elements under a LOSSES tag and exposes them through the
 * ILossesDoc collection interface.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LossesDoc : XactDocContainer<LossDoc>, Jalterel.Core.Project.ClaimDoc.ILossesDoc
	{
		/// <summary>
		/// Builds a new XactDocList on every access, viewing this container's LossDoc children as
		/// ILossDoc items.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.ILossDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.ILossDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.ILossDoc, LossDoc>(this); } }
		/// <summary>
		/// Returns a new LossDoc that is not yet attached to this container.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.ILossDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.ILossDoc>.CreateItem() { return new LossDoc(); }

		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME		= XMLTagStrings.GetTag("LOSSES");
		#endregion

		#region constructors
		//==========================================================================
		/// Create a new, empty LossesDoc.
		public LossesDoc() : base(TAG_NAME) { }
		/// Create a clone of the given peer.
		public LossesDoc([NotNull] LossesDoc peer) : base(peer) { }
		/// Create a new child of the given parent.
		public LossesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
