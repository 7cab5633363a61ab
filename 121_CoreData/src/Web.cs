/*
 * Sends an HTML document, together with its recipient, sender and subject, to a web-service
 * address, with an optional image. Both overloads take the base address from Urls and set its path
 * to additionalUrl. Each then builds a form-style body with every value passed through
 * Uri.EscapeDataString and posts it through HttpUtils. The result is false only when the post
 * leaves the response null.
 */
using System;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
    public class Web
    {
        /// <summary>
        /// Sent as the VERSION field in every post.
        /// </summary>
        private const string VERSION_27 = "27";

        /// <summary>
        /// Uri.EscapeDataString throws ArgumentNullException on null, so to, from, subject and
        /// htmlDoc must not be null.
        /// </summary>
        public static bool PostHtmlDocumentToWeb(string additionalUrl, string to, string from, string subject, string htmlDoc)
        {
            UrlHelper urHelp = Urls.GetUrlHelper(UrlEnum.Jalterel_WebServices, BuildProductEnum.Unknown);
            string response;

            bool toReturn = true;

            // Build the post string.
            string postString = string.Format("VERSION={0}&TO={1}&FROM={2}&SUBJECT={3}&DOC={4}", VERSION_27, Uri.EscapeDataString(to), Uri.EscapeDataString(from), Uri.EscapeDataString(subject), Uri.EscapeDataString(htmlDoc));

            // Post the data.
            HttpUtils httpUtil = new HttpUtils();
            // The path must be set before ToString so that the posted address includes
            // additionalUrl.
            urHelp.Path = additionalUrl;
            httpUtil.Post(urHelp.ToString(), postString, out response);
            if (response == null)
            {
                toReturn = false;
            }

            return toReturn;
        }

        public static bool PostHtmlDocumentToWeb(string additionalUrl, string to, string from, string subject, string htmlDoc, byte[] image)
        {
            UrlHelper urHelp = Urls.GetUrlHelper(UrlEnum.Jalterel_WebServices, BuildProductEnum.Unknown);
            string response;

            bool toReturn = true;
            string base64Image = string.Empty;
            // A null or empty image still sends an IMAGE field, with an empty value.
            if (image != null && image.Length > 0)
            {
                base64Image = Convert.ToBase64String(image);
            }

            // Build the post string.
            string postString = string.Format("VERSION={0}&TO={1}&FROM={2}&SUBJECT={3}&DOC={4}&IMAGE={5}", VERSION_27, Uri.EscapeDataString(to), Uri.EscapeDataString(from), Uri.EscapeDataString(subject), Uri.EscapeDataString(htmlDoc), Uri.EscapeDataString(base64Image));            

            // Post the data.
            HttpUtils httpUtil = new HttpUtils();
            urHelp.Path = additionalUrl;
            httpUtil.Post(urHelp.ToString(), postString, out response);
            if (response == null)
            {
                toReturn = false;
            }

            return toReturn;
        }

    }
}
