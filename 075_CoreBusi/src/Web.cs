/*
 * Sends HTML mail by posting it as a URL-encoded form to a web endpoint, and builds MailMessage
 * objects that carry an embedded image. SendEmailAsync first resolves the endpoint through
 * GetEmailUrlAsync and then calls SendEmail inside that callback. SendEmail posts once to the
 * recipient and, if asked, again back to the sender. Success means only that the post returned a
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using System.IO;
using System.Net.Mail;

namespace Core.Busi {
	public class Web {
		private const string VERSION_27 = "27";

		public static bool PostHtmlDocumentToWeb(string url, string to, string from, string subject, string htmlDoc, byte[] image = null)
		{
			string responseString;
			var result = true;
			var imageStr = string.Empty;

			if (image != null && image.Length > 0)
				imageStr = "&IMAGE=" + Uri.EscapeDataString(Convert.ToBase64String(image));

			// Each field is escaped, and the image is Base64-encoded first and appended only when
			// it is non-empty.
			var postData = $"VERSION={VERSION_27}&TO={Uri.EscapeDataString(to)}&FROM={Uri.EscapeDataString(from)}&SUBJECT={Uri.EscapeDataString(subject)}&DOC={EscapeHtmlDoc(htmlDoc)}{imageStr}"; 

			var htu = new HttpUtils();
			htu.Post(url, postData, out responseString);
			// Only a null response counts as failure; its content is never inspected.
			if (responseString == null)
				result = false;

			return result;
		}

		private static string EscapeHtmlDoc(string htmlDoc)
		{
			var result = "";
			// Chunks are escaped separately and then joined; for example, 70,000 characters become
			// chunks of 32766, 32766 and 4468.
			var chunks = ChunkString(htmlDoc, 32766); // uri.EscapeDataString has a 32766 character limit.
			foreach (var chunk in chunks)
			{
				result += Uri.EscapeDataString(chunk);
			}

			return result;
		}

		private static IEnumerable<string> ChunkString(string str, int maxChunkSize)
		{
			// The final chunk takes the remainder; an empty string yields no chunks, so the DOC
			// field is empty.
			for (int i = 0; i < str.Length; i += maxChunkSize)
				yield return str.Substring(i, Math.Min(maxChunkSize, str.Length - i));
		}

		public static void GetEmailUrlAsync(ICoreState coreState, Action<string> onComplete) {
			Urls.GetUrlHelperAsync(UrlEnum.Fendanex, UrlPrefixEnum.None, coreState, (urlHelper) => {
				urlHelper.Path = "/collector/email.aspx";
				SysAction.RunAction(onComplete, urlHelper.ToString());
			});
		}

		public static bool SendEmail(string url, string to, string from, string subject, string htmlDoc, byte[] headerImage, bool copySender) {
			var result = PostHtmlDocumentToWeb(url, to, from, subject, htmlDoc, headerImage);

			// send itself a copy of the email
			if (copySender) {
				// The copy's result is ignored, so only the first post decides the return value.
				PostHtmlDocumentToWeb(url, from , "donotreply@mail.example", subject, htmlDoc, headerImage);
			}

			return result;
		}

		public static void SendEmailAsync(string to, string from, string subject, string htmlDoc, byte[] headerImage, bool copySender, ICoreState coreState, Action<bool> onComplete) {
			GetEmailUrlAsync(coreState, (url) => {
					SysAction.RunAction(onComplete, SendEmail(url, to, from, subject, htmlDoc, headerImage, copySender));
				});
		}

		public static MailMessage CreateMessageWithImage(string from, string to, string subject, string body, System.IO.Stream imageStream) {
			return CreateMessageWithImage(body, imageStream).Tee((msg) => {
				msg.From = new MailAddress(from);
				msg.To.Add(to);
				msg.Subject = subject;
			});
		}

		public static MailMessage CreateMessageWithImage(string body, System.IO.Stream imageStream) {
			MailMessage msg = new MailMessage();
			// The HTML body must refer to this image through the content id title.
			LinkedResource img = new LinkedResource(imageStream) {
				ContentId = "title"
			};
			AlternateView altView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");
			altView.LinkedResources.Add(img);
			msg.AlternateViews.Add(altView);
			return msg;
		}

	}
}
