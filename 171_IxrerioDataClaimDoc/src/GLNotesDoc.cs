/*
 * Wraps a NOTES element as a typed container of GLNoteDoc children through
 * XactDocContainer<GLNoteDoc>. The interface Items getter builds a new XactDocList view over this
 * container on every call. CreateItem returns a new GLNoteDoc that holds no reference to this
 * container.
 */
using Core.Sys;
using Ixrerio.Data.Res;

// = The notes document, which is just a collection of notes.
namespace Ixrerio.Data.ClaimDoc {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GLNotesDoc : XactDocContainer<GLNoteDoc>, Jalterel.Core.Project.ClaimDoc.IGLNotesDoc {
		/// <summary>
		/// A fresh wrapper is returned per access, so two reads do not yield the same list object.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IGLNoteDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IGLNoteDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IGLNoteDoc, GLNoteDoc>(this); } }
		Jalterel.Core.Project.ClaimDoc.IGLNoteDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IGLNoteDoc>.CreateItem() { return new GLNoteDoc(); }


		// ======================================================== object initialize
		public GLNotesDoc()
			: base(TAG_NAME) { }
		public GLNotesDoc([NotNull]GLNotesDoc peer)
			: base(peer) { }
		public GLNotesDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) { }

		// ======================================================================= data
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NOTES");

		#region protected implementation

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion protected implementation
	}
}
