/*
 * Computes AWS Signature Version 4 headers for one request. The constructor fixes the method,
 * path, region, service, payload and a single timestamp, and seeds the Host, target,
 * content-encoding and date headers. GetHeaders builds the canonical request and hashes it into
 * the string to sign. It signs that string with a key derived from the secret through date, region
 * and service, then adds the Authorization header. The headers and payload must match what is
 * actually sent, since the server recomputes the same chain.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ixrerio.Busi.Search.AmazonPa5
{
	public class AwsV4Auth
	{
		private const string HMAC_ALGORITHM = "AWS4-HMAC-SHA256";
		private const string AWS4_REQUEST = "aws4_request";
		private const string ISO8601_BASIC_DATE_TIME_FORMAT = "yyyyMMddTHHmmssZ";
		private readonly string _accessKey;
		private readonly string _secretKey;
		private readonly string _xAmzDate;
		private readonly string _currentDate;
		private readonly string _path;
		private readonly string _regionName;
		private readonly string _serviceName;
		private readonly string _payload;
		private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		private string _strSignedHeader;

		/// <summary>
		/// utcNow lets a caller fix the clock. Both the date header and the credential-scope date
		/// come from this one value, so they always agree. Only GET, PUT and POST are accepted.
		/// </summary>
		public AwsV4Auth(string accessKey, string secretKey, HttpMethodType httpMethod, string host, string path, string region, string service, string payload, DateTime? utcNow = null)
		{
			_accessKey = accessKey;
			_secretKey = secretKey;

			switch (httpMethod)
			{
				case HttpMethodType.Get:
					CurrentHttpMethod = "GET";
					break;
				case HttpMethodType.Put:
					CurrentHttpMethod = "PUT";
					break;
				case HttpMethodType.Post:
					CurrentHttpMethod = "POST";
					break;
				default:
					throw new ArgumentException(string.Format("Unknown HTTP operation: {0}", httpMethod));
			}
			_path = path;
			_regionName = region;
			_serviceName = service;
			_payload = payload;
			var dateTime = utcNow ?? DateTime.UtcNow;
			_xAmzDate = GetTimeStamp(dateTime);
			_currentDate = GetUtcDate(dateTime);
			AddHeader("Host", host);
			AddHeader("X-Amz-Target", "com.amazon.paapi5.v1.ProductAdvertisingAPIv1.SearchItems");
			AddHeader("Content-Encoding", "amz-1.0");
			AddHeader("X-Amz-Date", _xAmzDate);
		}

		public string CurrentHttpMethod { get; }

		public void AddHeader(string key, string value)
		{
			_headers[key] = value;
		}

		/// <summary>
		/// Returns the shared header dictionary itself, now including Authorization. It returns
		/// null only if the signature came out empty.
		/// </summary>
		internal Dictionary<string, string> GetHeaders()
		{
			var strCanonicalRequest = PrepareCanonicalRequest();
			var strStringToSign = PrepareStringToSign(strCanonicalRequest);
			var strSignature = CalculateSignature(strStringToSign);
			if (!string.IsNullOrEmpty(strSignature))
			{
				AddHeader("Authorization", BuildAuthorizationString(strSignature));
				return _headers;
			}
			return null;
		}
		/// <summary>
		/// The lines in order are: method, path, an empty query string, and one lower-cased
		/// key:value line per header sorted ordinally by key. Then come a blank line, the signed
		/// header names joined by semicolons, and the hex SHA-256 of the payload. With the default
		/// headers the names read content-encoding;host;x-amz-date;x-amz-target.
		/// </summary>
		private string PrepareCanonicalRequest()
		{
			var canonicalURL = new StringBuilder();
			canonicalURL.Append(CurrentHttpMethod);
			canonicalURL.Append('\n');
			canonicalURL.Append(_path);
			canonicalURL.Append('\n');

			string queryString = NormalizedQueryParameters();
			canonicalURL.Append(queryString);
			canonicalURL.Append('\n');

			var signedHeaderBuilder = new StringBuilder();
			if (_headers.Count > 0)
			{
				foreach (var keyValuePair in new SortedDictionary<string, string>(_headers, StringComparer.Ordinal))
				{
					var key = keyValuePair.Key.ToLower().Trim();

					signedHeaderBuilder.Append(key).Append(';');
					canonicalURL.Append(key).Append(':').Append(keyValuePair.Value.Trim().Replace("  ", " ")).Append('\n');
				}
			}
			canonicalURL.Append('\n');
			// Drops the trailing semicolon left by the loop.
			signedHeaderBuilder.Length--;
			_strSignedHeader = signedHeaderBuilder.ToString();
			canonicalURL.Append(_strSignedHeader);
			canonicalURL.Append('\n');

			var hashedPayload = GetHashInHex(_payload ?? string.Empty);
			canonicalURL.Append(hashedPayload);
			return canonicalURL.ToString();
		}

		private string NormalizedQueryParameters()
		{
			var queryString = new StringBuilder();
			return queryString.ToString();
		}

		private string PrepareStringToSign(string canonicalRequest)
		{
			var strSignBuilder = new StringBuilder();
			strSignBuilder.Append(HMAC_ALGORITHM);
			strSignBuilder.Append('\n');
			strSignBuilder.Append(_xAmzDate);
			strSignBuilder.Append('\n');
			strSignBuilder.Append(CredentialScope);
			strSignBuilder.Append('\n');
			strSignBuilder.Append(GetHashInHex(canonicalRequest));
			return strSignBuilder.ToString();
		}
		/// <summary>
		/// For example, yyyyMMdd/us-east-1/ProductAdvertisingAPI/aws4_request, with the request's
		/// date in place of yyyyMMdd.
		/// </summary>
		private string CredentialScope => $"{_currentDate}/{_regionName}/{_serviceName}/{AWS4_REQUEST}";
		private string CalculateSignature(string stringToSign)
		{
			var signatureKey = GetSignatureKey(_secretKey, _currentDate, _regionName, _serviceName);
			var signature = HmacSha256(signatureKey, stringToSign);
			var strHexSignature = BytesToHex(signature);
			return strHexSignature;
		}

		private string BuildAuthorizationString(string strSignature)
		{
			return HMAC_ALGORITHM + " " + "Credential=" + _accessKey + '/' + CredentialScope
				   + ", " + "SignedHeaders=" + _strSignedHeader + ", " + "Signature=" + strSignature;
		}

		private string GetHashInHex(string data)
		{
			using (var hashGenerator = SHA256.Create())
			{
				var hashedBytes = hashGenerator.ComputeHash(Encoding.UTF8.GetBytes(data));
				return BytesToHex(hashedBytes);
			}
		}

		private byte[] HmacSha256(byte[] key, string data)
		{
			var hashObj = KeyedHashAlgorithm.Create("HmacSHA256");
			hashObj.Key = key;
			return hashObj.ComputeHash(Encoding.UTF8.GetBytes(data));
		}

		/// <summary>
		/// Each HMAC result keys the next one. The prefixed secret signs the date, that result
		/// signs the region, then the service, then aws4_request. The char copy of the prefixed
		/// secret is zeroed afterwards.
		/// </summary>
		private byte[] GetSignatureKey(string key, string date, string regionName, string serviceName)
		{
			char[] KSecretChar = null;
			try
			{
				KSecretChar = ("AWS4" + key).ToCharArray();
				var kDate = HmacSha256(Encoding.UTF8.GetBytes(KSecretChar), date);
				var kRegion = HmacSha256(kDate, regionName);
				var kService = HmacSha256(kRegion, serviceName);
				var kSigning = HmacSha256(kService, AWS4_REQUEST);
				return kSigning;
			}
			finally
			{
				if (KSecretChar != null)
				{
					Array.Clear(KSecretChar, 0, KSecretChar.Length);
				}
			}
		}

		/// <summary>
		/// Produces lower-case hex with no separators: bytes 0xAB 0x01 give ab01.
		/// </summary>
		private string BytesToHex(byte[] data)
		{
			return BitConverter.ToString(data).Replace("-", "").ToLower();
		}

		/// <summary>
		/// Uses the basic ISO 8601 form with literal T and Z and no separators.
		/// </summary>
		private string GetTimeStamp(DateTime utcNow)
		{
			return utcNow.ToUniversalTime().ToString(ISO8601_BASIC_DATE_TIME_FORMAT, CultureInfo.InstalledUICulture);
		}

		private string GetUtcDate(DateTime? utcNow = null)
		{
			return (utcNow ?? DateTime.UtcNow).ToString("yyyyMMdd");
		}
	}
}
