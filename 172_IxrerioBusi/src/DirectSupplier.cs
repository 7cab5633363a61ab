/*
 * Builds and sends a supplier pricing request for an estimate. GetComponentsJSON gathers the
 * material and equipment components into one JSON object, with quantities, rounded prices and a
 * location taken from the client's property or home address. CanSendDirectSupplier lists the
 * reasons the request can't be sent yet. CreateDirectSupplierRequest sets up a POST signed with
 * HMAC-MD5 over the URI path and the current Unix time, writes the JSON once the request stream is
 * ready, then hands the request to the caller. The two message helpers pull error text out of XML
 * or JSON replies.
 */
namespace Ixrerio.Busi
{
	using System;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data.ProjDoc;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Collections.Generic;
	using Core.Sys.XactDocs;
	using System.Security.Cryptography;
	using Core.Sys;
    using Jalterel.Core.Project.Busi.Transfer;
    using Core.Sys.Zip;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Jalterel.Core.Project.Extensions.Contact;
    using Jalterel.Core.Project.Contact;
    using Jalterel.Core.Project.ProjDoc;
    using Ixrerio.Data.Contact;
    using Jalterel.Core.Project.Busi;
    using Cultures = Core.Sys.Cultures;
	using Ixrerio.Data.Res;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
    using NodaTime;
    using Core.Sys.Extensions;
    using System.Xml.Linq;
    using System.Linq;
    using CountryCode = Jalterel.Core.Project.Busi.CountryCode;

    public class DirectSupplier
	{
		public static string GetComponentsJSON(EstData estData)
		{
			JArray comps = new JArray();
			ComponentsDoc componentsDoc = estData.EstimateDoc.EmbeddedPL.Components;
			AddComponents(estData, comps, componentsDoc.MatComponents.Items.ToList());
			AddComponents(estData, comps, componentsDoc.EquComponents.Items.ToList());
			// If the estimate has no usable client address, locale, country and zip come back as
			// empty strings and the method still succeeds.
			GetLocationInfo(estData, out string localeCode, out string countryCode, out string zipCode);
			JObject obj = new JObject(
				new JProperty("date", DateTime.UtcNow),
				new JProperty("locale", localeCode),
				new JProperty("country", countryCode),
				new JProperty("xid", estData.Xm8State.UserRecord.XidLogin),
				new JProperty("user_culture", Cultures.Current),
				new JProperty("master_file", estData.EstimateDoc.Info.ProjectGUID),
				new JProperty("estimate_name", estData.EstimateDoc.Info.ProjCode),
				new JProperty("zipcode", zipCode)
				);
			obj["comps"] = comps;
			return obj.ToString();
		}

		private static void AddComponents(EstData estData, JArray comps, IEnumerable<IComponentDoc> items)
		{
			// One dictionary is shared by all items in a single call and passed to the quantity
			// lookup; each component list gets a fresh one.
			Dictionary<int, Ixrerio.Busi.Transfer.TransferItemDoc> transferContainerDic = new Dictionary<int, Ixrerio.Busi.Transfer.TransferItemDoc>();
			foreach (IComponentDoc matComponentDoc in items)
			{
				double quantity = estData.GetTotalComponentQtyAsUsedInProjAccum(matComponentDoc.ID, null, transferContainerDic);
				// The unit price is rounded to 3 places before the total is rounded to 2. For
				// example, quantity 4 with a raw price of 1.23456 gives unit_price 1.235 and
				// total_price 4.94.
				double unitPrice = Jalterel.Core.Calculations.SysMath.Round(matComponentDoc.GetComponentUnitPrice(), 3);
				JObject obj = new JObject(
					new JProperty("total_price", Jalterel.Core.Calculations.SysMath.Round(quantity * unitPrice, 2)),
					new JProperty("quantity", quantity),
					new JProperty("unit_price", unitPrice),
					new JProperty("code", matComponentDoc.Code)
					);
				comps.Add(obj);
			}
		}

