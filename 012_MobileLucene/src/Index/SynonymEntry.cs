/*
 * Holds a search term and the synonyms indexed for items whose text contains it.
 */
using System.Collections.Generic;

namespace Mobile.Lucene.Index
{
    public class SynonymEntry
    {
        public string Id { get; set; }
        public string Locale { get; set; }
        public string Country { get; set; }

        public string SearchTerm { get; set; }

        public List<string> Synonyms { get; set; }
    }
}
