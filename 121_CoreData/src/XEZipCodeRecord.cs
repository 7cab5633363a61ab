/*
 * One postal-code range with its country, price list and jurisdiction, serialisable through
 * DataContract.
 */
using System.Runtime.Serialization;
namespace Core.Data
{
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

		public XEZipCodeRecord() {}

		/// <summary>
		/// Copies all five properties one at a time from rec, which must not be null.
		/// </summary>
		public XEZipCodeRecord(XEZipCodeRecord rec)
        {
            Country = rec.Country;
            StartZip = rec.StartZip;
            EndZip = rec.EndZip;
            PriceList = rec.PriceList;
            Jurisdiction = rec.Jurisdiction;
        }
	}
}
