/*
 * Holds a collection of AlterationDoc elements under an ALTERATIONS tag and exposes them through
 * the IAlterationsDoc collection interface.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AlterationsDoc : XactDocContainer<AlterationDoc>, Jalterel.Core.Project.ClaimDoc.IAlterationsDoc
	{
		/// <summary>
		/// Builds a new XactDocList on every access, which views this container's AlterationDoc
		/// children as IAlterationDoc items.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IAlterationDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IAlterationDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IAlterationDoc, AlterationDoc>(this); } }
		/// <summary>
		/// Returns a new AlterationDoc built with no parent, so it is not yet part of this
		/// container.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IAlterationDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IAlterationDoc>.CreateItem() { return new AlterationDoc(); }

		#region fields
		static internal readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ALTERATIONS");
		#endregion

		#region constructors
		//==========================================================================
		public AlterationsDoc() : base(TAG_NAME) { }
		public AlterationsDoc([NotNull] AlterationsDoc peer) : base(peer) { }
		/// <summary>
		/// Creates the container as a child of the given parent element under the ALTERATIONS tag.
		/// </summary>
		public AlterationsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region overrides
		//==========================================================================
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
