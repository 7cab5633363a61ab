/*
 * Models zip-code data as a two-level XML document tree. An XEZipCodesDoc root, stamped with a
 * last-modified date, holds country docs. Each country doc carries a code attribute and
 * XEZipCodeDoc children. Both classes read and write attributes through static tags, and they
 * leave copying and child navigation to their shared container base.
 */
namespace Core.Data {
	using Core.Data.Res;
	using Core.Sys;

	public class XEZipCodeCountryDoc : XactDocContainer<XEZipCodeDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XE_ZIP_COUNTRY");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

		public XEZipCodeCountryDoc() : base(TAG_NAME) {
		}

		public XEZipCodeCountryDoc(XEZipCodeCountryDoc peer) : base(peer) {
		}

		public XEZipCodeCountryDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}

		/// <summary>
		/// Returns the same tag the default and parent constructors hand to the base, so the
		/// element name matches however the doc was built.
		/// </summary>
		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public string Code {
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}

		public void Assign(XEZipCodeCountryDoc peer) {
			base.Assign(peer);
		}

		public bool GetNext(XEZipCodeDoc doc, XEZipCodeDoc nextDoc) {
			return GetNextChild(doc, nextDoc);
		}

		public bool GetPrev(XEZipCodeDoc doc, XEZipCodeDoc prevDoc) {
			return GetPrevChild(doc, prevDoc);
		}
	}

	public class XEZipCodesDoc : XactDocContainer<XEZipCodeCountryDoc> {
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XE_ZIP_CODES");
		private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

		public XEZipCodesDoc() : base(TAG_NAME) {
		}

		public XEZipCodesDoc(XEZipCodesDoc peer) : base(peer) {
		}

		public XEZipCodesDoc(XactDoc parent) : base(parent, TAG_NAME) {
		}

		protected override XMLTag EleTag {
			get { return TAG_NAME; }
		}

		public XWDateTime LastModified {
			get { return ReadDateTime(ATTR_LAST_MODIFIED); }
			set { Write(ATTR_LAST_MODIFIED, value); }
		}

		public void Assign(XEZipCodesDoc peer) {
			base.Assign(peer);
		}

		/// <summary>
		/// Walks sibling country docs through the base container and passes back its bool result.
		/// </summary>
		public bool GetNext(XEZipCodeCountryDoc doc, XEZipCodeCountryDoc nextDoc) {
			return GetNextChild(doc, nextDoc);
		}

		public bool GetPrev(XEZipCodeCountryDoc doc, XEZipCodeCountryDoc prevDoc) {
			return GetPrevChild(doc, prevDoc);
		}
	}
}
