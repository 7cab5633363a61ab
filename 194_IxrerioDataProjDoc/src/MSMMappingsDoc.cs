/*
 * Two container elements form a two-level list: MSMMappingsDoc holds MSMMappingDoc children, and
 * each MSMMappingDoc holds MSMMapDoc children plus a required mapping date. Both expose the same
 * cursor-style walk: call GetFirst, then pass the last result to GetNext until it returns false.
 * Each step builds a fresh wrapper object and fills it from the next child element, so the objects
 * handed out are distinct and the caller's previous one is not altered.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc {
	[SchemaElement(AsContainerInSchemaFor="Ixrerio.Data.ProjDoc.MSMMapDoc")]
	public partial class MSMMappingDoc : XactDoc {

		private static readonly XMLTag TAG_NAME									     = XMLTagStrings.GetTag("MSMMAPPINGDOC");
		private static readonly XMLTag ATTR_MAPPING_DATE								 = XMLTagStrings.GetTag("mappingdate");

		public MSMMappingDoc() : base(TAG_NAME) { }
		public MSMMappingDoc(MSMMappingDoc peer) : base(peer) { }
		public MSMMappingDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		/////////////////////////////////////////////////////////////////////////////
		// VALUES
		/////////////////////////////////////////////////////////////////////////////
		public XWDateTime MAPPING_DATE {
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime, Use = SchemaUsage.required, RequiresReview=true)]
			get { return ReadDateTime(ATTR_MAPPING_DATE); }
			set { Write(ATTR_MAPPING_DATE, value); }
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}


		/////////////////////////////////////////////////////////////////////////
		// COLLECTION
		/////////////////////////////////////////////////////////////////////////
		public void Add(MSMMapDoc doc) {
			AppendChild(doc);
		}
		public void Remove(MSMMapDoc doc) {
			RemoveChild(doc);
		}
		/// <summary>
		/// Returns false with doc set to null when there is no child, so a caller can loop on the
		/// return value alone.
		/// </summary>
		public bool GetFirst(out MSMMapDoc doc) {
			MSMMapDoc localDoc = new MSMMapDoc();
			if (GetFirstChild(localDoc)) {
				doc = localDoc;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}
		/// <summary>
		/// doc must be a child reached from this container; the next child is loaded into a new
		/// object rather than into doc, so doc stays usable after the call. Example: for children A
		/// and B, GetNext(A) yields B, and GetNext(B) returns false with nextDoc null.
		/// </summary>
		public bool GetNext(MSMMapDoc doc, out MSMMapDoc nextDoc) {
			MSMMapDoc localDoc = new MSMMapDoc();
			if (GetNextChild(doc, localDoc)) {
				nextDoc = localDoc;
				return true;
			}
			else {
				nextDoc = null;
				return false;
			}
		}

	}

	[SchemaElement(AsContainerInSchemaFor = "Ixrerio.Data.ProjDoc.MSMMappingDoc")]
	public partial class MSMMappingsDoc : XactDoc {

		private static readonly XMLTag TAG_NAME									     = XMLTagStrings.GetTag("MSMMAPPINGSDOC");

		public MSMMappingsDoc() : base(TAG_NAME) { }
		public MSMMappingsDoc(MSMMappingsDoc peer) : base(peer) { }
		public MSMMappingsDoc(XactDoc parent) : base(parent, TAG_NAME) { }

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		/////////////////////////////////////////////////////////////////////////
		// COLLECTION
		/////////////////////////////////////////////////////////////////////////
		public void Add(MSMMappingDoc doc) {
			AppendChild(doc);
		}
		public void Remove(MSMMappingDoc doc) {
			RemoveChild(doc);
		}
		public bool GetFirst(out MSMMappingDoc doc) {
			MSMMappingDoc localDoc = new MSMMappingDoc();
			if (GetFirstChild(localDoc)) {
				doc = localDoc;
				return true;
			}
			else {
				doc = null;
				return false;
			}
		}
		public bool GetNext(MSMMappingDoc doc, out MSMMappingDoc nextDoc) {
			MSMMappingDoc localDoc = new MSMMappingDoc();
			if (GetNextChild(doc, localDoc)) {
				nextDoc = localDoc;
				return true;
			}
			else {
				nextDoc = null;
				return false;
			}
		}
	}
}
