/*
 * Container element tagged SEARCH_PATHS_DOC that holds SearchPathDoc children. It can be created
 * empty, under a parent node, or as a copy of a peer.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class SearchPathsDoc : XactDocContainer<SearchPathDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SEARCH_PATHS_DOC");

        public SearchPathsDoc() : base(TAG_NAME) { }

        public SearchPathsDoc( [NotNull]SearchPathsDoc peer ) : base( peer ) { }

        public SearchPathsDoc( [NotNull]XactDoc parent )
            : base( parent, TAG_NAME ) { }
    }
}
