/*
 * Writes the HTML completion page sent back to the browser through an HttpListener after an SSO
 * login or logout. SendResponse picks one of four localized messages from isLogin and
 * wasSuccessful, wraps it in a small centred page, and writes it as UTF-8. Write failures come
 * back as an unsuccessful DataResult carrying the exception instead of being thrown.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using Shared.Data;
    using Shared.Util;
    using Ixrerio.Data.Res;
    using System;
    using System.Net;
    using System.Text;

    public static class SSOResponseManager
    {
        /// <summary>
        /// Centres images and paragraphs horizontally and dims the paragraph text to 64% opacity.
        /// </summary>
        private const string Head = "<head>\r\n<style>\r\nimg {\r\n    text-align:center;\r\n    display: block;\r\n    margin-left: auto;\r\n    margin-right: auto;\r\n} \r\np {\r\n    text-align:center;\r\n    display: block;\r\n    margin-left: auto;\r\n    margin-right: auto;\r\n    opacity: .64\r\n} \r\n</style>\r\n</head>\r\n";

        public static DataResult SendResponse(HttpListenerResponse response, bool isLogin, bool wasSuccessful)
        {

            byte[] responseFetch = GetResponseHtmlBytes(GetResponseString(isLogin, wasSuccessful), wasSuccessful);
            return SendResponse(response, responseFetch);
        }

        private static string GetResponseString(bool isLogin, bool wasSuccessful)
        {
            if (isLogin)
            {
                // For example, isLogin true with wasSuccessful false yields
                // SSO_COMPLETED_UNSUCCESSFULLY, and isLogin false with wasSuccessful true yields
                // SSO_LOGOUT_COMPLETED.
                return !wasSuccessful ? RS.SSO_COMPLETED_UNSUCCESSFULLY : RS.SSO_COMPLETED;
            }

            return !wasSuccessful ? RS.SSO_LOGOUT_COMPLETED_UNSUCCESSFULLY : RS.SSO_LOGOUT_COMPLETED;
        }

        private static DataResult SendResponse(HttpListenerResponse response, byte[] responseData)
        {
            try
            {
                // The content length is set before writing, and closing the output stream finishes
                // the response sent to the browser.
                response.ContentLength64 = responseData.Length;
                System.IO.Stream stream = response.OutputStream;
                stream.Write(responseData, 0, responseData.Length);
                stream.Close();

                return new DataResult(true);
            }
            catch (Exception e)
            {
                return new DataResult(false, e.Message, e);
            }
        }

        private static byte[] GetResponseHtmlBytes(string responseText, bool wasSuccessful)
        {
            string responseString = Head;
            responseString = responseString + "<img src=\"https://static.product.example/images/logo1x.png\" width=\"181\" height=\"33\" style=\"margin-bottom: 64; margin-top: 144\"/>";
            // The completion icon appears only on success; the logo and the message paragraph are
            // always present.
            if (wasSuccessful == true)
            {
                responseString = responseString + "<img src=\"https://static.product.example/images/completeicon.png\" style=\"margin-bottom: 24;\"/>";
            }

            responseString = responseString + $"<p style=\"text-align: center; width:258; overflow-wrap: normal;\">{responseText}</p>";

            byte[] buffer = Encoding.UTF8.GetBytes(responseString);
            return buffer;
        }
    }
}
