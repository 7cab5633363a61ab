/*
 * Data-contract record of one postal-code range, StartZip through EndZip, with its country, price
 * list and jurisdiction, all kept as strings.
 */
namespace Core.Data
{
	using System.Runtime.Serialization;

	[DataContract]
	public class XEZipCodeRecord
	{
		[DataMember]
		public string StartZip { get; set; }

		[DataMember]
		public string EndZip { get; set; }

		[DataMember]
		public string Country { get; set; }

		[DataMember]
		public string PriceList { get; set; }

		[DataMember]
		public string Jurisdiction { get; set; }
	}
}