		private static void GetLocationInfo(EstData estData, out string locale, out string country, out string zip)
		{
			IAddressDoc addr = GetAddress(estData);
			if (addr == null)
			{
				zip = string.Empty;
				locale = string.Empty;
				country = string.Empty;
				return;
			}
			zip = addr.PostalUnformatted();
			country = CountryCode.GetCode2(addr.Country);
			// for now we'll just assume all locale is English
			locale = "EN-" + country;
		}

		private static IAddressDoc GetAddress(EstData estData)
		{
			AddressesDoc addressDoc = estData.EstimateDoc.Contacts.Client.Addresses;
			IAddressDoc res;
			// The Property address is preferred. Home is tried only when Get reports no Property
			// entry, and callers check the result for null.
			if (!addressDoc.Get(@"Property", out res))
				addressDoc.Get(@"Home", out res);
			return res;
		}

		public static string[] CanSendDirectSupplier(EstData estData)
		{
			// An empty array means the request may be sent; otherwise each entry is a message to
			// show the user.
			List<string> collection = new List<string>();
			IAddressDoc addessDoc = GetAddress(estData);
			if (addessDoc == null || addessDoc.PostalUnformatted().Length == 0)
				collection.Add(RS.XC_CM_ARADMIN_ERR_INS_ADDR);
			if (estData.EstimateDoc.EmbeddedPL.SumItems.Items.Count == 0)
				collection.Add(RS.DIRECT_SUPPLIER_ADD_ITEMS);
			return collection.ToArray();
		}

		public static void CreateDirectSupplierRequest(System.Uri uri, string hashKey, Func<string> getComponentsJSON, Action<WebRequest> useRequest)
		{
            // Runs once the request stream is available. The JSON is built only at this point,
            // written as UTF-8, and the stream is closed before useRequest receives the request.
            AsyncCallback writeToStreamAndUseRequest = delegate(System.IAsyncResult result) {
                byte[] compsArray = UTF8Encoding.UTF8.GetBytes(getComponentsJSON());
                ((WebRequest)result.AsyncState).EndGetRequestStream(result).Tee(stream => {
                    stream.Write(compsArray, 0, compsArray.Length);
                    stream.Close();
                });
                useRequest((WebRequest)result.AsyncState);
            };
			WebRequest.Create(uri).Tee(req =>
			{
				// The time is read once, so the value that is signed and the X-systemDATE header
				// always match.
				var epochTime = DateTime.UtcNow.ToUnixTime().Value;
				req.Method = "POST";
				req.ContentType = "application/json";
				((HttpWebRequest)req).Accept = "application/json";
				req.Headers["X-System"] = "ixrerio";
				req.Headers["X-systemHash"] = ToHMACMD5Hash(FormatUrlForHash(uri, epochTime), hashKey);
				req.Headers["X-systemDATE"] = epochTime.ToString();
				req.BeginGetRequestStream(writeToStreamAndUseRequest, req);
			});
		}

		public static Result<string> GetMessageFromErrorXml(XDocument errorXml)
		{

			// Elements on an XDocument yields only the root, so only a root projectError element
			// that has a message attribute is found.
			var errorEl = errorXml.Elements().Where(
				el => el.Name.LocalName == "projectError" && el.Attribute("message") != null
			).FirstOrDefault();
			return errorEl.Map(el => el != null ? Result<string>.OK(el.Attribute("message").Value) : Result<string>.Fail("Could not find error message.")
			);
		}

		public static string GetMessageFromJSON(string msg)
		{
			try
			{
				JObject o = JObject.Parse(msg);
				// A missing message token gives null, while any parse failure gives string.Empty.
				return (string)o.SelectToken("message");
			}
			catch
			{
				return string.Empty;
			}
		}

		private static string FormatUrlForHash(Uri uri, long epochTime)
		{
			// GetComponents with Path leaves out the leading slash, so the path api/order with
			// time 100 becomes "/api/order100".
			return @"/" + uri.GetComponents(UriComponents.Path, UriFormat.Unescaped) + epochTime;
		}

		// sys hash
		private static string ToHMACMD5Hash(string uri, string hashKey)
		{
			return SysString.ComputeHMACMD5Hash(hashKey, uri);
		}
	}
}
