/*
 * Keeps an ordered list of LANNERAType children and finds, removes or walks them by sample type.
 * Walking hands out new wrapper objects: GetFirst fills a fresh one, and GetNext(ref) replaces the
 * passed reference with the next sibling's wrapper, or with null at the end, which is how Get
 * scans in its do/while loop.
 */
namespace Ixrerio.Data.ProjDoc {
	using Core.Sys ;

	/// <summary>
	/// Container of LANNERAType child elements, looked up by their sample type.
	/// </summary>
	[SchemaElement (AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.LANNERAType")]
	[ClassCertified (NoMonetaryCalculations=true)]
	public partial class LANNERATypes : XactDoc {
		public LANNERATypes ()
			: base (TAG_NAME)
		{
		}

		public LANNERATypes ([NotNull] LANNERATypes peer)
			: base (peer)
		{
		}

		public LANNERATypes ([NotNull] XactDoc parent)
			: base (parent, TAG_NAME)
		{
		}

		public void Add (LANNERAType appendBeforeDoc, [NotNull] LANNERAType lanneraDoc)
		{
			// A null anchor appends at the end; otherwise the new child is placed just before the
			// anchor.
			if (appendBeforeDoc == null) {
				AppendChild(lanneraDoc) ;
			} else {
				AddChildBefore(appendBeforeDoc, lanneraDoc) ;
			}
		}

		public void Remove (LANNERAItemSampleType sampleType)
		{
			LANNERAType doc ;

			// Only the first child whose sample type matches is removed; if none match, nothing
			// happens.
			if (Get(sampleType, out doc)) {
				Remove(doc) ;
			}
		}

		public void Remove (LANNERAType doc)
		{
			RemoveChild(doc, null) ;
		}

		public void RemoveAll ()
		{
			RemoveAllChildren() ;
		}

		public bool Get (LANNERAItemSampleType sampleType, out LANNERAType doc)
		{
			if (GetFirst(out doc)) {
				do {
					// Linear scan in document order. On a miss GetNext sets doc to null, and an
					// empty list leaves it null from GetFirst, so a false result always comes with
					// a null out value.
					if (doc.LanneraType == sampleType) {
						return true ;
					}
				} while (GetNext(ref doc)) ;
			}

			return false ;
		}

		/// <summary>
		/// A fresh LANNERAType is filled by GetFirstChild, so the caller gets a new wrapper, and null
		/// when there are no children.
		/// </summary>
		public bool GetFirst (out LANNERAType doc)
		{
			LANNERAType tmpDoc = new LANNERAType() ;

			if (GetFirstChild(tmpDoc)) {
				doc = tmpDoc ;
				return true ;
			}

			doc = null ;
			return false ;
		}

		public bool GetNext ([NotNull] LANNERAType doc, out LANNERAType nextDoc)
		{
			LANNERAType tmpNextDoc = new LANNERAType() ;

			if (GetNextChild(doc, tmpNextDoc)) {
				nextDoc = tmpNextDoc ;
				return true ;
			}

			nextDoc = null ;
			return false ;
		}

		public bool GetNext (ref LANNERAType doc)
		{
			return GetNext(doc, out doc) ;
		}

		// Private data

		private static readonly XMLTag		TAG_NAME		= XMLTagStrings.GetTag("LANNERA_TYPES") ;
	}
}
