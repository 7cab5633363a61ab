/*
 * Describes one search path: a title, path, description and a comma-separated list of resource
 * keys, all kept as attributes. Keys are appended one at a time or from a sequence, and ToString
 * joins all four fields into one display line.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
    public class SearchPathDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SEARCH_PATH_DOC");
        private static readonly XMLTag ATTR_RES_KEYS = XMLTagStrings.GetTag("resKeys");
        private static readonly XMLTag ATTR_RES_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_RES_TITLE = XMLTagStrings.GetTag("title");
        private static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");

        public SearchPathDoc() : base(TAG_NAME){}

        public SearchPathDoc([NotNull]SearchPathDoc peer):base(peer){}

        public SearchPathDoc([NotNull]XactDoc parent):base(parent,TAG_NAME){}

        public string SearchResKeys
        {
            get { return ReadString(ATTR_RES_KEYS); }
            set { Write(ATTR_RES_KEYS,value); }
        }

        public string Desc
        {
            get { return ReadString(ATTR_RES_DESC); }
            set {  Write(ATTR_RES_DESC,value);}
        }

        public string Title
        {
            get { return ReadString(ATTR_RES_TITLE); }
            set { Write(ATTR_RES_TITLE,value); }
        }

        public string Path
        {
            get { return ReadString(ATTR_PATH); }
            set { Write(ATTR_PATH,value);  }
        }

        public void AddSearchableResKey( string key )
        {
            if (!key.IsNullOrEmpty())
            {
                // The first key is written alone and later ones are joined with a comma, so adding
                // "a" then "b" stores "a,b". Null or empty keys are skipped, and duplicates are
                // not checked.
                SearchResKeys = string.IsNullOrEmpty( SearchResKeys ) ? key : string.Format( "{0},{1}", SearchResKeys, key );
            }
        }

        public void AddSearchableResKeys( System.Collections.Generic.IEnumerable<string> keys )
        {
            // Each key goes through AddSearchableResKey, so empty ones are dropped. A null
            // sequence throws when enumerated.
            foreach (var key in keys)
            {
                AddSearchableResKey(key);
            }
        }

        /// <summary>
        /// Custom to String method that defines the display string of the search path
        /// </summary>
        /// <returns>The display name</returns>
        public override string ToString()
        {
            // For example, Title "T", Path "p", Desc "d" and keys "a,b" give "T (p) d: a,b".
            return string.Format("{0} ({1}) {2}: {3}", Title, Path, Desc, SearchResKeys);
        }
    }
}
