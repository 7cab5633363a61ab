/*
 * Holds company and order details sent as attributes of a Company element in keycode, order-info
 * and purchase requests. All values are strings, and any left null is omitted when serialized, so
 * GetKeycodeInfo's request carries only the keycode.
 */
using System;
using System.Xml.Serialization;
using Core.Win32;

namespace Core.Sys
{
	[Serializable]
	public class ZendefenCompany
	{
		[XmlAttribute("name")]
		public string Name { get; set; }
		

		[XmlAttribute("order_type")]
		public string OrderType { get; set; }
		

		[XmlAttribute("shipping_method")]
		public string ShippingMethod { get; set; }
		

		[XmlAttribute("packing_instructions")]
		public string PackingInstructions { get; set; }
		

		[XmlAttribute("order_source")]
		public string OrderSource { get; set; }
		

		[XmlAttribute("keycode")]
		public string Keycode { get; set; }
		

		[XmlAttribute("account_number")]
		public string AccountNumber { get; set; }
		

		[XmlAttribute("order_number")]
		public string OrderNumber { get; set; }
		

		[XmlAttribute("recurs")]
		public string Recurs { get; set; }
		
	}
}
