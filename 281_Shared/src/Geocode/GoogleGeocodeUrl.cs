using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Shared.Geocode
{
	public class GoogleGeocodeUrl : IGeocodeUrl
	{
		public string GetUrlForAddress(GeoAddress address)
		{
			// The address is URL-encoded before formatting, and the whole URL is signed
			// afterwards, so the signature covers the encoded form.
			string urlFormat = "https://maps.googleapis.com/maps/api/geocode/json?sensor=false&client=YOUR_CLIENT_ID&address={0}";
			string urlEncodedAddress = address.GetUrlEncodedAddress();

			string formattedUrlString = string.Format(CultureInfo.InvariantCulture, urlFormat, urlEncodedAddress);

			string signedUri = GetSignedUrl(formattedUrlString);

			return signedUri;
		}

		public string GetUrlForLocation(GeoLocation location)
		{
			string urlFormat = "https://maps.googleapis.com/maps/api/geocode/json?sensor=false&client=YOUR_CLIENT_ID&latlng={0},{1}";

			// The invariant culture keeps the decimal point as "." in the coordinates, so a comma
			// in another locale's number format cannot break the latlng pair.
			string formattedUrlString = string.Format(CultureInfo.InvariantCulture, urlFormat, location.Latitude, location.Longitude);

			string signedUri = GetSignedUrl(formattedUrlString);

			return signedUri;
		}

		private string GetSignedUrl(string url)
		{
			// This is the URL that we will be hitting (Unsigned)
			var uri = new UriBuilder(url);

			// This is the Private Key that we need to pass to the URL for our data provider to understand our request.
			// We put this into an ASCII Byte Code Representation for URL Signing.
			ASCIIEncoding encoding = new ASCIIEncoding();

			// The Private Key is sent as a Base64 Encoding String, so we need to perform a simple string transpose operation
			// to make it URL Encodable.
			string privateKey = "YOUR_URL_SIGNING_KEY";
			// The key is URL-safe Base64. It is mapped back to standard Base64 ('-' to '+', '_' to
			// '/') before decoding.
			byte[] keyBytes = Convert.FromBase64String(privateKey.Replace("-", @"+").Replace("_", @"/"));
			// Only the path and query are signed, not the scheme or host.
			byte[] bytesToSign = encoding.GetBytes(uri.Path + uri.Query);

			string signature = null;
			HMACSHA1 hmacsha1 = new HMACSHA1(keyBytes);
			byte[] hashBytes = hmacsha1.ComputeHash(bytesToSign);
			signature = Convert.ToBase64String(hashBytes);
			// The HMAC-SHA1 signature is converted to URL-safe Base64 and then appended as the
			// last query parameter.
			signature = signature.Replace("+", @"-").Replace("/", @"_");

			// The Url is now signed, and we send it off to the Provider to Validate and Serve us Data.
			string signedUri = uri.Uri + "&signature=" + HttpUtility.UrlEncode(signature);
			return signedUri;
		}
	}
}
