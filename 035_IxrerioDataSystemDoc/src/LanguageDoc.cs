/*
 * Wraps a single LANGUAGE element whose one value, Language, is read from and written to its lang
 * attribute as a string; the second constructor passes an existing LanguageDoc to the base as a
 * peer.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using XMLTag = Core.Sys.XMLTag;
using XMLTagStrings = Core.Sys.XMLTagStrings;

namespace Ixrerio.Data.SystemDoc
{

    public class LanguageDoc : XactDocContained
    {

        static private readonly XMLTag  TAG_NAME            = XMLTagStrings.GetTag("LANGUAGE");
        static private readonly XMLTag  ATTR_LANG           = XMLTagStrings.GetTag("lang");


        public LanguageDoc()
            : base(TAG_NAME)
        {
        }

        public LanguageDoc(LanguageDoc peer)
            : base(peer)
        {
        }

        public string Language
        {
            get { return ReadString(ATTR_LANG); }
            set { Write(ATTR_LANG, value); }
        }
    }
}
