/*
 * Holds a collection of EnclosureDoc elements under an ENCLOSURES tag and exposes them through the
 * IEnclosuresDoc collection interface.
 */
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class EnclosuresDoc : XactDocContainer<EnclosureDoc>, Jalterel.Core.Project.ClaimDoc.IEnclosuresDoc
	{
		/// <summary>
		/// Builds a new XactDocList on every access, viewing this container's EnclosureDoc children
		/// as IEnclosureDoc items.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IEnclosureDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IEnclosureDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IEnclosureDoc, EnclosureDoc>(this); } }
		/// <summary>
		/// Returns a new EnclosureDoc that is not attached to this container.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IEnclosureDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IEnclosureDoc>.CreateItem() { return new EnclosureDoc(); }

		#region fields
		//==========================================================================
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ENCLOSURES");
		#endregion

		#region constructors
		public EnclosuresDoc() : base(TAG_NAME) { }
		public EnclosuresDoc(EnclosuresDoc peer) : base(peer) { }
		public EnclosuresDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region overrides
		/// <see cref="XactDoc.EleTag"/>
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		#endregion
	}
}
