/*
 * Wraps one ONLINE_SEARCH_LANG child element. It holds a language code and the query format string
 * that OnlineSearchDoc.GetByLanguage returns when that language matches.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	#region OnlineSearchLangDoc

    public class OnlineSearchLangDoc : XactDocContained
	{
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH_LANG");
        private static readonly XMLTag ATTR_FORMAT_STRING = XMLTagStrings.GetTag("url");
        private static readonly XMLTag ATTR_LANG = XMLTagStrings.GetTag("lang");

		#region Construction, Destruction
		
        public OnlineSearchLangDoc() : base( TAG_ID )
		{
		}

		#endregion

		#region Attributes

        public string QueryFormatString
        {
            get { return ReadString(ATTR_FORMAT_STRING); }
        }

        public string Lang
        {
            get { return ReadString(ATTR_LANG); }
        }

		#endregion
    }

	#endregion
}
