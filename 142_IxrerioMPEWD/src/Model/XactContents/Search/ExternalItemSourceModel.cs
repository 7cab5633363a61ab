/*
 * Turns the URL links of an optional search-result subgroup into clickable Link objects. Each
 * link's text is RS.SEARCH_0 applied to the entry's name, and its Tag holds the URL. All links
 * share the one handler passed in, so Tag is what tells them apart.
 */
using System;
using System.Collections.Generic;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
    public class ExternalItemSourceModel
    {
        [CanBeNull]
        public SearchResultsSetSubGroup SearchResults { get; set; }

        [NotNull]
        public IList<Link> GetLinksFromSearchResults([NotNull] Action<Link> onLinkClicked)
        {
            IList<Link> links = new List<Link>();

            var results = SearchResults;

            // A null subgroup or null UrlLinks yields an empty list, never null.
            if (results != null)
            {
                var urlLinks = results.UrlLinks;

                if (urlLinks != null)
                {
                    foreach (var urlLink in urlLinks)
                    {
                        var link = new Link
                            {
                                Text = RS.SEARCH_0(urlLink.Name),
                                Tag = urlLink.Url,
                                OnLinkClick = onLinkClicked
                            };

                        links.Add(link);
                    }
                }
            }

            return links;
        }
    }
}
