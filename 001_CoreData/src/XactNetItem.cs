/*
 * Data-contract holder of an XactNet address, a flag marking that address as temporary, and a key
 * code.
 */
namespace Core.Data
{
	using System.Runtime.Serialization;

	[DataContract]
	public class XactNetItem
	{
		public XactNetItem() {}

		[DataMember]
		public string XactNetAddress { get; set; }

		[DataMember]
		public bool XactNetAddressTemporary { get; set; }

		[DataMember]
		public string KeyCode { get; set; }
	}
}
