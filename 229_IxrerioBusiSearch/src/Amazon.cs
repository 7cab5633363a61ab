using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Core.Sys;
using Core.Busi;
using Core.Data.Search;

namespace Ixrerio.Busi.Search
{
    /// <summary>
    /// This class is used to make requests to Amazon.com Product Advertising API.
    /// </summary>
    /// <remarks>
    /// C#
    /// </remarks>
    public class SignedRequestHelper : IDisposable
    {
        /// <summary>
        /// Builds signed request URLs for the Amazon Product Advertising API. The HMAC-SHA256
        /// signature covers the method, the host, the path and the sorted query, all joined by
        /// "\n".
        /// </summary>
        private const String REQUEST_URI = "/onca/xml";
        private const String REQUEST_METHOD = "GET";

        private readonly String endPoint;
        private readonly String akid;
        private readonly String atag;
        private readonly Byte[] secret;
        private HMAC signer;

        public SignedRequestHelper(String associatetag, String awsAccessKeyId, String awsSecretKey, string destination)
        {
            atag = associatetag;
            // The host is lowercased once here, so the signed text and the returned URL always use
            // the same host spelling.
            endPoint = destination.ToLower();
            akid = awsAccessKeyId;
            secret = UTF8Encoding.UTF8.GetBytes(awsSecretKey);
            // One HMAC keyed with the secret is kept until Dispose. Sign must not be called after
            // Dispose, because the signer is null then.
            signer = new HMACSHA256(secret);
        }

        /*
        * Sign a query with a key. This method uses keys provided by the constructor and ignores 
        * any AccessKeyId that may be included in the input. You need not specify an AccessKeyId
        * parameter; if you do, its value will be overwritten by the Access Key taken from the 
        * constructor.
        *
        * @param request the query to be signed, presumably which lacks a signature
        * @return a signed url holding the input with the addition of (or update to) Timestamp and 
        *  Signature arguments.
        */
        public String Sign(IDictionary<String, String> request)
        {
            // These three entries overwrite any values the caller supplied. The caller's
            // dictionary is changed in place.
            request["AssociateTag"] = atag;
            request["AWSAccessKeyId"] = akid;

            // Add timestamp to parameters and sort.
            request["Timestamp"] = GetTimestamp();

            // Form sorted canonical String.
            String canonicalQS = ConstructCanonicalQueryString(request);

            // Set up to sign the request.
            StringBuilder builder = new StringBuilder();
            // The text is method, host, path and query, separated by single "\n" with no trailing
            // newline. Any change to the order or the separators changes the signature.
            builder.Append(REQUEST_METHOD).Append("\n");
            builder.Append(endPoint).Append("\n");
            builder.Append(REQUEST_URI).Append("\n");
            builder.Append(canonicalQS);
            Byte[] toSign = Encoding.UTF8.GetBytes(builder.ToString());

            // Compute signature over entire request.
            Byte[] sigBytes = signer.ComputeHash(toSign);
            // Base64 output can contain '+', '/' and '=', so the signature is percent-encoded
            // before it goes into the URL.
            String sig = Convert.ToBase64String(sigBytes);

            // Construct signed url and return
            StringBuilder builder2 = new StringBuilder();
            builder2.Append("https://").Append(endPoint);
            builder2.Append(REQUEST_URI).Append("?");
            // Signature is appended after the query rather than sorted into it, because it is
            // computed over that query.
            builder2.Append(canonicalQS).Append("&");
            builder2.Append("Signature=").Append(PercentEncodeRfc3986(sig));

            return builder2.ToString();
        }

        /*
         * Sign a query with a key. This method uses keys provided by the constructor and ignores 
         * any AccessKeyId that may be included in the input. You need not specify an AccessKeyId
         * parameter; if you do, its value will be overwritten by the Access Key taken from the 
         * constructor.
         *
         * @param queryString the query string, presumably without signature parameter, to be signed
         * that may or may not contain new parameters formatted like &Argument=Value.
         * @return signed url with the addition of (or update to) Timestamp and 
         *  Signature arguments.
         */
        public String Sign(String queryString)
        {            
            IDictionary<String, String> request = this.CreateDictionary(queryString);
            return this.Sign(request);                
        }

        /*
         * Get the current time in UTC formatted for Amazon.
         * @return current time in XML format
         */
        private String GetTimestamp()
        {
            DateTime currentTime = DateTime.UtcNow;
            // The pattern gives UTC to whole seconds. 'T' and 'Z' are literal characters, and 'Z'
            // is only correct because UtcNow is used.
            String timestamp = currentTime.ToString("yyyy-MM-ddTHH:mm:ssZ");
            return timestamp;
        }

