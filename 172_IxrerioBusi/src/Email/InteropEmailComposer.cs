/*
 * Serializes the mail parameters to JSON, adding type names where a runtime type differs from the
 * declared one, and hands the string to the Outlook interop composer.
 */
using Core.Sys.Windows;
using Newtonsoft.Json;
using System;
using Jalterel.MSOffice.Outlook;

namespace Ixrerio.Busi.Email {
	public class InteropEmailComposer : IEmailComposer {
		public string ComposeEmail(MailParams mailParams) {
			string jsonString;
			try {
				jsonString = JsonConvert.SerializeObject(mailParams, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
			} catch (Exception ex) {
				// A serialization failure is reported through the return string rather than
				// thrown.
				return ex.Message;
			}
			var outlookComposer = new Jalterel.MSOffice.Outlook.InteropEmailComposer();
			return outlookComposer.ComposeEmail(jsonString);
		}
	}
}
