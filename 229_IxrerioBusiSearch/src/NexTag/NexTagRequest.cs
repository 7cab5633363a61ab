using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Core.Data;
using Core.Data.Search;
using Core.Sys;

namespace Ixrerio.Busi.Search.NexTag
{
    #region class NexTagRequest

    internal class NexTagRequest : HttpSearchRequest
    {
        #region Interface Implementation

        public override SearchType Type
        {
            get { return SearchType.NexTag; }
        }

        /// <summary>
        /// Always sets enoughResultsFound to true and totalResults to the count of items kept after
        /// filtering, not the count in the reply, so paging never asks for more.
        /// </summary>
        public override SearchResultItems GetResultsFromResponse(string response, int displayedResultsCount, Core.Data.Search.SearchOptions searchOptions, out bool enoughResultsFound, out int totalResults)
        {
            enoughResultsFound = true;
            totalResults = 0;

            var results = new SearchResultItems();

            // A null result means an empty reply or one the error check flagged; it yields an
            // empty list, not an exception.
            var objResults = DeserializeResponse(response);
            if(objResults == null || objResults.ProductTitlesContainer == null)
                return results;

            var productTitles = objResults.ProductTitlesContainer.ProductTitles;
            if (productTitles != null)
                foreach (var productTitle in productTitles)
                {
                    var item = CreateItemFromNexTagProductTitle(productTitle);
                    // A title is skipped if it is null or if the offensive-word check in
                    // CreateItemFromNexTagProductTitle rejects it.
                    if( productTitle != null && item != null)
                    {
                        //Prices
                        item.Price = productTitle.PriceLowDouble ?? 0;
                        if (productTitle.FeaturedTagsContainer != null && productTitle.FeaturedTagsContainer.Tags != null && productTitle.FeaturedTagsContainer.Tags.Length > 0)
                        {
                            //If there are more then one tags set this item to show the drilldown at generation.
                            var tags = productTitle.FeaturedTagsContainer.Tags;

                            // numTags is at least 1 here, because the condition above already
                            // required Tags.Length > 0.
                            var numTags = 0;
                            if(tags != null)
                                numTags = tags.Length;

                            //Set a high price for the item if there are more the one seller on the tags.
                            if (numTags > 1)
                            {
                                // With several tags the item shows a low to high range and no
                                // single vendor, and DrillDownItemID lets the seller list be
                                // fetched later.
                                item.PriceHigh = productTitle.PriceHighDouble ?? 0;
                                item.Vendor = string.Empty;
                                item.DrillDownType = SearchResultItem.DrillDownEnum.NexTagItem;
                                item.DrillDownItemID = productTitle.id;
                            }
                            //Set the seller if there are only one or get the first one.
                            else if (numTags == 1)
                            {
                                // With one tag its seller becomes the vendor; a missing seller or
                                // name gives an empty string rather than null.
                                var tag = tags[0];
                                if(tag.Seller != null)
                                    item.Vendor = tag.Seller.Name ?? string.Empty;
                                else
                                    item.Vendor = string.Empty;
                            }
                        }

                        // Prices of 1,000,000 or more on either bound drop the item, and so does a
                        // low price outside the requested range. An unparsable low price counts as
                        // 0 and is still checked against the range.
                        if(item.Price < 1000000 && item.PriceHigh < 1000000 && PriceInRangeOption(searchOptions, item.Price))
                            results.Add(item);
                    }
                }

            totalResults = results.Count;
            return results;
        }

        protected override void  InitUrl()
        {
 	        Url = NexTagHelper.GetUrl(_query.SearchOptions);
        }


        #endregion
        #region Private Methods
        /// <summary>
        /// Given an xml formatted string, attempts to deserialize it into an NexTagSearchResults object.
        /// If the the string is not valid return a null value.
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        private NexTagSearchResults DeserializeResponse([CanBeNull] string response)
        {
            // Checking for an error before deserializing keeps error replies from reaching the
            // serializer; HasError also logs them and raises the search error event.
            if(string.IsNullOrEmpty(response) || HasError(response))
                return null;

            using(TextReader tr = new StringReader(response))
            {
                using(XmlReader reader = XmlReader.Create(tr))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(NexTagSearchResults));
                    return (NexTagSearchResults)serializer.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Returns true if the given xml text contains an error.
        /// </summary>
        /// <param name="xmlResults"></param>
        /// <returns></returns>
        private bool HasError([NotNull] string xmlResults)
        {
            NexTagDrillDownError drillDownError;
            if(NexTagHelper.HasError(xmlResults, out drillDownError))
            {
                if(drillDownError != null)
                    Core.Data.Log.WriteLog("Error retrieving items from NexTag: Code: {0}, Message: {1}", drillDownError.Code, drillDownError.Message);
                
                OnSearchError("NexTag Search", Url, xmlResults, null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Given a productTitle node from NexTag search results, create a SearchResultItem object
        /// representing the item described in the productTitle node.
        /// </summary>
        /// <param name="productTitle"></param>
        /// <returns></returns>
        [CanBeNull]
        private SearchResultItem CreateItemFromNexTagProductTitle([CanBeNull] NexTagProductTitle productTitle)
        {
            // A null or offensive title returns null, and the caller skips null items.
            if (productTitle == null || ContainsOffensiveResult(productTitle.Name))
                return null;

            var item = new SearchResultItem();

            item.Description = productTitle.Name??string.Empty;
            item.PriceDate = new XWDateTime(true, Core.Sys.SaveFormat.DateTime);

            // Try to use the click URL first.  If not available, check the URL.  If not available then 
            // use the detail URL. We use the detail URL as a last result because it does not take the
            // user to the website where they can buy the product directly.
            item.URL = productTitle.ClickUrl ?? productTitle.Url ?? productTitle.DetailUrl ?? string.Empty;
            item.Source = SearchResultItem.SourceEnum.NexTag;

            item.ImageURL = productTitle.ImageLargeUrl ?? productTitle.ImageSmallUrl ?? string.Empty;
            item.Manufacturer = productTitle.ManufacturerName??string.Empty;
            //Get the manufacturer from the manufacturer node if that node exists.
            if(item.Manufacturer.Length == 0 && productTitle.Manufacturer != null)
                item.Manufacturer = productTitle.Manufacturer.Name ?? string.Empty;

            var taxonomy = ProcessNextTagCategories(productTitle.CategoriesContainer);
            item.Category = taxonomy.cat;
            item.Selector = taxonomy.sel;

            return item;
        }

        private SearchProcessor.CatSel ProcessNextTagCategories([CanBeNull] NexTagCategoriesContainer categoriesContainer)
        {
            // Starts from the default category and selector, so an item with no categories, or
            // none that map, still gets both.
            var item = SearchRequest.GetUSRMISCCatSel();
            if (categoriesContainer != null && categoriesContainer.Categories != null && categoriesContainer.Categories.Length > 0)
            {
                foreach(var cat in categoriesContainer.Categories)
                {
                    //Don't be fooled by the 'id' in the 'NexTagCategory' class,
                    //the value there is actually a 'text representation of a category'. the ids are the 'CatStr' value.
                    var catString = cat.ID;
                    // The first category whose ID is in _mappings wins and the rest are ignored,
                    // so the order of categories in the reply decides the result.
                    if (!string.IsNullOrEmpty(catString) && _mappings.TryGetValue(catString, out var foundCatSel))
                    {
                        item = foundCatSel;
                        break;
                    }
                }
            }

            return item;
        }
        #endregion
    }
    #endregion
}
