/*
 * Typed container of ONLINE_SEARCH_LANG entries under a parent element;
 * OnlineSearchDoc.GetByLanguage walks it.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	#region OnlineSearchLangsDoc

    public class OnlineSearchLangsDoc : XactDocContainer<OnlineSearchLangDoc>
	{
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH_LANGS");

        public OnlineSearchLangsDoc(XactDoc parent) : base(parent, TAG_ID)
		{
		}
	}

	#endregion
}