        /*
         * Percent-encode (URL Encode) according to RFC 3986. 
         *
         * @param str
         * @return
         */
        private String PercentEncodeRfc3986(String str)
        {
            // UrlEncode writes spaces as '+', leaves ' ( ) * ! unencoded and encodes '~'. The
            // replacements turn "a b(1)" into "a%20b%281%29" and restore a literal '~'.
            str = HttpUtility.UrlEncode(str, UTF8Encoding.UTF8);
            str = str.Replace("+", "%20").Replace("'", "%27").Replace("(", "%28").Replace(")", "%29").Replace("*", "%2A").Replace("!", "%21").Replace("%7e", "~");

            StringBuilder sbuilder = new StringBuilder(str);

            // Hex digits after each '%' are uppercased, so "%2f" becomes "%2F". Both spellings
            // then give the same canonical string.
            for (int i = 0; i < sbuilder.Length; i++)
            {
                if (sbuilder[i] == '%')
                {
                    if (Char.IsLetter(sbuilder[i + 1]))
                    {
                        sbuilder[i + 1] = Char.ToUpper(sbuilder[i + 1]);
                    }
                    if (Char.IsLetter(sbuilder[i + 2]))
                    {
                        sbuilder[i + 1] = Char.ToUpper(sbuilder[i + 1]);
                        sbuilder[i + 2] = Char.ToUpper(sbuilder[i + 2]);
                    }
                }
            }
            return sbuilder.ToString();
        }

        /*
         * Convert a query string into a set of key-value pairs. The name-value pairs are 
         * UTF8-URL-decoded.
         *
         * @param queryString
         * @return
         */
        private IDictionary<String, String> CreateDictionary(String queryString)
        {
            Dictionary<String, String> dict = new Dictionary<String, String>();

            // Empty segments such as the one in "a=1&&b=2" are skipped. A repeated name keeps the
            // value of its last occurrence.
            String[] args = queryString.Split('&');
            for (int i = 0; i < args.Length; i++)
            {
                // If the argument is not empty.                
                if (args[i].Length >= 1)
                {
                    // Split the argument into a name and value.      
                    String[] pair = args[i].Split('=');

                    if (pair.Length > 0)
                    {
                        // Everything after the first '=' belongs to the value.
                        pair = new String[] { pair[0], String.Join("=", pair.Skip(1)) };

                        for (int j = 0; j < pair.Length; j++)
                        {
                            // Names and values are decoded here and re-encoded in
                            // ConstructCanonicalQueryString, so input that is already encoded is
                            // not encoded twice.
                            pair[j] = HttpUtility.UrlDecode(pair[j], UTF8Encoding.UTF8);
                        }
                    }

                    // If argument is a name with no value.
                    if (pair.Length == 1 && args[i].Length >= 1)
                    {
                        // If the first character is '='.
                        if (args[i].ToCharArray()[0] == '=')
                        {
                            dict[""] = pair[0];
                        }
                        else
                        {
                            dict[pair[0]] = "";
                        }
                    }


                    // There is a name and a value.
                    if (pair.Length == 2)
                    {
                        // Pairs with an empty name, such as "=x", are dropped.
                        if (!String.IsNullOrEmpty(pair[0]))
                        {
                            dict[pair[0]] = pair[1];
                        }
                    }

                }
            }

            return dict;
        }

        /*
         * Construct a sorted canonicalized query string from the sorted set of key-value pairs.
         *
         * @param paramMap
         * @return
         */
        private String ConstructCanonicalQueryString(IDictionary<String, String> paramMap)
        {
            StringBuilder builder = new StringBuilder();

             // Are there any parameters?
            if (paramMap.Count == 0)
            {
                builder.Append("");
                return builder.ToString();
            }

            ParamComparer paramComp = new ParamComparer();
            // Ordinal order compares UTF-16 code units, so uppercase sorts before lowercase.
            // "AWSAccessKeyId" comes before "AssociateTag" ('W' 0x57 < 's' 0x73). A culture-aware
            // sort could order them differently and break the signature.
            foreach (var item in paramMap.OrderBy(item => item.Key, paramComp))
            {
                builder.Append(PercentEncodeRfc3986(item.Key));
                builder.Append("=");
                builder.Append(PercentEncodeRfc3986(item.Value));
                builder.Append("&");
            }

            // remove last ampersand            
            String returnQuery = builder.ToString();
            // The map is non-empty here, so exactly one trailing '&' exists to cut.
            returnQuery = returnQuery.Substring(0, returnQuery.Length - 1);            

            return returnQuery;
        }


        /// <summary>
        /// Do application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>        
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the 
        /// runtime from inside the finalizer and you should not reference 
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>        
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // If this is a call to Dispose, 
                // dispose all managed resources.               
                if (signer != null)
                {
                    // Clearing releases the key material. Nulling the field makes a second Dispose
                    // do nothing.
                    signer.Clear();
                    signer = null;
                }
            }
        }
    }

    /// <summary>
    /// Ordinal comparer used to sort parameter names for the canonical query.
    /// </summary>
    class ParamComparer : IComparer<String>
    {
        #region IComparer<string> Members

        public int Compare(string p1, string p2)
        {            
            return string.CompareOrdinal(p1, p2);
            
        }
        #endregion
    }

}
