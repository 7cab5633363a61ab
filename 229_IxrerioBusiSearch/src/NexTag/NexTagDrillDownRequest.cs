/*
 * Fetches seller listings for one NexTag product asynchronously and turns them into
 * SearchResultItem objects. GetDrillDownItems builds the URL from the item's DrillDownItemID,
 * wraps the item and both callbacks in a DrillDownContext, and starts an AsyncWebRequest with the
 * stored timeout. The response body is read whole and checked for a NexTag error document; if none
 * is found, it is deserialized into one item per tag. Request failures go to the error callback
 * instead, and a null callback means that outcome is dropped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;
using System.Xml.Serialization;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.Search.Interfaces;

namespace Ixrerio.Busi.Search.NexTag
{
	/// <summary>
	/// Makes the request to nextag for drill down
	/// items
	/// </summary>
	internal class NexTagDrillDownRequest : INexTagDrillDown
	{
		private readonly int _timeout;

		public NexTagDrillDownRequest(int timeout)
		{
			_timeout = timeout;
		}

		public void GetDrillDownItems(SearchResultItem item, Action<List<SearchResultItem>, SearchResultItem> success, DrillDownErrorDelegate error)
		{
			var url = NexTagHelper.GetDrillDownUrl(item.DrillDownItemID);
			var webRequest = HttpUtils.CreateWebRequest(url);
			var context = new DrillDownContext(item, success, error);

			var asyncRequest = new AsyncWebRequest<DrillDownContext>(webRequest, _timeout, context, ProcessDrillDownResponse,
				ProcessDrillDownError);

			asyncRequest.BeginGetResponse();
		}

		private static void ProcessDrillDownResponse([NotNull]WebResponse response, [NotNull]DrillDownContext context)
		{
			using (var sr = new StreamReader(response.GetResponseStream()))
			{
				string results = sr.ReadToEnd();

				// The final response URI is passed along so the error callback can report which
				// address answered.
				ProcessResults(results, response.ResponseUri.ToString(), context);
			}
		}

		/// <summary>
		/// Converts the result string to an instance of
		/// a SearchResults class.
		/// </summary>
		/// <param name="xmlResults"></param>
		/// <param name="url"></param>
		/// <param name="context"></param>
		private static void ProcessResults([NotNull]string xmlResults, string url, [NotNull]DrillDownContext context)
		{
			NexTagDrillDownError error;
			// An error document takes precedence over any product data. The error callback gets
			// the parsed error, the URL and the raw XML, and success is not called.
			if (NexTagHelper.HasError(xmlResults, out error))
			{
				var err = context.Error;
				if (err != null)
				    err(error, url, xmlResults);
				return;
			}

			var results = GetDrillDownResults(xmlResults, context.OriginalItem.Category);
			var success = context.Success;
            if (success != null)
                success(results, context.OriginalItem);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Security", "CA3054:DoNotAllowDtdProcessingInXmlReaderCreate")]
		private static List<SearchResultItem> GetDrillDownResults([NotNull] string xmlResults, [CanBeNull] string category)
		{
            var results = new List<SearchResultItem>();// ensure a non-null result set is returned
			using (var reader = new StringReader(xmlResults))
			{
				using (var xReader = XmlReader.Create(reader))
				{
					var serializer = new XmlSerializer(typeof(NexTagDrillDownResults));
					var response = (NexTagDrillDownResults)serializer.Deserialize(xReader);

					if (response != null && response.ProductTitle != null && response.ProductTitle.tags != null)
					{
						// Each tag becomes one item. Image and manufacturer come from the product
						// title and are shared by every item, while URL, price and seller come
						// from the tag itself.
						foreach (Tag tag in response.ProductTitle.tags.tags)
						{
							var item = new SearchResultItem();
							// Decoded twice because product names can arrive HTML-encoded two
							// times, e.g. "&amp;amp;" becomes "&".
							item.Description = !string.IsNullOrEmpty(tag.ProductName) ? HttpUtility.HtmlDecode(HttpUtility.HtmlDecode(tag.ProductName)) : string.Empty;
							item.PriceDate = new XWDateTime(true, default(SaveFormat));
							item.URL = tag.URL ?? string.Empty;
							item.Source = SearchResultItem.SourceEnum.NexTag;
							item.ImageURL = response.ProductTitle.ImageURL ?? string.Empty;
							item.Manufacturer = response.ProductTitle.ManufacturerName ?? string.Empty;
							item.Price = tag.PriceAsDouble;
							item.Vendor = tag.Seller?.Name ?? string.Empty;
							// Items keep the original item's category, or take the MIL category
							// code when that category is null or empty.
							item.Category = String.IsNullOrEmpty(category) ? MiscStrings.MILCategoryCode : category;
							results.Add(item);
						}
					}
				}
			}

            return results;
		}

		private static void ProcessDrillDownError([CanBeNull] Exception e, [NotNull] DrillDownContext context)
		{
			// Only WebException details are kept. Any other exception, or null, yields an error
			// with no message and a null URL.
			var exc = e as WebException;

			var err = new NexTagDrillDownError();

			if (exc != null)
			{
				err.Message = exc.Message;
			}

			var error = context.Error;
			if (error != null)
			{
				// The URL comes from the failed response when one exists, and is null otherwise.
				string url = exc != null && exc.Response != null && exc.Response.ResponseUri != null
					? exc.Response.ResponseUri.ToString()
					: null;
				error(err, url, null);
			}
		}
	}
}
