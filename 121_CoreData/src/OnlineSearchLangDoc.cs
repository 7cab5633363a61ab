/*
 * Describes online search settings per language. OnlineSearchLangDoc holds one language code and
 * its query format string under the lang and url tags. OnlineSearchLangsDoc is a container of
 * those entries under its own tag.
 */
using Core.Sys;

namespace Core.Data {
	public class OnlineSearchLangDoc : XactDocContained {
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH_LANG");
		private static readonly XMLTag ATTR_FORMAT_STRING = XMLTagStrings.GetTag("url");
		private static readonly XMLTag ATTR_LANG = XMLTagStrings.GetTag("lang");

		public OnlineSearchLangDoc() : base(TAG_ID) { }

		public OnlineSearchLangDoc(OnlineSearchLangDoc peer) : base(peer) { }

		/// <summary>
		/// Kept under the url tag even though the property speaks of a format string.
		/// </summary>
		public string QueryFormatString {
			get { return ReadString(ATTR_FORMAT_STRING); }
			set { Write(ATTR_FORMAT_STRING, value); }
		}

		public string Lang {
			get { return ReadString(ATTR_LANG); }
			set { Write(ATTR_LANG, value); }
		}
	}

	public class OnlineSearchLangsDoc : XactDocContainer<OnlineSearchLangDoc> {
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH_LANGS");

		public OnlineSearchLangsDoc() : base(TAG_ID) { }

		public OnlineSearchLangsDoc(OnlineSearchLangsDoc peer) : base(peer) { }

		public OnlineSearchLangsDoc(XactDoc parent) : base(parent, TAG_ID) { }
	}
}
