/*
 * Carries a keycode with its account number and customer class, each sent as an XML attribute.
 */
using System;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
	[Serializable]
	public class CompanyKeycode
	{
		[XmlAttribute("keycode")]
		public string Keycode { get; set; }
		

		[XmlAttribute("account_number")]
		public string AccountNumber { get; set; }
		

		[XmlAttribute("customer_class")]
		public string CustomerClass { get; set; }  
		
	}
}
