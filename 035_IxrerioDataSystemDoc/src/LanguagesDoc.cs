/*
 * Container element named LANGUAGES whose children are LanguageDoc entries; it adds nothing beyond
 * its two constructors, one tag-based and one taking a peer.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Sys;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.Pricelist;

namespace Ixrerio.Data.SystemDoc
{

    public class LanguagesDoc : Core.Sys.XactDocs.XactDocContainer<LanguageDoc>
    {
        static private readonly XMLTag  TAG_NAME            = XMLTagStrings.GetTag("LANGUAGES");

        public LanguagesDoc()
            : base(TAG_NAME)
        {
        }

        public LanguagesDoc(LanguagesDoc peer)
            : base(peer)
        {
        }
    }
}
